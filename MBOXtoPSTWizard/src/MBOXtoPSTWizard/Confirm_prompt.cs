using System;
using System.Windows.Forms;

namespace RalteVik
{
    /// <summary>
    /// A question with Yes and No; the answer is left in DialogResult.
    /// </summary>
    public partial class Confirm_prompt : Form
    {
        public Confirm_prompt()
        {
            InitializeComponent();
        }

        public void ShowPrompt(string p_strMessage, Form p_objOwner)
        {
            // Blocks until Yes or No closes the dialog; without an owner it opens modal with no
            // parent.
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
