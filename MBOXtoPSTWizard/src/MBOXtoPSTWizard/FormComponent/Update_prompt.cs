using System;
using System.IO;
using System.Windows.Forms;
using Logger;

namespace RalteVik.FormComponent
{
    /// <summary>
    /// The file-loading dialog: lists each file added with its size.
    /// </summary>
    public partial class Update_prompt : Form
    {
        private const string CLASS_NAME = "Update_prompt";
        private ExceptionLogger m_LogObj;

        public Update_prompt(ExceptionLogger p_LogObj)
        {
            InitializeComponent();
            m_LogObj = p_LogObj;
        }

        /// <summary>
        /// Adds a row for the file: its name and its size in KB.
        /// </summary>
        public bool ShowDataonGrid(string p_strFile)
        {
            try
            {
                // Each added file puts the dialog back into its loading state, and OK stays hidden
                // until ProcessCompleted runs.
                lblStatus.Text = "Loading file(s)...";
                btnOK.Visible = false;
                FileInfo objFileInfo = new FileInfo(p_strFile);
                // Bytes divided by 1024, rounded to two places: a 1536-byte file shows 1.5.
                gridFiles.Rows.Add(objFileInfo.Name, Math.Round(objFileInfo.Length / 1024.0, 2));
                return true;
            }
            catch (Exception ex)
            {
                // Returns false so the caller leaves this file out of its list.
                m_LogObj.LogError(CLASS_NAME, "ShowDataonGrid", ex);
                return false;
            }
        }

        /// <summary>
        /// Ends the loading; true when any file is listed.
        /// </summary>
        public bool ProcessCompleted()
        {
            lblStatus.Text = "Total File(s) : " + gridFiles.Rows.Count;
            btnOK.Visible = true;
            // Rows from earlier batches count too until ClearGrid runs.
            return gridFiles.Rows.Count > 0;
        }

        public void ClearGrid()
        {
            gridFiles.Rows.Clear();
        }
    }
}
