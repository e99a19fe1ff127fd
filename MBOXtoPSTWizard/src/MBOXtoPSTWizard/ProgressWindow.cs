/*
 * Runs a batch export of mailbox source files into PST output through reader and writer components
 * loaded by name, and shows per-file progress in a grid with pause, resume, stop and CSV report
 * controls. StartExporting walks the file list: for each file it makes a temp folder, builds
 * reader parameters, gets a reader from ReaderManager, wires the reader's item events, gets a
 * writer (once for a merged output, once per file otherwise) and calls Scan. The reader's events
 * feed ExportItem, which routes mail items to ExportMail; there they are handed to the writer and
 * counted into the file's grid row. Pause, stop, close and drive-full prompts share one
 * ManualResetEvent that each item handler waits on after its item, so they halt the export between
 * items. The reader, writer, their kinds, the destination file name and the folder pool are static
 * fields shared by static and instance members, and the grid and progress helpers act only when
 * called off the UI thread.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Text;
using System.Reflection;
using System.Data.SqlClient;
using System.Threading;
using Logger;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.WriterManager;
using TORTEZA.Writer;
using CreateParams = TORTEZA.Writer.CreateParams;
using TORTEZA.ReaderManager;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.MessagingHelper;
using RalteVik.Models;
using RalteVik.Properties;
using System.Text.RegularExpressions;

namespace RalteVik
{
    /// <summary>
    /// Form that both drives the export and reports it; the constructor only prepares state and the
    /// grid, and the work starts when StartExporting is called.
    /// </summary>
    public class ExportProgress : Form
    {
        #region Variables and Objects
        /// <summary>
        /// Created signalled, so item handlers pass WaitOne at once until something resets it.
        /// Pause, the stop and close prompts and the drive-full handler reset it; resume, declined
        /// prompts and StopExport set it again.
        /// </summary>
        private System.Threading.ManualResetEvent pauseevent = new System.Threading.ManualResetEvent(true);
        /// <summary>
        /// Source file paths in export order. CalculatePercentage divides by its count, and
        /// StartExporting clears it after a complete run, so a second call then fails validation.
        /// </summary>
        private List<String> files;
        /// <summary>
        /// Shared prompt form, created on demand before each prompt and dropped again right after
        /// it, so each prompt gets a fresh instance.
        /// </summary>
        Prompt_Messages message = null;

        /// <summary>
        /// In merge mode this is the directory part of the path given to the constructor; otherwise
        /// it is that path itself, and each source file gets its own PST inside it.
        /// </summary>
        internal string DestinationFolderPath = null;                 //CONTAIN CORRECT FILEPATH FOR EXPORT
        /// <summary>
        /// Static so the static folder handler and ReleaseReaderResources can reach it; it is
        /// replaced for every source file and dropped after that file's scan.
        /// </summary>
        internal static TORTEZA.Reader.Reader2.IReader2 m_IReaderObj = null;
        /// <summary>
        /// In merge mode one writer lives across all files and is released after the loop;
        /// otherwise a writer is created and released for each source file.
        /// </summary>
        internal static TORTEZA.Writer.IWriter m_IWriterObj = null;

        /// <summary>
        /// Source name passed to the logger with each logged exception.
        /// </summary>
        private const string CLASS_NAME = "Export_Progress";
        private static Logger.ExceptionLogger m_LogObj = null;
        /// <summary>
        /// Reader kind taken from the constructor's attribute array; UNKNOWN makes StartExporting
        /// return false before any work, and it also selects the folder-name and file-name
        /// adjustments in the static helpers.
        /// </summary>
        private static Readers Reader = Readers.UNKNOWN;
        /// <summary>
        /// Writer kind from the constructor's attribute array; only PST gets writer parameters
        /// filled and mail items routed to the writer with destination details.
        /// </summary>
        private static Writers Writer = Writers.UNKNOWN;

        /// <summary>
        /// A new GUID per source file, stored in the hidden first grid column; Completion, Failed
        /// and updateColumnStatus find the file's row by comparing against it.
        /// </summary>
        private string m_UniqueId = String.Empty;              //USED TO GET REQUIRED CELL FROM RUNNING EXPORT PROCESS
        /// <summary>
        /// Static; set from the constructor in merge mode and from each source file name otherwise,
        /// and replaced by SetPSTExprtParams when the target PST already exists, so ExportMail
        /// builds paths from the name actually used.
        /// </summary>
        internal static string DestinationFileName = null;          //PST FILE NAME FOR PST EXPORT
        /// <summary>
        /// Folders reported by the reader, keyed by folder path; the first folder seen for a path
        /// is kept and later duplicates are not added. ExportMail looks up each mail's folder here.
        /// </summary>
        private static Dictionary<String, Folder> m_poolFolders = null; //HOLD FOLDER DETAILS
        private bool m_isMergePST = false;                      //IF CONDITION IS TRUE THEN IT ALLOW TO PERFORM MERGE PST
        /// <summary>
        /// Sits between the data table and the grid so rows added to the table show up in the grid.
        /// </summary>
        private BindingSource bsrc;
        /// <summary>
        /// Holds one row per source file: hidden GUID, file name, success count, fail count, size
        /// in KB and a status image.
        /// </summary>
        private DataTable dtbl;
        /// <summary>
        /// Common.TempFolderPath joined directly to a fresh GUID for each file; the reader's output
        /// goes here and the folder is deleted after the file, on stop and on close.
        /// </summary>
        internal string TempPath;

        /// <summary>
        /// Guards merge mode so the single shared writer is created only for the first file that
        /// gets a reader.
        /// </summary>
        private bool FILE_CREATED = false;                      //CHECK IF PST FILE IS CREATED OR NOT (ONLY FOR PST MERGE EXPORT)
        /// <summary>
        /// Records a user pause, so the stop, close and drive-full prompts set the pause event back
        /// only when the export was running before they opened.
        /// </summary>
        private bool PAUSED = false;
        private string CurrentFile = null;
        /// <summary>
        /// Per-file count of mail items the writer accepted, reset at the start of each file and
        /// written to the Success Count column.
        /// </summary>
        private int sm_counter = 0;
        /// <summary>
        /// Per-file count of mail items the writer rejected; together with the success count it
        /// drives the demo limit of 10 items.
        /// </summary>
        private int fm_counter = 0;
        private int counters = 0;
        private int counterf = 0;
        string ExportFileExtension = null;
        /// <summary>
        /// True while the stop confirmation is open and after a stop is confirmed; the drive-full
        /// handler reads it so it neither resets the pause event nor stops the export a second
        /// time.
        /// </summary>
        private Boolean STOPED_BUTTON_CLICKED = false;
        private Boolean EXPORT_STOPPED = false;                //SET WHEN A STOP IS CONFIRMED; THE EXPORT THREAD THEN ENDS AND RELEASES THE READER AND WRITER

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Label Status_Label;
        public System.Windows.Forms.ProgressBar prgBarFinalStatus;
        private System.Windows.Forms.Panel Buttons_Panel;
        public System.Windows.Forms.DataGridView Current_status_grid;
        public System.Windows.Forms.Button pausebtn;
        public System.Windows.Forms.Label lblTotalProgress;
        public System.Windows.Forms.Label lblCurrectStatus;
        public System.Windows.Forms.Button resumebtn;
        public System.Windows.Forms.Button savereportbtn;
        public System.Windows.Forms.Button stopbtn;
        public System.Windows.Forms.Button okbtn;
        private System.Windows.Forms.Label percentage_progress;
        #endregion

        /// <summary>
        /// Puts the buttons in their running state: Pause and Stop shown, Resume, Save Report and
        /// OK hidden. The finally block of StartExporting flips them to the finished state.
        /// </summary>
        private void SettingButtonVisisbilty()
        {
            try
            {
                pausebtn.Visible = true;
                resumebtn.Visible = false;
                stopbtn.Visible = true;
                savereportbtn.Visible = false;
                okbtn.Visible = false;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "SettingButtonVisisbilty", ex);
            }
        }

        /// <summary>
        /// p_Processing_attributes[0] must be a Readers value and [1] a Writers value. Because
        /// Reader and Writer are static, passing null keeps whatever values an earlier instance
        /// left.
        /// </summary>
        public ExportProgress(List<string> p_files, Product_Export_Modes p_modes, ExceptionLogger p_LogObj, object[] p_Processing_attributes, string p_DestinationPath, bool p_isMerge)
        {
            // Must run first, because the rest of the constructor touches the buttons and the grid
            // it creates.
            InitializeComponent();
            m_isMergePST = p_isMerge;

            if (p_Processing_attributes != null)
            {
                Reader = (Readers)p_Processing_attributes[0];
                Writer = (Writers)p_Processing_attributes[1];
            }

            m_LogObj = p_LogObj;

            if (!String.IsNullOrEmpty(p_DestinationPath))
            {
                // Here the destination is a full file path, split into folder and name; for
                // example "D:\Out\All.pst" gives folder "D:\Out" and name "All.pst".
                if (m_isMergePST == true)   //FOR MERGEPST OR MERGEEXPORT
                {
                    DestinationFolderPath = Path.GetDirectoryName(p_DestinationPath);     //FOLDER WHERE PST IS TO BE STORED
                    DestinationFileName = p_DestinationPath.Substring(p_DestinationPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                }
                else
                {
                    // Here the destination is only a folder; StartExporting picks a file name per
                    // source file.
                    DestinationFolderPath = p_DestinationPath;        //FOLDER WHERE PST IS TO BE STORED
                }
            }

            files = p_files;
            SettingButtonVisisbilty();

            // Pause is wired here instead of in InitializeComponent; okbtn_Click removes this
            // handler before closing.
            pausebtn.Click += new EventHandler(pausebtn_Click);
            PAUSED = false;

            // Builds the table columns and binds the grid; it must come after InitializeComponent
            // since it indexes the grid's generated columns.
            AddColumnnDatatbl();
        }

        /// <summary>
        /// Returns false on failed validation, on any exception and when the user stops the export;
        /// it returns true once the loop ends, even if some files were marked failed. Early returns
        /// still pass through the finally block, which shows the result prompt.
        /// </summary>
        internal bool StartExporting()
        {
            #region Variable Initialization

            CreateParam objGenCreateParam = null;
            ReaderScanParam objReaderScanParam = null;
            TORTEZA.Writer.SysWriterCommon.CreateWriterParams objWriterParam = null;
            object fileObject = null;
            string writerDllName = string.Empty;
            string readerClassName = String.Empty;
            string readerDllName = String.Empty;
            string writerClassName = String.Empty;
            message = new Prompt_Messages(null);
            String Start_Time = String.Empty;
            String End_Time = String.Empty;
            String duration = String.Empty;
            int counter = 0;
            bool bExported = false;
            STOPED_BUTTON_CLICKED = false;
            #endregion

            #region "FOR HOST FACTORY CLASS CREATION AND OBJECT CREATION"
            try
            {
                #region "VALIDATION"

                // Returning here still runs the finally block, so when called off the UI thread
                // the user sees "Exporting Failed." without any file being touched.
                if (Reader == Readers.UNKNOWN || Writer == Writers.UNKNOWN)
                {
                    return false;
                }

                if (files == null || files.Count == 0)
                {
                    return false;
                }

                #endregion

                //FETCHING CLASS AND DLL NAME FROM XML FILE
                GetClassNameFromReaderXMLFile(out readerClassName, out readerDllName, Common.DynamicDllPath + "\\" + ApplicationSettingInfo.Company + " " + ApplicationSettingInfo.Product);
                // Both lookups read embedded XML resources; the folder built from DynamicDllPath,
                // company and product is used only to turn a bare DLL name into a full path when
                // the DLL exists there.
                GetClassNameFromWriterXMLFile(out writerClassName, out writerDllName, Common.DynamicDllPath + "\\" + ApplicationSettingInfo.Company + " " + ApplicationSettingInfo.Product);

                #region "MAIL SCAN PARAMETER INITIALIZATION"

                // Reused for every file: CreateScanParams puts the CreateParam in slot 0 and a
                // fixed identifier string in slot 1, and the writer manager receives the single
                // writer-parameter slot.
                object[] objAttributes = new object[2];
                object[] writerParams = new object[1];

                #endregion

                #region "COMMON VALUES INITILIZATION"
                // Kept as text and parsed back in CalculateDuration, so the duration has
                // whole-second resolution and relies on ToString and Convert.ToDateTime using the
                // same culture.
                Start_Time = DateTime.Now.ToString();
                #endregion

                // The demo notice is shown once, before the first file.
                if (Common.IsDemoVersion)
                    GiveDemoLimitationCountInfo();

                foreach (string file in files)
                {
                    // Counters restart per file so each grid row shows only its own file's counts.
                    sm_counter = 0;
                    fm_counter = 0;
                    m_UniqueId = Guid.NewGuid().ToString();

                    // The row has to exist before the scan, because ExportMail, Completion and
                    // Failed look it up by m_UniqueId.
                    AddRowStatus(file, m_UniqueId, counter);
                    this.CurrentFile = file;

                    // A new GUID per file gives each file its own temp folder, so cleanup of one
                    // file cannot remove another's output.
                    Common.AppDir_Guid = Guid.NewGuid().ToString();
                    TempPath = Common.TempFolderPath + Common.AppDir_Guid;

                    if (!Directory.Exists(TempPath))
                        Directory.CreateDirectory(TempPath);

                    #region "CREATING SCAN PARAMS FOR READER"

                    // Only the source path is supplied; the other reader inputs are left null.
                    objReaderScanParam = new ReaderScanParam();
                    objReaderScanParam.FILE_PATH = file;
                    objReaderScanParam.EXTRA_FILE_PATH = null;
                    objReaderScanParam.DESERIALIZE_FILE_PATH = null;
                    objReaderScanParam.READER_TYPE = null;

                    CreateScanParams(objReaderScanParam, ref objGenCreateParam, fileObject, objAttributes);

                    #endregion

                    #region "READER INSTANTIATE"

                    TORTEZA.ReaderManager.ReaderManager readerMgrObj = new TORTEZA.ReaderManager.ReaderManager();
                    // The reader manager loads the named class from the resolved DLL with the two
                    // attributes; the result is cast to IReader2, which the event wiring and Scan
                    // need.
                    m_IReaderObj = (IReader2)readerMgrObj.GetReader(readerDllName, readerClassName, objAttributes);
                    #endregion

                    // A null reader gets one retry with the same arguments; if that fails too, the
                    // file is marked failed, its temp folder is removed and the loop moves on
                    // without creating a writer for it.
                    if (m_IReaderObj == null)
                    {
                        m_IReaderObj = (IReader2)readerMgrObj.GetReader(readerDllName, readerClassName, objAttributes);

                        if (m_IReaderObj == null)
                        {
                            m_LogObj.LogError(String.Empty, string.Empty, "Corrupted Headers");
                            Failed(file, m_UniqueId);
                            ReleaseReaderResources();
                            ClearTempFiles(TempPath);
                            counter++;
                            continue;
                        }
                    }

                    // Handlers must be attached before Scan, since the reader delivers folders and
                    // items through these events while scanning.
                    RegisterCntrlEvents(m_IReaderObj);
                    // Merge mode builds one writer, on the first file that gets this far, so every
                    // later file adds to the same PST.
                    if (m_isMergePST == true)
                    {
                        if (FILE_CREATED == false)   //Create writer Object
                        {
                            if (Writer == Writers.UNKNOWN || Writer == Writers.PST)
                            {
                                TORTEZA.WriterManager.WriterManager objWriterManager = new TORTEZA.WriterManager.WriterManager();
                                objWriterParam = CreateWriterParameters(Writer, DestinationFileName);
                                writerParams[0] = objWriterParam;
                                m_IWriterObj = (IWriter)objWriterManager.GetWriter(writerDllName, writerClassName, writerParams);
                                FILE_CREATED = true;
                            }
                        }
                    }
                    else
                    {
                        if (Writer == Writers.UNKNOWN || Writer == Writers.PST)
                        {
                            TORTEZA.WriterManager.WriterManager objWriterManager = new TORTEZA.WriterManager.WriterManager();
                            // Each source file names its own PST. For example "C:\Mail\Inbox.mbox"
                            // gives "Inbox.mbox", and SetPSTExprtParams then targets
                            // "<destination>\Inbox.mbox.pst".
                            DestinationFileName = file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                            objWriterParam = CreateWriterParameters(Writer, DestinationFileName);
                            writerParams[0] = objWriterParam;
                            m_IWriterObj = (IWriter)objWriterManager.GetWriter(writerDllName, writerClassName, writerParams);
                        }
                    }

                    if (m_IWriterObj != null)
                    {
                        // Removing before adding keeps exactly one subscription when the same
                        // writer survives across files in merge mode; without it the drive-full
                        // prompt would appear once per file already processed.
                        m_IWriterObj.OnExportDriveFull -= new ExportDriveFull(m_IWriterObj_OnExportDriveFull);
                        m_IWriterObj.OnExportDriveFull += new ExportDriveFull(m_IWriterObj_OnExportDriveFull);
                    }

                    // Asks the reader for every item kind, with the default attachment filter.
                    CheckItemType chkItems = new CheckItemType();
                    chkItems.bChkAll = true;

                    GetParams getParams = new GetParams();
                    getParams.AttachFilter = new AttachFilterOptions();
                    ScanParams objScanParams = new ScanParams(ScanType.Normal, 1, Mode.Normal, chkItems, getParams);

                    // Shows some progress before the scan; updateProgressbar only moves the bar
                    // forward, so this 10 is ignored once a higher value is shown.
                    updateProgressbar(10);

                    if (m_IReaderObj != null)
                    {
                        // A false result marks the row failed; a true result marks it complete
                        // unless a stop arrived during the scan, in which case the row keeps its
                        // in-progress image.
                        if (m_IReaderObj.Scan(objScanParams) == false)
                        {
                            Failed(file, m_UniqueId);
                            m_LogObj.LogError(String.Empty, String.Empty, "SCANNING FAILED");
                        }
                        else if (EXPORT_STOPPED == false)
                        {
                            Completion(file, m_UniqueId);
                        }
                    }

                    // After a stop the method returns at once; the finally block releases the
                    // reader and writer, skips the completion prompt, and the stop handler has
                    // already deleted the temp folder.
                    if (EXPORT_STOPPED)
                    {
                        return false;
                    }

                    // Both arguments are the count of files done, so the value is done*100/total
                    // in integer math; with 3 files the bar goes to 33, 66 and then 100, which
                    // updateProgressbar shows as 99.
                    float percentage = CalculatePercentage(counter + 1, counter + 1);
                    updateProgressbar(percentage);

                    // Per-file cleanup: drop the reader, delete this file's temp folder, count the
                    // file, and in per-file mode release its writer so the PST is finished before
                    // the next file starts.
                    ReleaseReaderResources();
                    ClearTempFiles(TempPath);
                    counter++;

                    if (!m_isMergePST)
                    {
                        ReleaseWriterResources();
                    }

                    // Cleared between files so no late grid update matches the finished file's
                    // row.
                    m_UniqueId = null;
                }

                #region "CALCULATING TOTAL DURATION FOR EXPORT"

                End_Time = DateTime.Now.ToString();
                // Start and end are both whole-second timestamps, so runs shorter than a second
                // log "00 hrs: 00 mins: 00 Seconds".
                duration = CalculateDuration(Start_Time, End_Time);

                m_LogObj.LogError(String.Empty, string.Empty, "TOTAL TIME REQUIRED FOR EXPORT => " + duration);

                #endregion

                // updateProgressbar turns any value of 100 or more into 99, so the bar ends at 99
                // %.
                updateProgressbar(100);

                // In merge mode this finishes the shared PST; in per-file mode the writer is
                // already null and nothing happens.
                ReleaseWriterResources();
                files = null;
                bExported = true;
            }
            catch (System.Exception lobjException)
            {
                m_LogObj.LogError(CLASS_NAME, "StartExporting", lobjException);
                return false;
            }
            finally
            {
                // Only when running off the UI thread and not stopped: switch the buttons to the
                // finished state and show the result. Invoke waits until the delegate has run, so
                // the method returns only after the prompt call has returned.
                if (this.InvokeRequired && EXPORT_STOPPED == false)
                {
                    MethodInvoker method = delegate
                    {
                        stopbtn.Visible = false;
                        resumebtn.Visible = false;
                        pausebtn.Visible = false;
                        savereportbtn.Visible = true;
                        okbtn.Visible = true;

                        this.Status_Label.Text = bExported ? "Exporting Completed." : "Exporting Failed.";
                        if (message == null)
                        {
                            message = new Prompt_Messages(null);
                        }
                        message.StartPosition = FormStartPosition.CenterScreen;
                        message.BringToFront();
                        message.ShowPrompt(bExported ? "Exporting Completed Successfully." : "Exporting Failed.", this);
                        message = null;
                    };

                    this.Invoke(method);
                }

                // Runs on every exit path; both release methods check for null, so repeating them
                // after the loop's own releases does nothing.
                ReleaseReaderResources();
                ReleaseWriterResources();
            }

            return true;
            #endregion
        }

        /// <summary>
        /// Only drops the reference; the reader gets no release call here, and its temp output is
        /// removed separately by ClearTempFiles.
        /// </summary>
        private static void ReleaseReaderResources()
        {
            if (m_IReaderObj != null)
            {
                m_IReaderObj = null;
            }
        }

        /// <summary>
        /// Calls the writer's Release and then nulls the field, so a second call is a no-op.
        /// </summary>
        private static void ReleaseWriterResources()
        {
            if (m_IWriterObj != null)
            {

                m_IWriterObj.Release();
                m_IWriterObj = null;
            }
        }

        /// <summary>
        /// STOPS THE READER AND LETS THE EXPORT THREAD, HELD AT THE PAUSE EVENT, RUN ON TO ITS END,
        /// WHERE IT RELEASES THE READER AND WRITER ITSELF
        /// </summary>
        private void StopExport()
        {
            // Set before the reader is stopped, so when Scan returns the export loop sees the flag
            // and leaves instead of marking the file complete.
            EXPORT_STOPPED = true;
            // A local copy keeps the null check and the StopProcess call on the same object while
            // another thread may null the field.
            IReader2 objReader = m_IReaderObj;
            if (objReader != null)
            {
                objReader.StopProcess();
            }
            pauseevent.Set();
        }

        /// <summary>
        /// Returns fileCounter*100 divided by the file count in integer math, for example 2 of 3
        /// files gives 66. A negative first argument, or an exception such as a null file list,
        /// gives -1, which updateProgressbar ignores.
        /// </summary>
        public int CalculatePercentage(int current_file_counter, int fileCounter)
        {
            String strFuncName = "CalculatePercentage";
            try
            {
                if (current_file_counter > -1)
                {
                    // With one file and nothing counted yet the result is 100 rather than 0.
                    if (fileCounter == 0 && files.Count == 1)
                    {
                        return 100;
                    }
                    int coll_percentage = (fileCounter * 100) / files.Count;
                    return coll_percentage;
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, strFuncName, e);
                return -1;
            }

            return -1;
        }

        /// <summary>
        /// Gets the Final Format as String, which contain Time Taken by Merging
        /// </summary>
        /// <param name="Start_Time">Start Time(before Merging)</param>
        /// <param name="End_Time">End Time(after Merging)</param>
        /// <returns>Time Taken to Merge</returns>
        private String CalculateDuration(String Start_Time, String End_Time)
        {
            // Adds whole days into the hour figure, so 1 day, 2 h, 5 min, 3 s gives "26 hrs: 05
            // mins: 03 Seconds". An empty end time returns an empty string, and a parse failure is
            // logged and also returns an empty string.
            String strFuncName = "CalculateDuration";
            TimeSpan ts = new TimeSpan();
            String strReturn = String.Empty;
            int hrs = 0;

            try
            {
                if (!String.IsNullOrEmpty(End_Time))
                {
                    DateTime startime = Convert.ToDateTime(Start_Time);
                    DateTime endtime = Convert.ToDateTime(End_Time);
                    ts = endtime - startime;
                    hrs = ts.Hours;
                    if (ts.Days > 0)
                    {
                        hrs = hrs + (ts.Days * 24);
                    }
                    strReturn = String.Format("{0:00} hrs: {1:00} mins: {2:00} Seconds", hrs, ts.Minutes, ts.Seconds);
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, strFuncName, e);
            }

            return strReturn;
        }

        /// <summary>
        /// This Method Calculate the Size of any file and Returns the Size in FileInfo Structure
        /// </summary>
        /// <param name="fileinfo">the instance which contains all the information of the file</param>
        /// <returns>the calculated size of the file in FileInfo Structure</returns>
        private static double CalculateSize(FileInfo fileinfo)
        {
            // Returns the size in KB with at most two decimals, for example 1536 bytes gives 1.5;
            // files under 1024 bytes report 1. A missing file makes Length throw, which is logged,
            // and the result is 0.
            double lsize = 0;
            String strLen = string.Empty;

            try
            {
                if (fileinfo.Length >= 1024)
                {
                    strLen = string.Format("{0:##.##}", fileinfo.Length / 1024.0);
                }
                else
                {
                    // The format string has no effect on a string argument, so this always yields
                    // "1".
                    strLen = string.Format("{0:##.##}", "1");
                }

                if (!String.IsNullOrEmpty(strLen))
                {
                    // Formatting and parsing both use the current culture, so the decimal
                    // separator round-trips.
                    lsize = Convert.ToDouble(strLen);
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "CalculateSize", e);
            }

            return lsize;
        }

        /// <summary>
        /// THIS FUNCTIONS REMOVES THE TEMPORARY FILES STORED DURING THE EXPORT  
        /// </summary>
        internal void ClearTempFiles(string p_path)
        {
            // Deletes files one by one, logging each failure so one locked file does not stop the
            // others, then removes the folder recursively. A null or missing path does nothing,
            // since Directory.Exists returns false.
            try
            {
                #region "TO DELETE USING DIRECTORY INFO OBJECT"

                if (Directory.Exists(p_path))
                {
                    string[] files = Directory.GetFiles(p_path);
                    for (int i = 0; i < files.Length; i++)
                    {
                        try
                        {
                            if (File.Exists(files[i]))
                            {
                                File.Delete(files[i]);
                            }
                        }
                        catch (Exception e)
                        {
                            m_LogObj.LogError(CLASS_NAME, "ClearTempFiles", e);
                        }
                    }
                }

                #endregion

                if (Directory.Exists(p_path))
                {
                    Directory.Delete(p_path, true);
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "ClearTempFiles", e);
            }
        }

        /// <summary>
        /// FETCHES THE READER CLASS NAME AND DLL NAME USING DESCRIPTION ATTRIBUTES OF ENUMS
        /// </summary>
        private static void GetClassNameFromReaderXMLFile(out string p_FactoryClassName, out string p_DllName, string p_DynamicDllPath)
        {
            // Chooses the reader class and DLL from the embedded Reader XML resource. The enum
            // description supplies a reader name and extensions only when its name equals the
            // configured reader name. The first XML node matching on both, on extensions alone or
            // on name alone, depending on which are known, wins. With no match both outputs stay
            // empty.
            p_FactoryClassName = "";
            p_DllName = "";
            XmlNodeList rdrlist = null;
            XmlDocument doc = null;
            string strReaderName = String.Empty;
            string strFileExtensions = String.Empty;
            string strClassName = string.Empty;
            string strExtension = string.Empty;
            try
            {
                // Description parts for readers are, in order: name, extensions, class name and
                // extension; a null result or fewer than four parts leaves the match criteria
                // empty.
                object[] rdr_objList = GetReaderDetails(Reader);
                if ((rdr_objList != null) && (rdr_objList.Length == 4))
                {
                    string rdrName = (string)rdr_objList[0];

                    if (rdrName.ToLower() == ApplicationSettingInfo.ReaderName.ToLower())
                    {
                        strReaderName = (string)rdr_objList[0];
                        strFileExtensions = (string)rdr_objList[1];
                        strClassName = (string)rdr_objList[2];
                        strExtension = (string)rdr_objList[3];
                    }
                }

                string rdr_resource_file = Resources.Reader;
                if (!String.IsNullOrEmpty(rdr_resource_file))
                {
                    doc = new XmlDocument();
                    doc.LoadXml(rdr_resource_file);

                    rdrlist = doc.GetElementsByTagName(Common.ReaderXMLTagName);

                    if (rdrlist != null && rdrlist.Count > 0)
                    {
                        foreach (XmlNode node in rdrlist)
                        {
                            if (node != null &&
                                node.Name.ToLower() == Common.ReaderXMLTagName.ToLower() &&
                                node.Attributes[RdrWriXMlAttributes.Name] != null &&
                                node.Attributes[RdrWriXMlAttributes.ClassName] != null &&
                                node.Attributes[RdrWriXMlAttributes.Dll] != null)
                            {
                                if (!String.IsNullOrEmpty(strFileExtensions))
                                {
                                    if (!String.IsNullOrEmpty(strReaderName))
                                    {
                                        // The node's extension list only has to contain the wanted
                                        // extensions as a substring, compared without case.
                                        if ((node.Attributes[RdrWriXMlAttributes.Extensions].Value.ToLower().Contains(strFileExtensions.ToLower()) &&
                                          (strReaderName.ToLower() == node.Attributes[RdrWriXMlAttributes.Name].Value.ToLower())))
                                        {
                                            p_FactoryClassName = node.Attributes[RdrWriXMlAttributes.ClassName].Value;
                                            p_DllName = node.Attributes[RdrWriXMlAttributes.Dll].Value;
                                            strReaderName = node.Attributes[RdrWriXMlAttributes.Name].Value;
                                            break;
                                        }

                                    }
                                    else
                                    {
                                        if (node.Attributes[RdrWriXMlAttributes.Extensions].Value.ToLower().Contains(strFileExtensions.ToLower()))
                                        {
                                            p_FactoryClassName = node.Attributes[RdrWriXMlAttributes.ClassName].Value;
                                            p_DllName = node.Attributes[RdrWriXMlAttributes.Dll].Value;
                                            strReaderName = node.Attributes[RdrWriXMlAttributes.Name].Value;
                                            break;
                                        }
                                    }
                                }
                                else if (!String.IsNullOrEmpty(strReaderName))
                                {
                                    if (node.Attributes[RdrWriXMlAttributes.Name].Value.ToLower() == strReaderName.ToLower())
                                    {
                                        p_FactoryClassName = node.Attributes[RdrWriXMlAttributes.ClassName].Value;
                                        p_DllName = node.Attributes[RdrWriXMlAttributes.Dll].Value;
                                        strReaderName = node.Attributes[RdrWriXMlAttributes.Name].Value;
                                        break;
                                    }

                                }
                            }
                        }
                    }
                }

                // Prefixes the DLL with the dynamic folder only when the file exists there;
                // otherwise the bare name from the XML is passed to the reader manager.
                if (File.Exists(p_DynamicDllPath.TrimEnd('\\') + "\\" + p_DllName))
                {
                    p_DllName = p_DynamicDllPath.TrimEnd('\\') + "\\" + p_DllName;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "GetClassNameFromReaderXMLFile", ex);
            }
            finally
            {
                doc = null;
                rdrlist = null;
            }
        }

        /// <summary>
        /// FETCHES THE WRITER CLASS NAME AND DLL NAME USING DESCRIPTION ATTRIBUTES OF ENUMS
        /// </summary>
        private static void GetClassNameFromWriterXMLFile(out string p_FactoryClassName, out string p_DllName, string p_DynamicDllPath)
        {
            // Like the reader lookup, but it matches only the XML Name attribute against the first
            // description part, case-insensitively; the first matching node wins and no match
            // leaves both outputs empty.
            p_FactoryClassName = "";
            p_DllName = "";

            XmlDocument doc = null;
            XmlNodeList wrlist = null;

            string strWriterName = String.Empty;
            string strName = string.Empty;
            string strClassName = string.Empty;
            string strExtension = string.Empty;
            try
            {
                // Writer description parts are, in order: writer name, class name, extension and
                // another name.
                object[] wri_objList = GetWriterDetails(Writer);
                if ((wri_objList != null) && wri_objList.Length == 4)
                {
                    strWriterName = (string)wri_objList[0];
                    strClassName = (string)wri_objList[1];
                    strExtension = (string)wri_objList[2];
                    strName = (string)wri_objList[3];
                }
                string wri_resource_file = Resources.Writer;

                if (!string.IsNullOrEmpty(wri_resource_file))
                {
                    doc = new XmlDocument();
                    doc.LoadXml(wri_resource_file);

                    wrlist = doc.GetElementsByTagName(Common.WriterXMLTagName);
                    foreach (XmlNode node in wrlist)
                    {
                        if (node != null &&
                            node.Name.ToLower() == Common.WriterXMLTagName.ToLower() &&
                            node.Attributes[RdrWriXMlAttributes.Name] != null &&
                            node.Attributes[RdrWriXMlAttributes.Dll] != null &&
                            node.Attributes[RdrWriXMlAttributes.ClassName] != null)
                        {
                            if (node.Attributes[RdrWriXMlAttributes.Name].Value.ToLower() == strWriterName.ToLower())
                            {
                                p_FactoryClassName = node.Attributes[RdrWriXMlAttributes.ClassName].Value;
                                p_DllName = node.Attributes[RdrWriXMlAttributes.Dll].Value;
                                break;
                            }
                        }
                    }
                }
                // Same rule as for readers: the full path is used only if the DLL is present in
                // the dynamic folder.
                if (File.Exists(p_DynamicDllPath.TrimEnd('\\') + "\\" + p_DllName))
                {
                    p_DllName = p_DynamicDllPath.TrimEnd('\\') + "\\" + p_DllName;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "GetClassNameFromWriterXMLFile", ex);
            }
            finally
            {
                doc = null;
                wrlist = null;
            }
        }

        /// <summary>
        /// RETURNS A OBJECT ARRAY HOLDING THE FOUR ';' SEPARATED PARTS OF THE READER'S DESCRIPTION ATTRIBUTE
        /// </summary>
        private static object[] GetReaderDetails(Readers p_Reader)
        {
            // Reads the DescriptionAttribute on the enum member by reflection and splits it on
            // ';'. A member without the attribute gives four null slots, while fewer than four
            // parts throws, is logged and yields null.
            object[] tmpobj = new object[4];

            try
            {
                string name = p_Reader.ToString();
                FieldInfo fi = p_Reader.GetType().GetField(name);
                DescriptionAttribute[] attributes = (DescriptionAttribute[])(fi.GetCustomAttributes(typeof(DescriptionAttribute), false));
                if (attributes != null && attributes.Length > 0)
                {
                    String[] data = attributes[0].Description.Split(';');
                    tmpobj[0] = data[0];
                    tmpobj[1] = data[1];
                    tmpobj[2] = data[2];
                    tmpobj[3] = data[3];
                }
            }
            catch (Exception lobjException)
            {
                m_LogObj.LogError(CLASS_NAME, "GetReaderDetails", lobjException);
                return null;
            }

            return tmpobj;
        }

        /// <summary>
        /// RETURNS A OBJECT ARRAY HOLDING THE FOUR ';' SEPARATED PARTS OF THE WRITER'S DESCRIPTION ATTRIBUTE
        /// </summary>
        private static object[] GetWriterDetails(Writers p_Writer)
        {
            // Same reflection split as for readers; callers check for null and for exactly four
            // slots before reading them.
            object[] tmpobj = new object[4];

            try
            {
                string name = p_Writer.ToString();
                FieldInfo fi = p_Writer.GetType().GetField(name);
                DescriptionAttribute[] attributes = (DescriptionAttribute[])(fi.GetCustomAttributes(typeof(DescriptionAttribute), false));
                if (attributes != null && attributes.Length > 0)
                {
                    String[] data = attributes[0].Description.Split(';');
                    tmpobj[0] = data[0];
                    tmpobj[1] = data[1];
                    tmpobj[2] = data[2];
                    tmpobj[3] = data[3];
                }
            }
            catch (Exception lobjException)
            {
                m_LogObj.LogError(CLASS_NAME, "GetWriterDetails", lobjException);
                return null;
            }

            return tmpobj;
        }

        /// <summary>
        /// Convenient Method to Create the CreateParam class Instance which contain information
        /// Required to Open a File
        /// </summary>
        /// <param name="p_objReaderScanParam">Contain the File Path of the file to scan</param>
        /// <param name="p_objGenCreateParam">Object is publicly available and passed for creation</param>
        /// <param name="p_objFileObject">File Handle Pointer i.e. Not used</param>
        /// <param name="p_objParams">Attributes to instantiate the any dynamic dll reader</param>
        private void CreateScanParams(ReaderScanParam p_objReaderScanParam, ref CreateParam p_objGenCreateParam, Object p_objFileObject, Object[] p_objParams)
        {
            // Builds the reader's CreateParam from the scan parameters with TempPath as its output
            // folder, creating that folder if needed, and stores it in slot 0 of the attribute
            // array with a fixed identifier string in slot 1. Errors are logged under the name
            // "CreateNormalParams".
            try
            {
                #region "CREATING MANDATORY PARAMS FOR CREATION OF READER"

                p_objGenCreateParam = new CreateParam();
                string session_id = Guid.NewGuid().ToString();

                p_objGenCreateParam.m_strSourcePath = p_objReaderScanParam.FILE_PATH;
                p_objGenCreateParam.m_strDeSerialiseFilePath = p_objReaderScanParam.DESERIALIZE_FILE_PATH;
                p_objGenCreateParam.m_ExtraFilesPath = p_objReaderScanParam.EXTRA_FILE_PATH;
                p_objGenCreateParam.m_strFileType = p_objReaderScanParam.READER_TYPE;

                p_objGenCreateParam.m_strDestinationPath = TempPath;

                if (!String.IsNullOrEmpty(p_objGenCreateParam.m_strDestinationPath))
                {
                    Directory.CreateDirectory(p_objGenCreateParam.m_strDestinationPath);
                }

                p_objParams[0] = p_objGenCreateParam;
                p_objParams[1] = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";

                #endregion
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "CreateNormalParams", ex);
            }
        }

        /// <summary>
        /// Only the PST writer gets its parameters filled; for any other writer kind an empty
        /// parameter object is returned. Failures are logged and the possibly half-filled object is
        /// still returned.
        /// </summary>
        private TORTEZA.Writer.SysWriterCommon.CreateWriterParams CreateWriterParameters(Writers Writer, string p_filename)
        {
            TORTEZA.Writer.SysWriterCommon.CreateWriterParams objWriterParam = null;
            try
            {
                objWriterParam = new TORTEZA.Writer.SysWriterCommon.CreateWriterParams();
                if (Writer == Writers.PST)
                {
                    SetPSTExprtParams(DestinationFolderPath, p_filename, ref objWriterParam);
                    ExportFileExtension = ".pst";
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "CreateWriterParameters", e);
            }
            return objWriterParam;
        }

        /// <summary>
        /// CREATES PARAMETERS REQUIRED TO CREATE A PST WRITER OBJECT
        /// </summary>
        private static bool SetPSTExprtParams(String p_strDestPath, String File_name, ref TORTEZA.Writer.SysWriterCommon.CreateWriterParams p_writerParam)
        {
            // Fills the PST writer parameters and returns false for a null parameter object or any
            // exception. When Reader is UNKNOWN, the name is cut at its last ".pst" and an empty
            // name is replaced by a fixed default. The target is destination folder + "\" + name +
            // ".pst".
            int startIndex = 0;
            string strSubjectName = string.Empty;

            if (p_writerParam == null)
            {
                return false;
            }

            try
            {
                if (Reader == Readers.UNKNOWN)
                {
                    if (!String.IsNullOrEmpty(File_name))
                    {
                        if (File_name.Contains(".pst"))
                        {
                            startIndex = File_name.LastIndexOf(".pst");
                            if (startIndex >= 0)
                                File_name = File_name.Substring(0, startIndex);
                        }
                    }
                    else
                    {
                        File_name = "CyvaVex";
                    }
                }

                string File_path = p_strDestPath.TrimEnd('\\') + "\\" + File_name + ".pst";

                // When the target exists it is replaced by a numbered name, and the static
                // DestinationFileName follows it so the mail paths built in ExportMail point at
                // the file actually written.
                if (File.Exists(File_path))
                {
                    File_path = GetNewFilePathIfFileAlreadyExists(File_path);
                    DestinationFileName = Path.GetFileName(File_path);
                }

                p_writerParam.objMode = TORTEZA.Writer.SysWriterCommon.Mode.Normal;
                p_writerParam.p_strPath = File_path;
                // Sets the MS2010 PST subtype; a configured MAX_SPLIT_LIMIT becomes the size
                // limit, and a value that cannot be converted to a long throws, is logged, and the
                // method returns false.
                p_writerParam.objWriterSubTypes = TORTEZA.Writer.SysWriterCommon.WriterSubTypes.MS2010;

                if (!string.IsNullOrEmpty(RalteVik.Models.Common.MAX_SPLIT_LIMIT))
                {
                    p_writerParam.SizeLimit = Convert.ToInt64(RalteVik.Models.Common.MAX_SPLIT_LIMIT);
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "SetPSTExprtParams", e);
                return false;
            }

            return true;
        }

        /// <summary> GENERATES FILE NAME IF A FILE OF SAME NAME ALREADY EXISTS IN DESTINATION</summary>
        internal static string GetNewFilePathIfFileAlreadyExists(string DestinationFilePath)
        {
            // Returns the first free numbered path next to the given one; for example, if
            // "D:\Out\File.pst" and "D:\Out\File(1).pst" exist, the result is
            // "D:\Out\File(2).pst". Empty input returns null, and errors are logged and return
            // null.
            string NewFilePath = null;

            try
            {
                string OriginalDestinationFilePath = DestinationFilePath;

                if (String.IsNullOrEmpty(DestinationFilePath))
                    return null;

                //following call to GetNewFileName funciton is there because of the Scenario that
                //Filename is like "File".pst and there exists already file File.pst then it should
                //be renamed like File(1).pst
                string FileName = GetNewFileName(OriginalDestinationFilePath);

                NewFilePath = OriginalDestinationFilePath.Substring(0, OriginalDestinationFilePath.LastIndexOf('\\'));
                NewFilePath = NewFilePath + "\\" + FileName;

                // If numbering pushed the path over 254 characters, as many characters as it added
                // are trimmed from the end of the base name and the name is numbered again.
                bool IsLongPath = IsLongFilePath(NewFilePath);

                if (IsLongPath)
                {
                    FileName = TrimNCharsInFileName(FileName, (NewFilePath.Length - OriginalDestinationFilePath.Length));

                    NewFilePath = OriginalDestinationFilePath.Substring(0, OriginalDestinationFilePath.LastIndexOf('\\'));
                    NewFilePath = NewFilePath + "\\" + FileName;

                    FileName = GetNewFileName(NewFilePath);

                    NewFilePath = OriginalDestinationFilePath.Substring(0, OriginalDestinationFilePath.LastIndexOf('\\'));
                    NewFilePath = NewFilePath + "\\" + FileName;
                }

            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "GetNewFilePathIfFileAlreadyExists", e);
            }
            return NewFilePath;
        }

        /// <summary>Generates New file Name</summary>
        /// <param name="FilePath">Full Path of the file</param>
        /// <returns>file name which is in format File(1).pst etc</returns>
        internal static string GetNewFileName(string FilePath)
        {
            // Returns only a file name, not a path. The original name comes back if no such file
            // exists; otherwise numbers 1, 2, 3 and so on are tried in brackets until a free name
            // is found, for example "File.pst" then "File(1).pst".
            string NewFileName = null;
            int number = 0;
            string Folder = null;
            try
            {
                Folder = FilePath.Substring(0, FilePath.LastIndexOf('\\'));
                Folder = Folder.TrimEnd('\\');

                string FileNameWithoutExtension = Path.GetFileNameWithoutExtension(FilePath);   //File
                string Extension = Path.GetExtension(FilePath); //.pst
                if (!String.IsNullOrEmpty(Extension))
                {
                    if (!Extension.Contains("."))
                    {
                        Extension = "." + Extension;
                    }
                }

                string NewFileNameWithoutExtension = FileNameWithoutExtension;    //File(1) etc
                NewFileName = FileNameWithoutExtension;

                string NewFilePath = Folder.TrimEnd('\\') + "\\" + NewFileNameWithoutExtension + Extension;

                // Each pass checks the disk again, so the name is free only at the moment of the
                // check.
                while (File.Exists(NewFilePath))
                {
                    number++;
                    NewFileNameWithoutExtension = FileNameWithoutExtension + "(" + number + ")";
                    NewFilePath = Folder.TrimEnd('\\') + "\\" + NewFileNameWithoutExtension + Extension;
                }

                NewFileName = NewFileNameWithoutExtension + Extension;
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "GetNewFileName", e);
            }
            return NewFileName;
        }

        /// <summary>
        /// A path counts as long above 254 characters; null or empty counts as not long.
        /// </summary>
        internal static bool IsLongFilePath(string DestinationFilePath)
        {
            bool IsLong = false;
            try
            {
                if (!string.IsNullOrEmpty(DestinationFilePath) && DestinationFilePath.Length > 254)
                {
                    IsLong = true;
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "IsLongFilePath", e);
            }
            finally
            {
                DestinationFilePath = null;
            }
            return IsLong;
        }

        /// <summary>
        /// Removes N characters from the end of the name before its last dot and keeps the
        /// extension, for example "Report.pst" with 2 gives "Repo.pst". A name without a dot, or N
        /// larger than the base name, throws, is logged, and null is returned.
        /// </summary>
        private static string TrimNCharsInFileName(string FileName, int NumOfCharsToTrim)
        {
            string NewFileName = null;
            try
            {
                if (!String.IsNullOrEmpty(FileName))
                {

                    string Extension = FileName.Substring(FileName.LastIndexOf('.'));
                    string FileNameWithoutExtension = FileName.Substring(0, FileName.LastIndexOf('.'));
                    FileName = FileNameWithoutExtension.Substring(0, FileNameWithoutExtension.Length - NumOfCharsToTrim);
                    NewFileName = FileName + Extension;
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "TrimNCharsInFileName", e);
            }
            return NewFileName;
        }

        #region CONTROL SPECIFIC METHODS

        #region READER RELATED METHODS

        /// <summary>
        /// Registering Events 
        /// </summary>
        /// <param name="p_IReaderObj"></param>
        private void RegisterCntrlEvents(IReader2 p_IReaderObj)
        {
            // Attaches the folder handler and the mail, calendar, contact, journal and task
            // handlers to the given reader; a new reader is created for each file, so each reader
            // gets exactly one set.
            if (p_IReaderObj != null)
            {
                p_IReaderObj.eGetMail += new MailFound(p_IReaderObj_eGetMail);
                p_IReaderObj.eventCalendarFound += new CalendarFound(p_IReaderObj_eventCalendarFound);
                p_IReaderObj.eventContactFound += new ContactFound(p_IReaderObj_eventContactFound);
                p_IReaderObj.eventJournalFound += new JournalFound(p_IReaderObj_eventJournalFound);
                p_IReaderObj.eventTaskFound += new TaskFound(p_IReaderObj_eventTaskFound);
                p_IReaderObj.eGetFolder += new FolderFound(p_IReaderObj_eGetFolder);
            }
        }

        /// <summary>
        /// Static because it uses only static state. It records each folder in the pool and passes
        /// each one to the writer, duplicates included. With Reader UNKNOWN the path is reduced to
        /// its last segment, so "\Inbox\Work" becomes "\Work". A null writer throws, and the error
        /// is logged.
        /// </summary>
        private static void p_IReaderObj_eGetFolder(object p_obj)
        {
            String strFuncName = string.Empty;

            try
            {
                // Created lazily on the first folder and kept in the static field afterwards, so
                // later exports in the same process add to the same dictionary.
                if (m_poolFolders == null)
                {
                    m_poolFolders = new Dictionary<string, Folder>();
                }

                if (p_obj != null)
                {
                    Folder objFolder = (Folder)p_obj;

                    if (!String.IsNullOrEmpty(objFolder.m_folderPath))
                    {
                        if (Reader == Readers.UNKNOWN)
                        {
                            String strFoldername = Path.GetFileName(objFolder.m_folderPath);
                            if (!String.IsNullOrEmpty(strFoldername))
                            {
                                objFolder.m_folderPath = "\\" + strFoldername;
                            }
                        }
                        if (!String.IsNullOrEmpty(objFolder.m_folderPath) && !m_poolFolders.ContainsKey(objFolder.m_folderPath))
                        {
                            m_poolFolders.Add(objFolder.m_folderPath, objFolder);
                        }
                    }

                    m_IWriterObj.AddFolder(objFolder);
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetFolder", e);
            }
        }

        /// <summary>
        /// This is the Event Function, which is registered with the Event which is fired on
        /// finding the mail
        /// </summary>
        /// <param name="p_obj"></param>
        private void p_IReaderObj_eGetMail(object p_obj)
        {
            // The item is exported first and then the handler waits on the pause event, blocking
            // the thread that raised the event; a pause therefore takes effect after the current
            // item, and the scan resumes when the event is set.
            try
            {
                ExportItem(p_obj);

                pauseevent.WaitOne();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetFolder", e);
            }
        }

        private void p_IReaderObj_eventDistListFound(object p_obj)
        {
            try
            {
                ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventDistListFound", e);
            }
        }

        /// <summary>
        /// Same export-then-wait pattern as the mail handler, so pausing also halts the scan on
        /// journal items.
        /// </summary>
        private void p_IReaderObj_eventJournalFound(JournalItem p_obj)
        {
            try
            {
                ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventJournalFound", e);
            }
        }

        private void p_IReaderObj_eventNoteFound(NoteItem p_obj)
        {
            try
            {
                ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventNoteFound", e);
            }
        }

        /// <summary>
        /// Same export-then-wait pattern, so a paused export also halts on tasks.
        /// </summary>
        private void p_IReaderObj_eventTaskFound(TaskItem p_obj)
        {
            try
            {
                ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventTaskFound", e);
            }
        }

        /// <summary>
        /// Same export-then-wait pattern, so a paused export also halts on contacts.
        /// </summary>
        private void p_IReaderObj_eventContactFound(ContactItem p_obj)
        {
            try
            {
                ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventContactFound", e);
            }
        }


        /// <summary>
        /// Same export-then-wait pattern, so a paused export also halts on appointments.
        /// </summary>
        private void p_IReaderObj_eventCalendarFound(AppointmentItem p_obj)
        {
            try
            {
                ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventCalendarFound", e);
            }
        }

        /// <summary>
        /// This is the main function where one can handle different types of object's call.
        /// Following are the generic types ask the object is undependant on the format of mail.
        /// The generic type of an object is fetched by the following command
        ///  (GenericMessageItem)(p_obj)).m_objIPMClassType//
        /// The type value are
        ///  Appointment = 1,
        ///  Contact = 2,
        ///  Journal = 3,
        ///  Mail = 4,
        ///  Note = 5,
        ///  Task = 6,
        ///  DistList = 7,
        ///  Miscellaneous = 8,
        ///  RootFolder = 9,
        ///  None = 10
        /// </summary>
        /// <param name="p_ObjectItem"></param>
        /// <returns>Returns True in case mail whether header or item is found</returns>
        private bool ExportItem(object p_ObjectItem)
        {
            // Returns false only for null; any other input returns true even when the cast to
            // GenericMessageItem or the export throws, because those errors are only logged.
            if (p_ObjectItem != null)
            {
                try
                {
                    GenericMessageItem obj = (GenericMessageItem)p_ObjectItem;
                    IPMClassType objType = obj.m_objIPMClassType;

                    // The item's class type picks the export routine and the matching cast;
                    // miscellaneous, root-folder and none types are ignored.
                    switch (objType)
                    {
                        case IPMClassType.Appointment:
                            AppointmentItem objcalendar = (AppointmentItem)p_ObjectItem;
                            ExportCalender(objcalendar);
                            break;

                        case IPMClassType.Contact:
                            ContactItem objcontact = (ContactItem)p_ObjectItem;
                            ExportContact(objcontact);
                            break;

                        case IPMClassType.Mail:
                            Mail objmail = (Mail)obj;
                            ExportMail(objmail);
                            break;

                        case IPMClassType.Note:
                            NoteItem objnote = (NoteItem)obj;
                            ExportNote(objnote);
                            break;

                        case IPMClassType.Task:
                            TaskItem objtask = (TaskItem)obj;
                            ExportTask(objtask);
                            break;

                        case IPMClassType.Journal:
                            JournalItem objjournal = (JournalItem)obj;
                            ExportJournal(objjournal);
                            break;

                        case IPMClassType.DistList:
                            DistListItem objdistList = (DistListItem)obj;
                            ExportDistList(objdistList);
                            break;

                        case IPMClassType.Miscellaneous:
                            break;

                        case IPMClassType.RootFolder:
                            break;

                        case IPMClassType.None:
                            break;
                    }
                }
                catch (Exception e)
                {
                    m_LogObj.LogError(CLASS_NAME, "ExportItem", e);
                }

                return true;
            }

            return false;
        }

        #endregion
        #region WRITER RELATED METHODS


        /// <summary>
        /// Wraps the mail in writer parameters and, for PST, adds destination names, the target
        /// folder and an EML copy in the temp folder before handing it to the writer. The writer's
        /// result raises the success or fail count in the file's grid row.
        /// </summary>
        private void ExportMail(Mail mailObject)
        {
            CreateParams objWriterParams = null;
            Folder objFolder = null;
            try
            {
                objWriterParams = new CreateParams();
                objWriterParams.objGenericMsgItem = mailObject;
                if (Writer == Writers.PST)
                {
                    ///ASSIGNNING COMMON FIELDS////////////////////
                    objWriterParams.DestinationFileNameWithoutExtension = Path.GetFileNameWithoutExtension(DestinationFileName);   //File
                    objWriterParams.ShortFolderPath = DestinationFolderPath; //MERGEPST 
                    objWriterParams.TempStorageFolderPath = TempPath;

                    if (m_poolFolders != null)
                    {
                        if (!String.IsNullOrEmpty(mailObject.FolderPath))
                        {
                            // Looks the folder up by the path the reader gave the mail, matching
                            // the keys recorded by the folder handler.
                            m_poolFolders.TryGetValue(mailObject.FolderPath, out objFolder);
                        }

                        // For example folder "D:\Out", file "Inbox.mbox" and folder path "\Inbox"
                        // give "D:\Out\Inbox.mbox\Inbox".
                        objWriterParams.DestinationFolderPath = DestinationFolderPath.TrimEnd('\\') + "\\" + DestinationFileName + "\\" + objFolder.m_folderPath.TrimStart('\\');

                        MailManipulator objMM = new MailManipulator();
                        // Converts the mail to an EML file under the temp folder, then frees its
                        // attachment data after the conversion.
                        objMM.convertEmailItemToEml(ref mailObject, mailObject.m_strEMLFilePath, TempPath);
                        objMM.release_attachment_Data();
                    }
                }

                if (m_IWriterObj.AddItem(objFolder, objWriterParams))
                {
                    sm_counter++;
                    // The enum value doubles as the grid column index that receives the new count.
                    updateColumnStatus(sm_counter, m_UniqueId, CurrentFile, STATUS_UPDATE_COLUMN_NOS.SUCCESS);
                }
                else
                {
                    fm_counter++;
                    updateColumnStatus(fm_counter, m_UniqueId, CurrentFile, STATUS_UPDATE_COLUMN_NOS.FAILED);
                }

                int totalMailItems = sm_counter + fm_counter;

                // Demo limit: once 10 mail items of the current file have been handled, the reader
                // is stopped, the mail handler is detached so nothing more is written, and the
                // reference is dropped.
                if (Common.IsDemoVersion && totalMailItems >= 10)
                {
                    if (m_IReaderObj != null)
                    {
                        m_IReaderObj.StopProcess();
                        m_IReaderObj.eGetMail -= new MailFound(p_IReaderObj_eGetMail);
                    }
                    m_IReaderObj = null;
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportMail", e);
            }
        }


        private void ExportCalender(AppointmentItem calendarObject)
        {

        }

        private void ExportContact(ContactItem contactObject)
        {

        }

        private void ExportNote(NoteItem noteObject)
        {

        }

        private void ExportTask(TaskItem taskObject)
        {

        }

        private void ExportJournal(JournalItem journalObject)
        {

        }

        private void ExportDistList(DistListItem distlistObject)
        {

        }

        #endregion
        #region USER INTERFACE RELATED METHODS

        /// <summary>
        /// Column order is relied on elsewhere: index 0 is the hidden GUID and index 5 the status
        /// image used by Completion, Failed and the CSV report. It runs once from the constructor;
        /// a second run would add columns with duplicate names.
        /// </summary>
        private void AddColumnnDatatbl()
        {
            try
            {
                if (dtbl == null)
                {
                    dtbl = new System.Data.DataTable();
                }
                dtbl.Columns.Add("Guid", typeof(string));
                dtbl.Columns.Add("Name", typeof(string));//file name
                dtbl.Columns.Add("Success Count", typeof(System.Int32));
                dtbl.Columns.Add("Fail Count", typeof(System.Int32));
                dtbl.Columns.Add("Size (KB)", typeof(System.Double));
                dtbl.Columns.Add("Status", typeof(Bitmap));

                bsrc = new System.Windows.Forms.BindingSource();

                bsrc.DataSource = dtbl;
                Current_status_grid.DataSource = bsrc;
                Current_status_grid.Refresh();
                Current_status_grid.Update();
                Current_status_grid.ScrollBars = ScrollBars.Both;
                // Hides the GUID, which exists only to find each file's row.
                Current_status_grid.Columns[0].Visible = false;
                Current_status_grid.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                Current_status_grid.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                Current_status_grid.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                Current_status_grid.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                Current_status_grid.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "updateMailsStatus", ex);
            }
        }

        /// <summary>
        /// Writes the given count into the column named by p_Columnname for the row whose hidden
        /// GUID matches. Each row is checked in its own Invoke call, and nothing happens when
        /// called on the UI thread.
        /// </summary>
        private void updateColumnStatus(int counter, string p_guid, string p_filename, STATUS_UPDATE_COLUMN_NOS p_Columnname)
        {
            string filename = string.Empty;

            try
            {
                if (!String.IsNullOrEmpty(p_filename))
                    filename = p_filename.Substring(p_filename.LastIndexOf('\\') + 1);

                foreach (DataGridViewRow objGridViewRw in Current_status_grid.Rows)
                {
                    MethodInvoker method = null;
                    if (this.InvokeRequired)
                    {
                        method = delegate
                        {
                            if (objGridViewRw.Cells[0].Value != null && objGridViewRw.Cells[0].Value.ToString() == p_guid)
                            {
                                objGridViewRw.Cells[(int)p_Columnname].Value = counter;
                            }
                        };

                        this.Invoke(method);
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "updateMailsStatus", ex);
            }
        }

        /// <summary>
        /// Adds the file's row with zero counts, its size in KB and the in-progress image; it acts
        /// only when called off the UI thread. The name cell stays empty when the path contains no
        /// directory separator.
        /// </summary>
        private void AddRowStatus(string p_filename, String guid, int counter)
        {
            string filename = string.Empty;
            try
            {
                if (this.InvokeRequired)
                {
                    MethodInvoker method = delegate
                    {
                        // The grid is disabled while the row is added and re-enabled afterwards.
                        Current_status_grid.Enabled = false;

                        if (!String.IsNullOrEmpty(p_filename) && p_filename.Contains(Path.DirectorySeparatorChar.ToString()))
                            filename = p_filename.Substring(p_filename.LastIndexOf(Path.DirectorySeparatorChar) + 1);

                        FileInfo objFileInfo = new FileInfo(p_filename);
                        double dblSize = CalculateSize(objFileInfo);

                        dtbl.Rows.Add(new object[] { guid, filename, 0, 0, dblSize, Resources.Processing_bar });
                        // Marks the new row unchanged in the table.
                        dtbl.AcceptChanges();

                        Current_status_grid.Enabled = true;
                        Current_status_grid.Refresh();
                        Current_status_grid.Update();
                    };

                    this.Invoke(method);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError("", "", "FILE NOT ADDED TO GRID => " + p_filename);
                m_LogObj.LogError("", "", "COUNTER IS  => " + counter.ToString());
                m_LogObj.LogError("", "", "GUID  IS  => " + guid);
                m_LogObj.LogError(CLASS_NAME, "AddRowStatus", ex);
            }
        }

        private void EnableOrDisableGridView(bool p_Status)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    MethodInvoker method = delegate
                    {
                        Current_status_grid.Enabled = p_Status;
                        Current_status_grid.Refresh();
                    };

                    this.Invoke(method);
                }
                else
                {
                    Current_status_grid.Enabled = p_Status;
                    Current_status_grid.Refresh();
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "EnableOrDisableGridView", ex);
            }

        }

        /// <summary>
        /// Swaps the matching row's status image to the completed one; Application.DoEvents lets
        /// the grid repaint at once. Only acts when called off the UI thread.
        /// </summary>
        private void Completion(string p_file_name, string guid)
        {
            string filename = string.Empty;
            try
            {
                if (this.InvokeRequired)
                {
                    MethodInvoker method = delegate
                    {
                        if (!String.IsNullOrEmpty(p_file_name) && p_file_name.Contains("\\"))
                            filename = p_file_name.Substring(p_file_name.LastIndexOf('\\') + 1);

                        foreach (DataGridViewRow objGridViewRw in Current_status_grid.Rows)
                        {
                            if (objGridViewRw.Cells[0].Value.ToString() == guid)
                            {
                                objGridViewRw.Cells[5].Value = Resources.Complete;
                            }
                        }
                        Application.DoEvents();
                    };

                    this.Invoke(method);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Completion", ex);
            }
        }

        /// <summary>
        /// Zeroes both counts of the matching row and shows the failed image, so a failed file
        /// reports no partial counts. Only acts when called off the UI thread.
        /// </summary>
        private void Failed(string p_file_name, string guid)
        {
            string filename = string.Empty;
            try
            {
                if (this.InvokeRequired)
                {
                    MethodInvoker method = delegate
                    {
                        if (!String.IsNullOrEmpty(p_file_name) && p_file_name.Contains("\\"))
                            filename = p_file_name.Substring(p_file_name.LastIndexOf('\\') + 1);

                        foreach (DataGridViewRow objGridViewRw in Current_status_grid.Rows)
                        {
                            if (objGridViewRw.Cells[0].Value.ToString() == guid)
                            {
                                objGridViewRw.Cells[(int)STATUS_UPDATE_COLUMN_NOS.SUCCESS].Value = 0;
                                objGridViewRw.Cells[(int)STATUS_UPDATE_COLUMN_NOS.FAILED].Value = 0;
                                objGridViewRw.Cells[5].Value = Resources.failed;
                            }
                        }
                        Application.DoEvents();
                    };

                    this.Invoke(method);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Failed", ex);
            }
        }

        /// <summary>
        /// Moves the bar only forward. A value between 0 and 100 is shown only if it exceeds the
        /// current value, for example 33 followed by 10 stays at 33; 100 or more shows 99, and 0 or
        /// negative values such as -1 are ignored.
        /// </summary>
        private void updateProgressbar(float percentage)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    MethodInvoker method = delegate
                    {
                        if (percentage <= 100 && percentage != 0)
                        {
                            if (this.prgBarFinalStatus.Value < percentage)
                            {
                                this.prgBarFinalStatus.Value = (int)percentage;
                                this.percentage_progress.Text = percentage.ToString() + " %";
                            }
                        }
                        else if (percentage >= 100)
                        {
                            this.prgBarFinalStatus.Value = 99;
                            this.percentage_progress.Text = "99" + " %";
                        }
                    };

                    this.Invoke(method);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "updateProgressbar", ex);
            }
        }

        #endregion

        #region BUTTON'S CLICK EVENTS
        /// <summary>
        /// Resetting the event makes the next item handler block after its item until Resume sets
        /// the event again.
        /// </summary>
        private void pausebtn_Click(object sender, EventArgs e)
        {
            PAUSED = true;
            this.Status_Label.Text = "Exporting Paused...";
            pausebtn.Visible = false;
            resumebtn.Visible = true;
            pauseevent.Reset();
        }

        /// <summary>
        /// The export is held while the confirmation is open. Declining resumes it only if it was
        /// running before; confirming marks it paused so later prompts do not restart it, switches
        /// the buttons, stops the reader and deletes the current temp folder.
        /// </summary>
        private void stopbtn_Click_1(object sender, EventArgs e)
        {
            try
            {
                STOPED_BUTTON_CLICKED = true;
                if (PAUSED == false)
                {
                    pauseevent.Reset();
                }
                Confirm_prompt objConfirm = new Confirm_prompt();
                objConfirm.ShowPrompt("Are you sure you want to stop the export process ?", null);

                if (objConfirm.DialogResult == DialogResult.No || objConfirm.DialogResult == DialogResult.Cancel)
                {
                    if (PAUSED == false)
                    {
                        pauseevent.Set();
                    }
                    STOPED_BUTTON_CLICKED = false;
                    return;
                }
                else if (objConfirm.DialogResult == DialogResult.Yes)
                {
                    PAUSED = true;
                    okbtn.Visible = true;
                    savereportbtn.Visible = true;
                    resumebtn.Visible = false;
                    pausebtn.Visible = false;
                    this.Status_Label.Text = "Exporting Stopped...";
                    // StopExport also sets the pause event, so a handler blocked on it can return
                    // and the scan can end.
                    StopExport();

                    ClearTempFiles(TempPath);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "stopbtn_Click_1", ex);
            }
        }

        /// <summary>
        /// this functions ask for file name and create a csv containing the report of exports outcome
        /// of each source file along with export status.
        /// </summary>
        private void savereportbtn_Click(object sender, EventArgs e)
        {
            // Writes one CSV line per grid row, holding the visible columns plus a trailing comma,
            // after a header line. The status image is turned back into text by pixel comparison
            // with the three status images. An empty grid or a cancelled dialog writes nothing.
            FileStream objFS = null;
            StreamWriter objSW = null;
            StringBuilder objStrBldr = new StringBuilder();
            try
            {
                if (Current_status_grid != null && Current_status_grid.RowCount != 0)
                {

                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.Filter = "CSV files (*.csv)|*.csv";
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {

                        string dest_filename = sfd.FileName;
                        string extension = string.Empty;
                        string file_name = string.Empty;
                        string directory = string.Empty;

                        ValidateCSVFileName(dest_filename, out extension, out file_name, out directory);

                        // For example "C:\r\report" gives extension ".csv", name "report" and
                        // folder "C:\r", so the report goes to "C:\r\report.csv".
                        if (!string.IsNullOrEmpty(extension) && !string.IsNullOrEmpty(file_name) && !string.IsNullOrEmpty(directory))
                        {
                            dest_filename = directory.Trim('\\') + "\\" + file_name + extension;
                        }

                        // An existing report is never appended to; a numbered name such as
                        // "report(1).csv" is chosen instead.
                        if (File.Exists(dest_filename))
                        {
                            dest_filename = GetNewFilePathIfFileAlreadyExists(dest_filename);
                        }

                        objFS = new FileStream(dest_filename, FileMode.Append, FileAccess.Write);
                        objSW = new StreamWriter(objFS);


                        #region "ADDING COLUMS TO CSV"

                        string COLUMNS_TO_WRITE = "Source File Name, Success Count, Fail Count, Size (KB), Status";
                        objSW.WriteLine(COLUMNS_TO_WRITE);

                        #endregion

                        #region "READING UI_GRID ROWS AND WRITING THEM TO CSV FILE"
                        foreach (DataGridViewRow objGridViewRw in Current_status_grid.Rows)
                        {
                            String text = string.Empty;
                            if (objStrBldr == null)
                            {
                                objStrBldr = new StringBuilder();
                            }

                            // Column 0 is skipped so the hidden GUID is not exported.
                            for (int i = 0; i <= 5; ++i)
                            {
                                text = "";
                                if (i != 0)
                                {
                                    if (objGridViewRw != null && !String.IsNullOrEmpty(objGridViewRw.Cells[i].Value.ToString()))
                                    {
                                        if (i == 5)
                                        {
                                            // The status cell holds an image, so its text has to
                                            // be recovered by comparing pixels with the failed,
                                            // in-progress and completed resources in that order.
                                            if (CompareImages((Bitmap)objGridViewRw.Cells[i].Value, Resources.failed))
                                            {
                                                text = validate("Failed");
                                            }
                                            else if (CompareImages((Bitmap)objGridViewRw.Cells[i].Value, Resources.Processing_bar))
                                            {
                                                text = validate("InProgress/NotCompleted");
                                            }
                                            else if (CompareImages((Bitmap)objGridViewRw.Cells[i].Value, Resources.Complete))
                                            {
                                                text = validate("Completed");
                                            }
                                        }
                                        else
                                        {
                                            text = objGridViewRw.Cells[i].Value.ToString();
                                            text = validate(text);
                                        }
                                    }
                                    objStrBldr.Append(text + ",");
                                }
                            }
                            objSW.WriteLine(objStrBldr);
                            // Dropping the builder makes the next row start a fresh one, so each
                            // line holds only its own row.
                            objStrBldr = null;
                        }
                        #endregion

                        #region "RESOURCE RELEASE FOR CSV WRITING"

                        // Disposing the writer flushes the buffered lines before the stream is
                        // closed.
                        if (objSW != null)
                        {
                            objSW.Dispose();
                            objSW = null;
                        }
                        if (objFS != null)
                        {
                            objFS.Dispose();
                            objFS = null;
                        }

                        #endregion

                        if (message == null)
                        {
                            message = new Prompt_Messages(null);
                        }

                        message.ShowPrompt("Report Saved Successfully.", this);
                        message = null;
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "savereportbtn_Click", ex);
            }
            finally
            {
                if (objSW != null)
                {
                    objSW.Dispose();
                }
                if (objFS != null)
                {
                    objFS.Dispose();
                }
            }
        }

        /// <summary>
        /// Shows the demo notice on the UI thread, marshalling through Invoke when called from
        /// another thread.
        /// </summary>
        private void GiveDemoLimitationCountInfo()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    MethodInvoker method = delegate
                    {
                        if (message == null)
                        {
                            message = new Prompt_Messages(null);
                        }
                        message.StartPosition = FormStartPosition.CenterScreen;
                        message.BringToFront();
                        message.ShowPrompt("Demo version will Export 10 items per folder.", this);
                        message = null;
                    };

                    this.Invoke(method);
                }
                else
                {
                    if (message == null)
                    {
                        message = new Prompt_Messages(null);
                    }
                    message.StartPosition = FormStartPosition.CenterScreen;
                    message.BringToFront();
                    message.ShowPrompt("Demo version will Export 10 items per folder.", this);
                    message = null;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "GiveDemoLimitationCountInfo", ex);
            }
        }

        /// <summary>
        /// Splits the chosen path into folder, bare name and ".csv" extension. The check for ".csv"
        /// is case-sensitive, so "data.CSV" is given the extension ".csv", and any further trailing
        /// suffix on the name is stripped by extensionRemover. Errors are logged and leave the
        /// outputs empty.
        /// </summary>
        private void ValidateCSVFileName(string dest_filename, out string extension, out string file_name, out string directory)
        {
            extension = string.Empty;
            file_name = string.Empty;
            directory = string.Empty;

            try
            {
                if (dest_filename.Contains(".csv"))
                {
                    extension = dest_filename.Substring(dest_filename.LastIndexOf(".csv", StringComparison.OrdinalIgnoreCase));
                }
                if (string.IsNullOrEmpty(extension))
                {
                    extension = ".csv";
                }

                file_name = Path.GetFileNameWithoutExtension(dest_filename);

                directory = Path.GetDirectoryName(dest_filename);

                file_name = extensionRemover(file_name, extension);
            }
            catch (Exception e)
            {
                m_LogObj.LogError(CLASS_NAME, "ValidateFileName", e);
            }
        }

        /// <summary>
        /// Strips the last dot-suffix and recurses while what remains still contains the extension,
        /// for example "a.csv" gives "a".
        /// </summary>
        private string extensionRemover(string file_name, string extension)
        {
            string new_filename = string.Empty;
            string old_filename = Path.GetFileNameWithoutExtension(file_name);

            if (old_filename.Contains(extension))
            {
                new_filename = extensionRemover(Path.GetFileNameWithoutExtension(file_name), extension);
            }
            else
            {
                new_filename = old_filename;
            }

            return new_filename;
        }

        /// <summary>
        /// Prepares one CSV field: runs of whitespace collapse to one space, double quotes are
        /// doubled and the field quoted, a comma alone also forces quoting, and then %2F, %25 and
        /// %5C become "/", "%" and "\". For example: a "b" becomes "a ""b""".
        /// </summary>
        private string validate(string p_temp)
        {

            string text = p_temp;
            text = Regex.Replace(text, @"\s+", " ");
            text = Regex.Replace(text, @"\n+", " ");

            if (text.Contains("\""))
            {
                text = text.Replace("\"", "\"\"");
                text = "\"" + text + "\"";
            }
            else if (text.Contains(","))
            {
                text = "\"" + text + "\"";
            }

            text = text.Replace("%2F", "/");
            text = text.Replace("%25", "%");
            text = text.Replace("%5C", "\\");
            return text;
        }

        /// <summary>
        /// Images match only when they have the same size and every pixel is equal; this is how the
        /// report tells the status images apart.
        /// </summary>
        private static bool CompareImages(Bitmap image1, Bitmap image2)
        {
            if (image1.Width == image2.Width && image1.Height == image2.Height)
            {
                for (int width = 0; width < image1.Width; width++)
                    for (int height = 0; height < image1.Height; height++)
                        if (image1.GetPixel(width, height) != image2.GetPixel(width, height))
                            return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tests write access by creating and deleting "test.txt" in the folder; true means the
        /// file could be created. Any exception, and an empty path, give false.
        /// </summary>
        public bool FileCreateCheckPermission(string p_destination_path)
        {
            bool retValue = false;
            try
            {
                if (!String.IsNullOrEmpty(p_destination_path))
                {
                    String filepath = p_destination_path.TrimEnd('\\') + "\\test.txt";
                    System.IO.FileStream fileStream = System.IO.File.Create(filepath);

                    if (fileStream != null)
                    {
                        fileStream.Dispose();
                        fileStream = null;
                    }

                    if (System.IO.File.Exists(filepath))
                    {
                        retValue = true;
                        System.IO.File.Delete(filepath);
                    }
                    else
                    {
                        retValue = false;
                    }
                }
            }
            catch (Exception)
            {
                retValue = false;
            }
            return retValue;
        }

        /// <summary>
        /// Setting the event releases the handler waiting after its item, so the scan continues
        /// from there.
        /// </summary>
        private void resumebtn_Click(object sender, EventArgs e)
        {
            try
            {
                PAUSED = false;
                this.Status_Label.Text = "Exporting InProgress...";
                resumebtn.Visible = false;
                pausebtn.Visible = true;
                pauseevent.Set();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "resumebtn_Click", ex);
            }
        }

        /// <summary>
        /// The pause handler added in the constructor is removed first; Close then runs the closing
        /// confirmation.
        /// </summary>
        private void okbtn_Click(object sender, EventArgs e)
        {
            this.pausebtn.Click -= new EventHandler(this.pausebtn_Click);
            this.message = null;
            this.Close();
        }
        #endregion

        #region FORM SPECIFIC EVENTS
        /// <summary>
        /// Stopping here releases an export thread that may be blocked on the pause event, so it
        /// can leave and release the reader and writer; the current temp folder is then deleted.
        /// </summary>
        private void ExportProgress_FormClosed(object sender, FormClosedEventArgs e)
        {
            StopExport();

            ClearTempFiles(TempPath);
        }


        /// <summary>
        /// The export is held while the close confirmation is open; declining cancels the close and
        /// resumes the export only if it was running before, and accepting lets the close go on to
        /// FormClosed.
        /// </summary>
        private void ExportProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (PAUSED == false)
                {
                    pauseevent.Reset();
                }
                Confirm_prompt objConfirm = new Confirm_prompt();
                objConfirm.ShowPrompt("Do you want to close Export Window ?", null);

                if (objConfirm.DialogResult == DialogResult.No || objConfirm.DialogResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    if (PAUSED == false)
                    {
                        pauseevent.Set();
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportProgress_FormClosing", ex);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Raised by the writer when the drive fills up. The export is held at the next item
        /// handler unless a stop is in progress or it is already paused. Yes resumes it if it was
        /// running; No or Cancel stops it like the Stop button, unless a stop is already under way.
        /// </summary>
        private void m_IWriterObj_OnExportDriveFull()
        {
            try
            {
                if (!(STOPED_BUTTON_CLICKED == true) && PAUSED == false)
                {
                    pauseevent.Reset();
                }

                if (message == null)
                {
                    message = new Prompt_Messages(null);
                }

                if (this.InvokeRequired)
                {
                    MethodInvoker method = delegate
                    {
                        Confirm_prompt objConfirm = new Confirm_prompt();
                        objConfirm.StartPosition = FormStartPosition.CenterScreen;
                        objConfirm.BringToFront();
                        objConfirm.ShowPrompt("Please free up drive space and click YES to continue or NO to cancel export process.", this);

                        if (objConfirm.DialogResult == DialogResult.No || objConfirm.DialogResult == DialogResult.Cancel)
                        {
                            if ((STOPED_BUTTON_CLICKED == false))
                            {
                                {
                                    PAUSED = true;
                                    okbtn.Visible = true;
                                    savereportbtn.Visible = true;
                                    resumebtn.Visible = false;
                                    pausebtn.Visible = false;
                                    this.Status_Label.Text = "Exporting Stopped...";

                                    StopExport();

                                    ClearTempFiles(TempPath);
                                }
                            }

                            return;
                        }
                        else if (objConfirm.DialogResult == DialogResult.Yes)
                        {
                            if (PAUSED == false)
                            {
                                pauseevent.Set();
                            }                          
                        }
                    };

                    this.Invoke(method);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "m_IWriterObj_OnExportDriveFull", ex);
            }
        }

        /// <summary>
        /// Releases the designer components and then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Resume and OK share one button position, and Save Report and Stop share
        /// another, so only the visibility settings decide which button of each pair is shown; the
        /// Pause click is wired in the constructor, not here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportProgress));
            this.Status_Label = new System.Windows.Forms.Label();
            this.prgBarFinalStatus = new System.Windows.Forms.ProgressBar();
            this.Buttons_Panel = new System.Windows.Forms.Panel();
            this.resumebtn = new System.Windows.Forms.Button();
            this.savereportbtn = new System.Windows.Forms.Button();
            this.okbtn = new System.Windows.Forms.Button();
            this.stopbtn = new System.Windows.Forms.Button();
            this.pausebtn = new System.Windows.Forms.Button();
            this.Current_status_grid = new System.Windows.Forms.DataGridView();
            this.lblTotalProgress = new System.Windows.Forms.Label();
            this.lblCurrectStatus = new System.Windows.Forms.Label();
            this.percentage_progress = new System.Windows.Forms.Label();
            this.Buttons_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Current_status_grid)).BeginInit();
            this.SuspendLayout();
            // 
            // Status_Label
            // 
            this.Status_Label.AutoSize = true;
            this.Status_Label.BackColor = System.Drawing.Color.Transparent;
            this.Status_Label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Status_Label.Location = new System.Drawing.Point(1, 429);
            this.Status_Label.Name = "Status_Label";
            this.Status_Label.Size = new System.Drawing.Size(158, 13);
            this.Status_Label.TabIndex = 24;
            this.Status_Label.Text = "Exporting InProgress...";
            // 
            // prgBarFinalStatus
            // 
            this.prgBarFinalStatus.Location = new System.Drawing.Point(98, 364);
            this.prgBarFinalStatus.Margin = new System.Windows.Forms.Padding(0);
            this.prgBarFinalStatus.Name = "prgBarFinalStatus";
            this.prgBarFinalStatus.Size = new System.Drawing.Size(699, 16);
            this.prgBarFinalStatus.TabIndex = 22;
            // 
            // Buttons_Panel
            // 
            this.Buttons_Panel.BackgroundImage = global::RalteVik.Properties.Resources.back3;
            this.Buttons_Panel.Controls.Add(this.resumebtn);
            this.Buttons_Panel.Controls.Add(this.savereportbtn);
            this.Buttons_Panel.Controls.Add(this.okbtn);
            this.Buttons_Panel.Controls.Add(this.stopbtn);
            this.Buttons_Panel.Controls.Add(this.pausebtn);
            this.Buttons_Panel.Location = new System.Drawing.Point(4, 387);
            this.Buttons_Panel.Name = "Buttons_Panel";
            this.Buttons_Panel.Size = new System.Drawing.Size(852, 36);
            this.Buttons_Panel.TabIndex = 21;
            // 
            // resumebtn
            // 
            this.resumebtn.BackColor = System.Drawing.Color.White;
            this.resumebtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.resumebtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resumebtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.resumebtn.Location = new System.Drawing.Point(285, 3);
            this.resumebtn.Name = "resumebtn";
            this.resumebtn.Size = new System.Drawing.Size(115, 29);
            this.resumebtn.TabIndex = 8;
            this.resumebtn.Text = "Resume";
            this.resumebtn.UseVisualStyleBackColor = false;
            this.resumebtn.Click += new System.EventHandler(this.resumebtn_Click);
            // 
            // savereportbtn
            // 
            this.savereportbtn.BackColor = System.Drawing.Color.White;
            this.savereportbtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.savereportbtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.savereportbtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.savereportbtn.Location = new System.Drawing.Point(406, 3);
            this.savereportbtn.Name = "savereportbtn";
            this.savereportbtn.Size = new System.Drawing.Size(115, 29);
            this.savereportbtn.TabIndex = 10;
            this.savereportbtn.Text = "Save Report";
            this.savereportbtn.UseVisualStyleBackColor = false;
            this.savereportbtn.Click += new System.EventHandler(this.savereportbtn_Click);
            // 
            // okbtn
            // 
            this.okbtn.BackColor = System.Drawing.Color.White;
            this.okbtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.okbtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.okbtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.okbtn.Location = new System.Drawing.Point(285, 3);
            this.okbtn.Name = "okbtn";
            this.okbtn.Size = new System.Drawing.Size(115, 29);
            this.okbtn.TabIndex = 11;
            this.okbtn.Text = "OK";
            this.okbtn.UseVisualStyleBackColor = false;
            this.okbtn.Click += new System.EventHandler(this.okbtn_Click);
            // 
            // stopbtn
            // 
            this.stopbtn.BackColor = System.Drawing.Color.White;
            this.stopbtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.stopbtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stopbtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.stopbtn.Location = new System.Drawing.Point(406, 4);
            this.stopbtn.Name = "stopbtn";
            this.stopbtn.Size = new System.Drawing.Size(115, 29);
            this.stopbtn.TabIndex = 9;
            this.stopbtn.Text = "Stop";
            this.stopbtn.UseVisualStyleBackColor = false;
            this.stopbtn.Click += new System.EventHandler(this.stopbtn_Click_1);
            // 
            // pausebtn
            // 
            this.pausebtn.BackColor = System.Drawing.Color.White;
            this.pausebtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pausebtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pausebtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.pausebtn.Location = new System.Drawing.Point(285, 4);
            this.pausebtn.Name = "pausebtn";
            this.pausebtn.Size = new System.Drawing.Size(115, 29);
            this.pausebtn.TabIndex = 6;
            this.pausebtn.Text = "Pause";
            this.pausebtn.UseVisualStyleBackColor = false;
            // 
            // Current_status_grid
            // 
            this.Current_status_grid.AllowUserToAddRows = false;
            this.Current_status_grid.AllowUserToDeleteRows = false;
            this.Current_status_grid.AllowUserToResizeRows = false;
            this.Current_status_grid.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Current_status_grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Current_status_grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Current_status_grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.Current_status_grid.Location = new System.Drawing.Point(4, 26);
            this.Current_status_grid.Margin = new System.Windows.Forms.Padding(0);
            this.Current_status_grid.MultiSelect = false;
            this.Current_status_grid.Name = "Current_status_grid";
            this.Current_status_grid.ReadOnly = true;
            this.Current_status_grid.RowHeadersVisible = false;
            this.Current_status_grid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Current_status_grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Current_status_grid.Size = new System.Drawing.Size(852, 331);
            this.Current_status_grid.TabIndex = 20;
            // 
            // lblTotalProgress
            // 
            this.lblTotalProgress.AutoSize = true;
            this.lblTotalProgress.BackColor = System.Drawing.Color.Transparent;
            this.lblTotalProgress.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalProgress.Location = new System.Drawing.Point(3, 365);
            this.lblTotalProgress.Name = "lblTotalProgress";
            this.lblTotalProgress.Size = new System.Drawing.Size(73, 13);
            this.lblTotalProgress.TabIndex = 23;
            this.lblTotalProgress.Text = "Progress :";
            // 
            // lblCurrectStatus
            // 
            this.lblCurrectStatus.AutoSize = true;
            this.lblCurrectStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrectStatus.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrectStatus.Location = new System.Drawing.Point(3, 4);
            this.lblCurrectStatus.Name = "lblCurrectStatus";
            this.lblCurrectStatus.Size = new System.Drawing.Size(101, 13);
            this.lblCurrectStatus.TabIndex = 17;
            this.lblCurrectStatus.Text = "Current Status";
            // 
            // percentage_progress
            // 
            this.percentage_progress.AutoSize = true;
            this.percentage_progress.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.percentage_progress.Location = new System.Drawing.Point(807, 365);
            this.percentage_progress.Name = "percentage_progress";
            this.percentage_progress.Size = new System.Drawing.Size(29, 13);
            this.percentage_progress.TabIndex = 25;
            this.percentage_progress.Text = "0%";
            // 
            // ExportProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(860, 447);
            this.Controls.Add(this.percentage_progress);
            this.Controls.Add(this.Status_Label);
            this.Controls.Add(this.prgBarFinalStatus);
            this.Controls.Add(this.Buttons_Panel);
            this.Controls.Add(this.Current_status_grid);
            this.Controls.Add(this.lblTotalProgress);
            this.Controls.Add(this.lblCurrectStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export Progress";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportProgress_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExportProgress_FormClosed);
            this.Buttons_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Current_status_grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
