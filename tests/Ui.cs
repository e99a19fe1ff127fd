using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RalteVik;
using RalteVik.FormComponent;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the main window as Program joins it, and answers the modal dialogs it opens from a timer.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Non-public and static members are included so that private fields and methods can be
        /// reached.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        internal static Main_UI Start()
        {
            Form objMainForm = new Form();
            // The main control is placed in a plain form sized to the control, as Program does.
            Main_UI objMainUI = new Main_UI(objMainForm);
            objMainUI.Dock = DockStyle.Fill;
            objMainForm.ClientSize = objMainUI.Size;
            objMainForm.Controls.Add(objMainUI);
            objMainForm.Show();
            Application.DoEvents();
            return objMainUI;
        }

        /// <summary>
        /// Closes the main window without its exit question, whose Yes ends the process.
        /// </summary>
        internal static void Stop(Main_UI p_objMainUI)
        {
            Form objMainForm = p_objMainUI.FindForm();
            // A delegate made for the same target and method equals the one that was subscribed,
            // so this removes the exit question before Dispose.
            objMainForm.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), p_objMainUI, "p_parentform_FormClosing");
            objMainForm.Dispose();
        }

        /// <summary>
        /// Once a visible form of type T is open, acts on it; the action returns false to wait for a later tick.
        /// </summary>
        internal static System.Windows.Forms.Timer When<T>(Func<T, bool> p_objAction) where T : Form
        {
            System.Windows.Forms.Timer objTimer = new System.Windows.Forms.Timer();
            // A forms timer ticks on the UI thread during any message loop, including a modal
            // dialog's, which is how the open dialog gets answered.
            objTimer.Interval = 100;
            objTimer.Tick += (s, e) =>
            {
                // The last visible form of type T is the one opened most recently.
                T objForm = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
                // The timer keeps ticking until the action returns true, and it never stops if no
                // such form appears.
                if (objForm != null && p_objAction(objForm))
                {
                    objTimer.Stop();
                }
            };
            objTimer.Start();
            return objTimer;
        }

        /// <summary>
        /// Answers the next prompt of type T with the named button, keeping its message.
        /// </summary>
        internal static Func<string> Answer<T>(string p_strButton) where T : Form
        {
            string strMessage = null;
            When<T>(f =>
            {
                // The message is read before the click, because the click closes the prompt.
                strMessage = Find<Label>(f, "lblMessage").Text;
                Find<Button>(f, p_strButton).PerformClick();
                return true;
            });
            // The returned function gives null until the prompt has been answered.
            return () => strMessage;
        }

        /// <summary>
        /// Fills the next file dialog's name box and presses its button (Open or Save).
        /// </summary>
        internal static void FileDialog(string p_strButton, string p_strName)
        {
            When<Form>(f =>
            {
                // When<Form> matches any form, so this keeps waiting until a form has both an
                // editable combo box and the named button.
                ComboBox objName = All(f).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                Button objButton = All(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == p_strButton);
                if (objName == null || objButton == null)
                {
                    return false;
                }
                objName.Text = p_strName;
                objButton.PerformClick();
                return true;
            });
        }

        /// <summary>
        /// Presses OK on the file list once it has finished loading.
        /// </summary>
        internal static void CloseFileList()
        {
            When<Update_prompt>(f =>
            {
                Button objOK = Find<Button>(f, "btnOK");
                // OK stays hidden while the list loads, and returning its visibility keeps the
                // timer waiting until then.
                if (objOK.Visible)
                {
                    objOK.PerformClick();
                }
                return objOK.Visible;
            });
        }

        /// <summary>
        /// Drops the paths on the main window at the point, in its own coordinates.
        /// </summary>
        internal static void Drop(Main_UI p_objMainUI, Point p_objPoint, params string[] p_strPaths)
        {
            Drop(p_objMainUI, p_objPoint, new DataObject(DataFormats.FileDrop, p_strPaths));
        }

        internal static void Drop(Main_UI p_objMainUI, Point p_objPoint, DataObject p_objData)
        {
            // DragEventArgs takes screen coordinates, so the point is converted from the main
            // window's own coordinates.
            Point objScreen = p_objMainUI.PointToScreen(p_objPoint);
            Call(p_objMainUI, "OnDragDrop", new DragEventArgs(p_objData, 0, objScreen.X, objScreen.Y, DragDropEffects.All, DragDropEffects.Move));
        }

        internal static T Find<T>(Control p_objParent, string p_strName) where T : Control
        {
            // Single throws unless exactly one control in the tree has that name.
            return (T)p_objParent.Controls.Find(p_strName, true).Single();
        }

        internal static IEnumerable<Control> All(Control p_objParent)
        {
            foreach (Control objChild in p_objParent.Controls)
            {
                yield return objChild;
                // The walk is depth-first, with each parent yielded before its children.
                foreach (Control objNested in All(objChild))
                {
                    yield return objNested;
                }
            }
        }

        internal static ToolStripMenuItem MenuItem(Main_UI p_objMainUI, string p_strName)
        {
            // Menu items are not controls, so they are read as fields of the main control.
            return Get<ToolStripMenuItem>(p_objMainUI, p_strName);
        }

        internal static void Click(Control p_objControl)
        {
            // OnClick raises Click directly, which also works for controls such as PictureBox that
            // have no PerformClick.
            typeof(Control).GetMethod("OnClick", Members).Invoke(p_objControl, new object[] { EventArgs.Empty });
        }

        internal static T Get<T>(object p_objOwner, string p_strField)
        {
            return (T)p_objOwner.GetType().GetField(p_strField, Members).GetValue(p_objOwner);
        }

        internal static object Call(object p_objOwner, string p_strMethod, params object[] p_objArgs)
        {
            return p_objOwner.GetType().GetMethod(p_strMethod, Members).Invoke(p_objOwner, p_objArgs);
        }

        /// <summary>
        /// Pumps the window messages until the condition holds, or the time is up.
        /// </summary>
        internal static bool Until(Func<bool> p_objCondition, int p_iSeconds = 20)
        {
            DateTime objEnd = DateTime.UtcNow.AddSeconds(p_iSeconds);
            while (!p_objCondition() && DateTime.UtcNow < objEnd)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // The condition is checked once more after the loop, so it still counts if it turns
            // true right at the deadline.
            return p_objCondition();
        }
    }
}
