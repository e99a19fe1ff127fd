/*
 * Shows one message in a fixed dialog with OK. ShowPrompt sets the label and then blocks in
 * ShowDialog, centred on the owner when one is given.
 */
using System;
using System.Windows.Forms;
using Logger;

namespace RalteVik
{
    /// <summary>
    /// A message with OK.
    /// </summary>
    public partial class Prompt_Messages : Form
    {
        private ExceptionLogger m_LogObj;

        public Prompt_Messages(ExceptionLogger p_LogObj)
        {
            InitializeComponent();
            m_LogObj = p_LogObj;
        }

        public void ShowPrompt(string p_strMessage, Form p_objOwner)
        {
            lblMessage.Text = p_strMessage;
            if (p_objOwner != null)
            {
                this.ShowDialog(p_objOwner);
            }
            else
            {
                this.ShowDialog();
            }
        }
    }
}
