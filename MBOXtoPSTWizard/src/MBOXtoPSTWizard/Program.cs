/*
 * Starts the application by handing a bare Form to Main_UI, which docks to fill it. The form takes
 * the control's designed size before the message loop runs.
 */
using System;
using System.Windows.Forms;

namespace RalteVik
{
    static class Program
    {
        /// <summary>
        /// The main form, with the Main_UI on it.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Form objMainForm = new Form();
            Main_UI objMainUI = new Main_UI(objMainForm);
            objMainUI.Dock = DockStyle.Fill;
            objMainForm.ClientSize = objMainUI.Size;
            objMainForm.Controls.Add(objMainUI);
            Application.Run(objMainForm);
        }
    }
}
