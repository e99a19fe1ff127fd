/*
 * Hosts the main screen of the converter: it loads settings, sets up the title and reader/writer
 * mode, collects the mailbox files to convert, and starts the export. The constructor reads
 * configuration and applies the theme before anything else, and every later step relies on the
 * values those two calls set. Files from the open dialogs or a drag-and-drop go through
 * LoadingFilesDetails into the modal m_update_prompt, whose Shown handler filters them into
 * m_list_of_files. Convert_Box_Click then asks for a destination and runs ExportProgress on a
 * BackgroundWorker, held back by eventProcessDialogShown until the progress dialog is on screen.
 * When the export finishes, the shared file list and state are cleared for the next run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Logger;
using RalteVik.Models;
using RalteVik.FormComponent;

namespace RalteVik
{
    public partial class Main_UI : UserControl
    {
        #region "Members"

        /// <summary>
        /// Class name passed to every LogError call so log entries can be traced to this control.
        /// </summary>
        private const string CLASS_NAME = "Main_UI";
        /// <summary>
        /// Shared logger taken from the common structure in the constructor; every catch block in
        /// this class writes through it.
        /// </summary>
        private static ExceptionLogger m_LogObj;
        /// <summary>
        /// Singleton obtained with GetInstance; used here only to reach the shared logger.
        /// </summary>
        private CyvaVexComponentCommonStructure m_objCommonStruct = null;
        /// <summary>
        /// Modal dialog that lists the files being added; its Shown event does the actual scanning
        /// in m_update_prompt_Shown.
        /// </summary>
        private Update_prompt m_update_prompt = null;
        /// <summary>
        /// Accumulated, duplicate-free list of accepted file paths to convert; set to null after
        /// each export and recreated on the next load.
        /// </summary>
        private List<string> m_list_of_files = null;

        /// <summary>
        /// Latest raw selection (files and/or folders) handed from LoadingFilesDetails to
        /// m_update_prompt_Shown, which expands and filters it.
        /// </summary>
        private string[] files = null;
        /// <summary>
        /// Open-dialog filter and title for the reader format, plus the save filter and title for
        /// the writer; all four are set only by SettingThemes and stay null for an unmatched
        /// product.
        /// </summary>
        private string RFilters = null;
        private string RFilter_Name = null;
        private string WFilters = null;
        private string WFilter_Name = null;
        /// <summary>
        /// Mode, reader and writer stay UNKNOWN unless SettingThemes matches the configured product
        /// name.
        /// </summary>
        private RalteVik.Models.Product_Export_Modes Product_Mode = RalteVik.Models.Product_Export_Modes.UNKNOWN;
        private RalteVik.Models.Readers Reader = RalteVik.Models.Readers.UNKNOWN;
        private RalteVik.Models.Writers Writer = RalteVik.Models.Writers.UNKNOWN;
        /// <summary>
        /// Export dialog for the current conversion; shared between the UI thread and bg_DoWork,
        /// and reset to null when the run ends.
        /// </summary>
        private ExportProgress process = null;
        private Form ParentForm = null;
        private DestinationForm destinationForm = null;

        /// <summary>
        /// Starts unsignalled; process_Shown sets it, and bg_DoWork waits on it, so the export
        /// cannot begin before its progress dialog is visible.
        /// </summary>
        private ManualResetEvent eventProcessDialogShown = new ManualResetEvent(false);
        #endregion

        #region "Constructors"

        /// <summary>
        /// The order of calls matters: the logger must be assigned before ReadConfigFile, because
        /// its catch logs through it, and ReadConfigFile must fill ApplicationSettingInfo before
        /// SettingThemes reads Product, Company and Version. ParentForm must be set before
        /// SettingThemes, which writes the window title.
        /// </summary>
        public Main_UI(Form p_parentform)
        {
            this.Logger();
            // Set before SettingThemes runs, so the title gets the demo suffix and the Buy menu
            // item stays visible.
            Common.IsDemoVersion = true;
            InitializeComponent();
            ParentForm = p_parentform;
            // Closing the host window is routed through p_parentform_FormClosing, which asks for
            // confirmation and can cancel.
            p_parentform.FormClosing += new FormClosingEventHandler(p_parentform_FormClosing);
            m_objCommonStruct = CyvaVexComponentCommonStructure.GetInstance();

            m_LogObj = m_objCommonStruct.GetLoggerInstance();
            ReadConfigFile();
            SettingThemes();

            // Allows files to be dropped anywhere on the control; Main_UI_DragDrop then accepts
            // only drops inside the drop area.
            this.AllowDrop = true;

            m_list_of_files = new List<string>();
            

            m_update_prompt = new Update_prompt(m_LogObj);
            // The prompt's Shown event drives file scanning, so each ShowDialog of the prompt
            // starts a new scan of the selected paths.
            m_update_prompt.Shown += new EventHandler(m_update_prompt_Shown);
            m_update_prompt.BringToFront();
            LogMachineDetails();
        }

        #endregion

        #region "Private Methods"
        /// <summary>
        /// Configures log4net from the application's XML configuration; any exception is logged
        /// through the root logger.
        /// </summary>
        private void Logger()
        {
            log4net.ILog m_log = null;
            try
            {
                m_log = log4net.LogManager.GetLogger("");
                log4net.Config.XmlConfigurator.Configure();
            }
            catch (Exception e)
            {
                m_log.Error("Logger", e);
            }
        }

        /// <summary>
        /// Picks images, dialog filters and the reader/writer pair from the configured product
        /// name. The name is lowercased with spaces removed, so "MBOX to PST Wizard" becomes
        /// "mboxtopstwizard" and matches the only case; any other name leaves the filters null and
        /// the modes UNKNOWN.
        /// </summary>
        private void SettingThemes()
        {
            try
            {
                if (!string.IsNullOrEmpty(ApplicationSettingInfo.Product))
                {
                    string product_name = ApplicationSettingInfo.Product.Replace(" ", "").ToLower();
                    switch (product_name)
                    {
                        case "mboxtopstwizard":
                            MainPanel.BackgroundImage = RalteVik.Properties.Resources.MBOX_to_PST;

                            if (Common.IsDemoVersion)
                            {
                                // The title is built as Company, Product, "v" + Version and an
                                // edition suffix, e.g. "Acme MBOX to PST Wizard v1.0 ( Demo
                                // Version )".
                                ParentForm.Text = ApplicationSettingInfo.Company + " " + ApplicationSettingInfo.Product + " v" + ApplicationSettingInfo.Version + " ( Demo Version )";
                                buymenuitem.Visible = true;
                            }
                            else
                            {
                                ParentForm.Text = ApplicationSettingInfo.Company + " " + ApplicationSettingInfo.Product + " v" + ApplicationSettingInfo.Version + " ( Full Version )";
                                buymenuitem.Visible = false;
                            }

                            Select_Files_Dropdown_box_Clicked_panel_files.BackgroundImage = RalteVik.Properties.Resources.Select_Files;
                            Select_Files_Dropdown_box_Clicked_panel_folder.BackgroundImage = RalteVik.Properties.Resources.Select_Folder;

                            RFilters = RalteVik.Properties.Resources.MBOX_Reader_Filters;
                            RFilter_Name = RalteVik.Properties.Resources.MBOX_Reader_Filter_Name;
                            WFilters = RalteVik.Properties.Resources.PSTWriter_Filters;
                            WFilter_Name = RalteVik.Properties.Resources.PSTWriter_Filter_Name;
                            Product_Mode = Product_Export_Modes.MBOXTOPST;
                            Reader = RalteVik.Models.Readers.MBOX;
                            Writer = RalteVik.Models.Writers.PST;

                            // The extension list is built here rather than in ReadConfigFile
                            // because ReadAllExtensionFromConfig looks at Reader, which is set
                            // just above.
                            if (!string.IsNullOrEmpty(ApplicationSettingInfo.ScanFileExt))
                            {
                                ApplicationSettingInfo.ScanExtensionList = ReadAllExtensionFromConfig(ApplicationSettingInfo.ScanFileExt);
                            }
                            break;
                    }
                }
            }
            catch (Exception Ex)
            {
                m_LogObj.LogError(CLASS_NAME, "SettingThemes", Ex);
            }
        }

        /// <summary>
        /// Copies each named setting into the static ApplicationSettingInfo (and MaxPSTSize into
        /// Common.MAX_SPLIT_LIMIT); one failing read stops the remaining reads, and the exception
        /// is logged.
        /// </summary>
        private void ReadConfigFile()
        {
            try
            {
                ApplicationSettingInfo.Company = Settings.GetSettingValue("Company");
                ApplicationSettingInfo.Product = Settings.GetSettingValue("Product");
                ApplicationSettingInfo.BuyWebsite = Settings.GetSettingValue("BuyWebsite");
                ApplicationSettingInfo.ContactSupportWebsite = Settings.GetSettingValue("ContactSupportWebsite");
                ApplicationSettingInfo.HelpWebsite = Settings.GetSettingValue("HelpWebsite");
                ApplicationSettingInfo.ProductExeName = Settings.GetSettingValue("ProductExeName");
                ApplicationSettingInfo.ProductWebsite = Settings.GetSettingValue("ProductWebsite");
                ApplicationSettingInfo.ReaderName = Settings.GetSettingValue("ReaderName");
                ApplicationSettingInfo.ScanFileExt = Settings.GetSettingValue("ScanFileExt");
                ApplicationSettingInfo.Version = Settings.GetSettingValue("Version");
                ApplicationSettingInfo.VersionSequence = Settings.GetSettingValue("VersionSequence");

                ApplicationSettingInfo.ProductFacebookLink = Settings.GetSettingValue("ProductFacebookLink");
                ApplicationSettingInfo.ProductGoogleplusLink = Settings.GetSettingValue("ProductGoogleplusLink");
                ApplicationSettingInfo.ProductTwitterLink = Settings.GetSettingValue("ProductTwitterLink");
                ApplicationSettingInfo.ProductYoutubeLink = Settings.GetSettingValue("ProductYoutubeLink");
                Common.MAX_SPLIT_LIMIT = Settings.GetSettingValue("MaxPSTSize");
                ApplicationSettingInfo.UpdateLink = Settings.GetSettingValue("UpdateVersionLink");
                ApplicationSettingInfo.TempPathForDownloadUpdate = Settings.GetSettingValue("TempUpdateDowloadedInstallerPath");
                ApplicationSettingInfo.ReportIssueLink = Settings.GetSettingValue("ReportIssueLink");
                ApplicationSettingInfo.HelpContent = Settings.GetSettingValue("HelpContent");
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ReadConfigFile", ex);
            }
        }
        /// <summary>
        /// Splits the comma-separated ScanFileExt value into an ArrayList used by
        /// CheckForFileExtensionAccordingtoReader. For a non-ZIP reader, empty pieces are dropped,
        /// so ".mbox,,.mbx" gives [".mbox", ".mbx"]. Pieces are not trimmed or lowercased, so
        /// entries must already be lowercase, with a leading dot and no spaces, to match later.
        /// </summary>
        private ArrayList ReadAllExtensionFromConfig(string p_scanextension)
        {
            ArrayList extensionlist = new ArrayList();
            try
            {
                if (p_scanextension.Contains(","))
                {
                    string[] Scanext_List = p_scanextension.Split(',');
                    foreach (string Ext in Scanext_List)
                    {
                       
                            //---For Zip and Export data filter
                            if (Reader == Readers.ZIP)
                            {
                                // With the ZIP reader every piece is kept, including empty ones.
                                extensionlist.Add(Ext);
                            }
                        //---For MSG,PST,OST,EML,MBOX filter
                            else
                            {
                                if (!string.IsNullOrEmpty(Ext))
                                {
                                    extensionlist.Add(Ext);
                                }
                            }
                    }
                }
                else
                {
                    // Without a comma, the whole value becomes one entry.
                    extensionlist.Add(p_scanextension);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ReadAllExtensionFromConfig", ex);
            }
            return extensionlist;
        }
        #endregion

        #region "Events"

        /// <summary>
        /// The main Select Files button behaves exactly like File &gt; Open File(s).
        /// </summary>
        private void Select_Files_box_Click(object sender, EventArgs e)
        {
            openFilesToolStripMenuItem_Click_1(sender, e);
        }

        /// <summary>
        /// Toggles the drop-down overlay: the background panel and its two choices are always shown
        /// or hidden together, keyed on the panel's current visibility.
        /// </summary>
        private void Select_Files_Dropdown_box_Click(object sender, EventArgs e)
        {
            if (Select_Files_Dropdown_box_Clicked_panel.Visible == false)
            {
                Select_Files_Dropdown_box_Clicked_panel.Visible = true;
                Select_Files_Dropdown_box_Clicked_panel_files.Visible = true;
                Select_Files_Dropdown_box_Clicked_panel_folder.Visible = true;
            }
            else
            {
                Select_Files_Dropdown_box_Clicked_panel.Visible = false;
                Select_Files_Dropdown_box_Clicked_panel_files.Visible = false;
                Select_Files_Dropdown_box_Clicked_panel_folder.Visible = false;
            }
        }

        /// <summary>
        /// Lets the user pick several files using the reader filter set by SettingThemes, then
        /// passes them to LoadingFilesDetails; cancelling the dialog adds nothing.
        /// </summary>
        private void openFilesToolStripMenuItem_Click_1(object sender, EventArgs e)
        {

            if (m_list_of_files == null)
            {
                m_list_of_files = new List<string>();
            }

            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = @"C:\";
            fileDialog.Title = RFilter_Name;
            fileDialog.Filter = RFilters;
            fileDialog.Multiselect = true;

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                LoadingFilesDetails(fileDialog.FileNames);
            }
            fileDialog.Dispose();
        }

        /// <summary>
        /// After either drop-down choice the overlay is closed again, so the three controls stay in
        /// step with Select_Files_Dropdown_box_Click.
        /// </summary>
        private void Select_Files_Dropdown_box_Clicked_panel_files_Click(object sender, EventArgs e)
        {
            openFilesToolStripMenuItem_Click_1(sender, e);

            Select_Files_Dropdown_box_Clicked_panel.Visible = false;
            Select_Files_Dropdown_box_Clicked_panel_files.Visible = false;
            Select_Files_Dropdown_box_Clicked_panel_folder.Visible = false;
        }

        private void Select_Files_Dropdown_box_Clicked_panel_folder_Click(object sender, EventArgs e)
        {
            openFolderToolStripMenuItem_Click(sender, e);

            Select_Files_Dropdown_box_Clicked_panel.Visible = false;
            Select_Files_Dropdown_box_Clicked_panel_files.Visible = false;
            Select_Files_Dropdown_box_Clicked_panel_folder.Visible = false;
        }

        /// <summary>
        /// Runs a conversion: it needs at least one loaded file, asks for a destination, checks
        /// write access, then starts the export. Every exception is logged and the click ends
        /// quietly.
        /// </summary>
        private void Convert_Box_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_list_of_files != null && m_list_of_files.Count > 0)
                {
                    destinationForm = new DestinationForm(m_LogObj, Writer);

                    // Only the PST writer gets a save filter and title for the destination dialog.
                    if (Writer == Writers.PST)
                    {
                        destinationForm.filter_name = WFilter_Name;
                        destinationForm.filters = WFilters;
                    }

                    destinationForm.ShowDialog();
                    destinationForm.Dispose();
                    if (destinationForm != null)
                    {
                        // PASS together with a non-empty path is the only way to continue; any
                        // other outcome returns without a message.
                        if (destinationForm.PASS && !string.IsNullOrEmpty(destinationForm.Destination_Path))
                        {
                            string DestinationFolder = destinationForm.Destination_Path;
                            bool ismerge = destinationForm.isMerge;

                            // Reader and Writer are passed as an object array in that order; the
                            // whole file list is handed over, and this class later clears its own
                            // reference to it.
                            process = new ExportProgress(m_list_of_files, Product_Mode, m_LogObj, new object[] { Reader, Writer }, DestinationFolder, ismerge);
                            if (process != null)
                            {
                                // Write access to the destination folder is checked before any
                                // work starts; if it is missing, a privileges message is shown
                                // instead.
                                bool writepermission = process.FileCreateCheckPermission(process.DestinationFolderPath);
                                if (writepermission)
                                {
                                    process.Shown += new EventHandler(process_Shown);
                                    process.FormClosed += new FormClosedEventHandler(process_FormClosed);

                                    // The worker starts before ShowDialog blocks this thread;
                                    // bg_DoWork waits on eventProcessDialogShown, so
                                    // StartExporting runs only after process_Shown fires.
                                    BackgroundWorker bg = new BackgroundWorker();
                                    bg.DoWork += new DoWorkEventHandler(bg_DoWork);
                                    bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bg_RunWorkerCompleted);
                                    bg.RunWorkerAsync();
                                    process.StartPosition = FormStartPosition.CenterScreen; 
                                    process.ShowDialog();
                                }
                                else
                                {
                                    Prompt_Messages objPrompt = new Prompt_Messages(null);
                                    objPrompt.StartPosition = FormStartPosition.CenterScreen;
                                    if (process != null)
                                    {
                                        if (!string.IsNullOrEmpty(process.DestinationFolderPath))
                                        {
                                            // The message is shown only when a destination path is
                                            // known.
                                            objPrompt.ShowPrompt("Could not access to location due to insufficient privileges.", null);
                                        }
                                    }
                                    objPrompt = null;
                                }
                            }
                        }
                    }
                }
                else
                {
                    Prompt_Messages objPrompt = new Prompt_Messages(null);
                    objPrompt.StartPosition = FormStartPosition.CenterScreen;
                    objPrompt.ShowPrompt("Please select files to convert.", process);
                    objPrompt = null;
                }
            }
            catch (Exception Ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Convert_Box_Click", Ex);
            }
        }

       /// <summary>
       /// Releases the waiting worker in bg_DoWork once the progress dialog is visible.
       /// </summary>
       private void process_Shown(object sender, EventArgs e)
        {
            eventProcessDialogShown.Set();
        }

       /// <summary>
       /// Clears temporary files and resets the state once the progress dialog closes. process is
       /// checked for null because bg_RunWorkerCompleted may already have cleared it.
       /// </summary>
       private void process_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (process != null)
            {
                process.ClearTempFiles(process.TempPath);
            }
            if (m_update_prompt != null)
            {
                m_update_prompt.ClearGrid();
            }
            destinationForm = null;
            m_list_of_files = null;
            count_status_label.Text = "";
            process = null;
        }
        
        /// <summary>
        /// Resets the same state as process_FormClosed, so whichever runs first leaves the control
        /// ready for a new selection; the grid is cleared on the UI thread, through Invoke when
        /// called from another thread.
        /// </summary>
        private void bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            destinationForm = null;
            m_list_of_files = null;
            count_status_label.Text = "";
            process = null;

            if (this.InvokeRequired)
            {
                MethodInvoker invoker = delegate
                {
                    if (m_update_prompt != null)
                    {
                        m_update_prompt.ClearGrid();
                    }
                };
                this.Invoke(invoker);
            }
            else
            {
                if (m_update_prompt != null)
                {
                    m_update_prompt.ClearGrid();
                }
            }
            
        }
       
        /// <summary>
        /// Runs on the worker thread; it blocks until the progress dialog is shown, then resets the
        /// event so the next conversion waits again. Without the Reset, the manual-reset event
        /// would stay signalled and a later run could start exporting before its dialog appears.
        /// </summary>
        private void bg_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                eventProcessDialogShown.WaitOne();
                eventProcessDialogShown.Reset();
                process.StartExporting();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "bg_DoWork", ex);
            }

        }
        
        /// <summary>
        /// Each link handler starts the browser process with the configured URL as its argument,
        /// and does nothing when that setting is empty.
        /// </summary>
        private void Website_link_box_Click(object sender, EventArgs e)
        {
            Process openwebpage = new Process();
            openwebpage.StartInfo.FileName = "iexplore";
            openwebpage.StartInfo.Arguments = ApplicationSettingInfo.CyvaVexWebsite;
            if (!string.IsNullOrEmpty(ApplicationSettingInfo.CyvaVexWebsite))
            {
                openwebpage.Start();
            }
        }

        private void Facebook_box_Click(object sender, EventArgs e)
        {
            Process openwebpage = new Process();
            openwebpage.StartInfo.FileName = "iexplore";
            openwebpage.StartInfo.Arguments = ApplicationSettingInfo.ProductFacebookLink;
            if (!string.IsNullOrEmpty(ApplicationSettingInfo.ProductFacebookLink))
            {
                openwebpage.Start();
            }
        }

        private void Twitter_Box_Click(object sender, EventArgs e)
        {
            Process openwebpage = new Process();
            openwebpage.StartInfo.FileName = "iexplore";
            openwebpage.StartInfo.Arguments = ApplicationSettingInfo.ProductTwitterLink;
            if (!string.IsNullOrEmpty(ApplicationSettingInfo.ProductTwitterLink))
            {
                openwebpage.Start();
            }
        }

        private void Google_plus_box_Click(object sender, EventArgs e)
        {
            Process openwebpage = new Process();
            openwebpage.StartInfo.FileName = "iexplore";
            openwebpage.StartInfo.Arguments = ApplicationSettingInfo.ProductGoogleplusLink;
            if (!string.IsNullOrEmpty(ApplicationSettingInfo.ProductGoogleplusLink))
            {
                openwebpage.Start();
            }
        }

        private void Youtube_box_Click(object sender, EventArgs e)
        {
            Process openwebpage = new Process();
            openwebpage.StartInfo.FileName = "iexplore";
            openwebpage.StartInfo.Arguments = ApplicationSettingInfo.ProductYoutubeLink;
            if (!string.IsNullOrEmpty(ApplicationSettingInfo.ProductYoutubeLink))
            {
                openwebpage.Start();
            }
        }       

        private void Contact_Support_Box_Click(object sender, EventArgs e)
        {
            Process openwebpage = new Process();
            openwebpage.StartInfo.FileName = "iexplore";
            openwebpage.StartInfo.Arguments = ApplicationSettingInfo.ContactSupportWebsite;
            if (!string.IsNullOrEmpty(ApplicationSettingInfo.ContactSupportWebsite))
            {
                openwebpage.Start();
            }
        }

        /// <summary>
        /// Closing the host form goes through p_parentform_FormClosing, so the exit confirmation
        /// still applies.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ParentForm.Close();
        }

        /// <summary>
        /// A chosen folder is passed on as a one-element array; m_update_prompt_Shown sees its
        /// Directory attribute and scans it recursively.
        /// </summary>
        private void openFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.ShowNewFolderButton = false;
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                string[] path = new string[] { fbd.SelectedPath };
                LoadingFilesDetails(path);
            }
            fbd.Dispose();
        }

        /// <summary>
        /// Accepts a drop only inside the drop box rectangle, edges included. With the box at (23,
        /// 226) and size 754 x 192, x must be 23 to 777 and y 226 to 418. Drops elsewhere are
        /// ignored.
        /// </summary>
        private void Main_UI_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // e.X and e.Y are in screen coordinates, so they are converted to this control's
                // coordinates before the comparison.
                int x = this.PointToClient(new Point(e.X, e.Y)).X;
                int y = this.PointToClient(new Point(e.X, e.Y)).Y;
                if (x >= Drag_and_Drop_files_box.Location.X && x <= (Drag_and_Drop_files_box.Location.X + Drag_and_Drop_files_box.Width))
                {
                    
                    if (y >= Drag_and_Drop_files_box.Location.Y && y <= (Drag_and_Drop_files_box.Location.Y + Drag_and_Drop_files_box.Height))
                    {
                        

                        // GetData returns null when the drag holds no file list, and
                        // LoadingFilesDetails ignores null input.
                        string[] Droppedfiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                        LoadingFilesDetails(Droppedfiles);
                        this.AllowDrop = true;
                    }
                }
                
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Main_UI_DragDrop", ex);
            }
            finally
            {
                // The effect is reset in every case, including failures.
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Any drag over the control is shown as a move; the content is checked only in
        /// Main_UI_DragDrop.
        /// </summary>
        private void Main_UI_DragEnter(object sender, DragEventArgs e)
        {
            
                e.Effect = DragDropEffects.Move;
        }
        
        /// <summary>
        /// Entry point for every file source (open files, open folder, drop). A null or empty array
        /// is ignored; otherwise the paths are stored in files and the update prompt is opened
        /// modally to scan them.
        /// </summary>
        private void LoadingFilesDetails(string[] p_files)
        {
            try
            {
                // The prompt may still be visible from an earlier load, and a form that is already
                // visible cannot be shown again as a modal dialog.
                m_update_prompt.Visible = false;
                if (p_files != null && p_files.Length > 0)
                {
                    if (m_list_of_files == null)
                    {
                       m_list_of_files = new List<string>();
                    }
                    files = p_files;
                    LoadProcessingImage();
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME,"LoadingFilesDetails",ex);
            }
        }

        /// <summary>
        /// Shows the number of loaded files in the status label. From another thread the update
        /// goes through Invoke, and counts longer than four digits are cut, so 12345 shows as
        /// "1234...".
        /// </summary>
        public void ShowTotalCount()
        {
            try
            {
                string count = m_list_of_files.Count.ToString();
                if (this.InvokeRequired)
                {
                    MethodInvoker invoker = delegate
                    {
                        if (m_list_of_files != null && m_list_of_files.Count > 0)
                        {
                            if (count.Length > 4)
                            {
                                string strFileName = count.Substring(0, 4);
                                strFileName = strFileName + "...";
                                count_status_label.Text = "Total File(s) : " + strFileName;
                            }
                            else
                            {
                                count_status_label.Text = "Total File(s) : " + count;
                            }
                        }
                        else
                        {
                            count_status_label.Text = "Total File(s) : 0";
                        }
                    };
                    this.Invoke(invoker);
                }
                else
                {
                    if (m_list_of_files != null && m_list_of_files.Count > 0)
                    {
                        count_status_label.Text = "Total File(s) : " + count;
                    }
                    else
                    {
                        count_status_label.Text = "Total File(s) : 0";
                    }
                }
            }
            catch (Exception Ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ShowTotalCount", Ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread while the update prompt is displayed. Folders are searched
        /// recursively; a plain file is added only if it is not already listed, its extension
        /// matches the scan list, and the prompt's grid accepts it. The prompt then stays open if
        /// ProcessCompleted returns true, and closes otherwise.
        /// </summary>
        void m_update_prompt_Shown(object sender, EventArgs e)
        {
            foreach (string file in files)
            {
                FileAttributes attr = File.GetAttributes(file);
                if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    SearchFiles(file, true);
                }
                else
                {
                    // Paths are compared as exact strings, so the same file written differently
                    // can be listed twice.
                    if (!m_list_of_files.Contains(file) && CheckForFileExtensionAccordingtoReader(Reader, file))
                    {
                        if (m_update_prompt.ShowDataonGrid(file))
                        {
                            m_list_of_files.Add(file);
                        }
                    }
                }
            }
            bool isprogress = m_update_prompt.ProcessCompleted();
            if (isprogress)
            {
                m_update_prompt.Visible = true;
            }
            else
            {
                m_update_prompt.Close();
            }
            ShowTotalCount();
        }

        /// <summary>
        /// A file passes only when ScanExtensionList exists and contains its lowercased extension,
        /// including the dot. For example, "Inbox.MBOX" gives ".mbox". A null or empty path, or any
        /// exception, gives false.
        /// </summary>
        private bool CheckForFileExtensionAccordingtoReader(Readers Reader, string p_file)
        {
            bool isvalid = false;
            string extension = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(p_file))
                {
                    return false;
                }
                    
                    if (ApplicationSettingInfo.ScanExtensionList != null)
                    {
                        extension = Path.GetExtension(p_file);
                        if (ApplicationSettingInfo.ScanExtensionList.Contains(extension.ToLower()))
                        {
                            return true;
                        }
                    }
            }
            catch (Exception)
            {
            }
            return isvalid;
        }
        
        /// <summary>
        /// Blocks until the update prompt closes; the scan itself runs in m_update_prompt_Shown.
        /// </summary>
        private void LoadProcessingImage()
        {
            m_update_prompt.ShowDialog();
        }

        /// <summary>
        /// Depth-first walk that handles a directory's own files before its subdirectories, using
        /// the same duplicate and extension checks as m_update_prompt_Shown. With show_files false,
        /// files are added without going through the grid. An exception in one directory is logged
        /// and ends that branch only, because each recursive call has its own try, so sibling
        /// folders are still scanned. The result is always true.
        /// </summary>
        private bool SearchFiles(string p_path, bool show_files)
        {
            try
            {
                string[] files = Directory.GetFiles(p_path);
                foreach (string s in files)
                {
                    {
                        if (!m_list_of_files.Contains(s) && CheckForFileExtensionAccordingtoReader(Reader, s))
                        {
                            if (!show_files || m_update_prompt.ShowDataonGrid(s))
                            {
                                m_list_of_files.Add(s);
                            }
                        }
                       
                    }
                }
                string[] dirs = Directory.GetDirectories(p_path);
                foreach (string dir in dirs)
                {
                    SearchFiles(dir, show_files);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME,"LoadingFilesDetails",ex);
            }
            return true;
        }

        /// <summary>
        /// Writes machine details and a framed product line (company, product, version) to the log
        /// once, at startup.
        /// </summary>
        private void LogMachineDetails()
        {
            try
            {
                m_LogObj.LogMachineDetails();
                m_LogObj.LogProductDetails("************************Product Details**************************");
                m_LogObj.LogProductDetails(ApplicationSettingInfo.Company + " " + ApplicationSettingInfo.Product + " " + ApplicationSettingInfo.Version);
                m_LogObj.LogProductDetails("****************************************************************");
            }
            catch (Exception Ex)
            {
                m_LogObj.LogError(CLASS_NAME, "LogMachineDetails", Ex);
            }
        }

        /// <summary>
        /// Shows the About dialog modally, owned by this control.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About_us objAboutus = new About_us(m_LogObj);
            objAboutus.ShowDialog(this);
            objAboutus = null;
        }

        /// <summary>
        /// Only an explicit confirmation lets the window close; No or Cancel cancels the close. On
        /// confirmation the current process is killed at once, which also stops any export that is
        /// still running.
        /// </summary>
        void p_parentform_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                Confirm_prompt objPrompt = new Confirm_prompt();
                objPrompt.ShowPrompt("Do you want to close the application ?", null);
                if (objPrompt.DialogResult == DialogResult.No || objPrompt.DialogResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
                else
                {
                    KillProcess();
                }
            }
            catch (Exception Ex)
            {
                m_LogObj.LogError(CLASS_NAME, "p_parentform_FormClosing", Ex);
            }
        }

        /// <summary>
        /// Process.Kill ends the application at once, without running any further close handlers.
        /// </summary>
        private void KillProcess()
        {
            try
            {
                Process objprocess = Process.GetCurrentProcess();
                if (objprocess != null)
                {
                    objprocess.Kill();
                }
            }
            catch (Exception Ex)
            {
                m_LogObj.LogError(CLASS_NAME, "KillProcess", Ex);
            }
        }

        /// <summary>
        /// Opens the purchase page in the browser; the menu item is visible only in the demo
        /// edition.
        /// </summary>
        private void buymenuitem_Click(object sender, EventArgs e)
        {
            Process openwebpage = new Process();
            openwebpage.StartInfo.FileName = "iexplore";
            openwebpage.StartInfo.Arguments = ApplicationSettingInfo.BuyWebsite;
            if (!string.IsNullOrEmpty(ApplicationSettingInfo.BuyWebsite))
            {
                openwebpage.Start();
            }
        }

        #endregion

        /// <summary>
        /// Opens the configured help content in the browser; nothing happens when the setting is
        /// empty.
        /// </summary>
        private void helpContentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process openwebpage = new Process();
            openwebpage.StartInfo.FileName = "iexplore";
            openwebpage.StartInfo.Arguments = ApplicationSettingInfo.HelpContent;
            if (!string.IsNullOrEmpty(ApplicationSettingInfo.HelpContent))
            {
                openwebpage.Start();
            }
        }
    }
}
