/*
 * Dialog that collects an export path and a merge choice. The caller reads PASS, Destination_Path
 * and isMerge after the dialog closes. The merge checkbox decides at browse time whether a file or
 * a folder is picked.
 */
using System;
using System.Windows.Forms;
using Logger;
using RalteVik.Models;

namespace RalteVik.FormComponent
{
    /// <summary>
    /// Asks where to export: a folder, or with merge ticked, one PST file.
    /// </summary>
    public partial class DestinationForm : Form
    {
        private const string CLASS_NAME = "DestinationForm";
        private ExceptionLogger m_LogObj;
        private Writers m_Writer;

        /// <summary>
        /// Title and filter for the save dialog. These must be set before Browse is clicked while
        /// merge is ticked.
        /// </summary>
        public string filter_name = null;
        public string filters = null;
        /// <summary>
        /// Stays false unless OK is pressed, so closing from the title bar reads as cancelled.
        /// </summary>
        public bool PASS = false;
        public string Destination_Path = null;
        public bool isMerge = false;

        public DestinationForm(ExceptionLogger p_LogObj, Writers p_Writer)
        {
            InitializeComponent();
            m_LogObj = p_LogObj;
            m_Writer = p_Writer;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                // The checkbox state at the moment of browsing decides the dialog. If the box is
                // toggled afterwards, the path can be a file while the merge choice says folder,
                // or the reverse.
                if (chkMerge.Checked)
                {
                    SaveFileDialog objSaveDialog = new SaveFileDialog();
                    objSaveDialog.Title = filter_name;
                    objSaveDialog.Filter = filters;
                    if (objSaveDialog.ShowDialog() == DialogResult.OK)
                    {
                        txtPath.Text = objSaveDialog.FileName;
                    }
                }
                else
                {
                    FolderBrowserDialog objFolderDialog = new FolderBrowserDialog();
                    if (objFolderDialog.ShowDialog() == DialogResult.OK)
                    {
                        txtPath.Text = objFolderDialog.SelectedPath;
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "btnBrowse_Click", ex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The path is taken as typed and trimmed only; an empty or nonexistent path is still
            // accepted.
            Destination_Path = txtPath.Text.Trim();
            isMerge = chkMerge.Checked;
            PASS = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            PASS = false;
            this.Close();
        }
    }
}
