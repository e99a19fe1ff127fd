/*
 * Drives ExportProgress largely by reflection: Ui.Call invokes private methods by name, and the
 * private statics m_IReaderObj and m_IWriterObj are set and read directly. The tests build
 * MailAnalyser themselves with the key and hook it to the window's own handlers. Scans run on a
 * worker thread while the test thread waits. The writer in use writes text, so counting its "Item
 * in " lines shows how many mails reached it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using RalteVik;
using RalteVik.FormComponent;
using RalteVik.Models;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MboxEngine;
using TORTEZA.Writer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The export window's jobs, through ExportProgress as Main_UI makes it.
    /// </summary>
    public class ExportTests
    {
        /// <summary>
        /// New source and destination folders for each test, since xUnit makes a new instance per
        /// test.
        /// </summary>
        private readonly string m_strFolder = TestData.NewFolder();
        private readonly string m_strDestination = TestData.NewFolder();
        /// <summary>
        /// Loads the program's own images, so Status can compare them with grid cells.
        /// </summary>
        private static readonly ResourceManager Resources = new ResourceManager("RalteVik.Properties.Resources", typeof(Main_UI).Assembly);

        private ExportProgress NewExport(List<string> p_objFiles, string p_strDestination, bool p_bMerge)
        {
            ExportProgress objExport = new ExportProgress(p_objFiles, Product_Export_Modes.MBOXTOPST, new Logger.ExceptionLogger(), new object[] { Readers.MBOX, Writers.PST }, p_strDestination, p_bMerge);
            // Show and DoEvents let the form's load handling run before the test uses it.
            objExport.Show();
            Application.DoEvents();
            return objExport;
        }

        /// <summary>
        /// Runs the action on a worker, as the program's background worker does, while this thread pumps.
        /// </summary>
        private static Thread OnWorker(Action p_objAction)
        {
            Thread objThread = new Thread(() => p_objAction());
            objThread.IsBackground = true;
            objThread.Start();
            return objThread;
        }

        private static void MakeWriter(ExportProgress p_objExport, string p_strFileName)
        {
            // CreateWriterParameters also picks the output file name, as the numbered-file test
            // shows.
            object objParams = Ui.Call(p_objExport, "CreateWriterParameters", Writers.PST, p_strFileName);
            // The PSTWriter class is loaded by name and put where the window's export code writes
            // through it.
            SetStatic("m_IWriterObj", new TORTEZA.WriterManager.WriterManager().GetWriter("Stubs.dll", "TORTEZA.PSTWriter.PSTWriter", new[] { objParams }));
        }

        private static void SetStatic(string p_strField, object p_objValue)
        {
            // These fields are static, so a writer or reader left set would carry into the next
            // test.
            typeof(ExportProgress).GetField(p_strField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, p_objValue);
        }

        /// <summary>
        /// Behind the key: the test makes the reader itself, and runs it through the window's own event handlers.
        /// </summary>
        private static void ScanBehindTheKey(ExportProgress p_objExport, string p_strFile)
        {
            string strTemp = TestData.NewFolder();
            // TempPath is set to a new folder, which the reader also gets as its destination.
            typeof(ExportProgress).GetField("TempPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(p_objExport, strTemp);
            MailAnalyser objReader = new MailAnalyser(p_strFile, strTemp, MailAnalyserTests.Key);
            SetStatic("m_IReaderObj", objReader);
            // The window's handlers are hooked to the reader's events, so the grid, counters and
            // writer respond as in an export.
            Ui.Call(p_objExport, "RegisterCntrlEvents", objReader);
            // Scans on the calling thread, which is the worker in these tests.
            objReader.Scan(new ScanParams(ScanType.Normal, 1, Mode.Normal, new CheckItemType { bChkAll = true }, new GetParams { AttachFilter = new AttachFilterOptions() }));
        }

        /// <summary>
        /// A paused export of three mails behind the key, held after its first item. Its thread releases the writer
        /// at its end, as StartExporting does.
        /// </summary>
        private Thread PausedAfterTheFirstItem(out ExportProgress p_objExport)
        {
            string strMbox = TestData.WriteMbox(m_strFolder, "inbox.mbox", 3);
            ExportProgress objExport = NewExport(new List<string> { strMbox }, m_strDestination, false);
            MakeWriter(objExport, "inbox.mbox");
            // Pause is pressed before the worker starts, so the export holds at the next item.
            objExport.pausebtn.PerformClick();
            Thread objWorker = OnWorker(() => { ScanBehindTheKey(objExport, strMbox); Release(); });
            // Waits until the window's item counter reaches 1.
            Assert.True(Ui.Until(() => Ui.Get<int>(objExport, "sm_counter") == 1));
            p_objExport = objExport;
            return objWorker;
        }

        private static object Static(string p_strField)
        {
            return typeof(ExportProgress).GetField(p_strField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        }

        private static void Release()
        {
            IWriter objWriter = (IWriter)Static("m_IWriterObj");
            if (objWriter != null)
            {
                objWriter.Release();
                SetStatic("m_IWriterObj", null);
            }
        }

        private static int Items(string p_strPst)
        {
            // Every item the writer adds starts a line with "Item in ", so matching at line starts
            // counts the items.
            return Regex.Matches(File.ReadAllText(p_strPst), "^Item in ", RegexOptions.Multiline).Count;
        }

        private static void CloseWithoutAsking(ExportProgress p_objExport)
        {
            // The close question is answered Yes in advance, so Close goes through.
            Ui.Answer<Confirm_prompt>("btnYes");
            p_objExport.Close();
        }

        private static string Status(DataGridViewRow p_objRow)
        {
            // Column 5 holds the status image; images are told apart by size and top-left pixel
            // only, and null means none matched.
            foreach (string strName in new[] { "failed", "Complete", "Processing_bar" })
            {
                Bitmap objImage = (Bitmap)Resources.GetObject(strName);
                Bitmap objCell = (Bitmap)p_objRow.Cells[5].Value;
                if (objCell.Size == objImage.Size && objCell.GetPixel(0, 0) == objImage.GetPixel(0, 0))
                {
                    return strName;
                }
            }
            return null;
        }

        [Fact]
        public void ConvertRunsTheExportWindowAndEachRefusedFileEndsFailed()
        {
            Main_UI objMainUI = Ui.Start();
            try
            {
                string strFirst = TestData.WriteMbox(m_strFolder, "a.mbox", 2);
                string strSecond = TestData.WriteMbox(m_strFolder, "b.mbox", 2);
                Ui.CloseFileList();
                // Both files are dropped onto the main control, as a user drags them.
                Ui.Drop(objMainUI, new Point(400, 300), strFirst, strSecond);

                DestinationForm objDestination = null;
                // The handlers are set before Convert is clicked because every dialog opens during
                // that click.
                Ui.When<DestinationForm>(f =>
                {
                    objDestination = f;
                    Ui.Find<TextBox>(f, "txtPath").Text = m_strDestination;
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                    return true;
                });
                List<string> objMessages = new List<string>();
                Ui.When<Prompt_Messages>(f =>
                {
                    objMessages.Add(Ui.Find<Label>(f, "lblMessage").Text);
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                    return objMessages.Count == 2;
                });
                List<string> objRows = new List<string>();
                Ui.When<ExportProgress>(f =>
                {
                    // The grid is read only after both messages, when the run is over.
                    if (objMessages.Count < 2)
                    {
                        return false;
                    }
                    objRows.AddRange(f.Current_status_grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + ":" + r.Cells[2].Value + ":" + Status(r)));
                    CloseWithoutAsking(f);
                    return true;
                });

                Ui.Click(Ui.Find<PictureBox>(objMainUI, "Convert_Box"));

                // Both files fail and no PST is written, yet the final message still reads
                // completed.
                Assert.Equal(new[] { "Demo version will Export 10 items per folder.", "Exporting Completed Successfully." }, objMessages);
                Assert.Equal(new[] { "a.mbox:0:failed", "b.mbox:0:failed" }, objRows);
                Assert.Empty(Directory.GetFiles(m_strDestination));
                Assert.Equal("", Ui.Find<Label>(objMainUI, "count_status_label").Text);
                // The destination dialog is disposed by the time Convert returns.
                Assert.True(objDestination.IsDisposed);
            }
            finally
            {
                Ui.Stop(objMainUI);
            }
        }

        [Fact]
        public void BehindTheKeyTheWriterGetsTheFolderAndTheDemoLimitOfMails()
        {
            // Twelve mails: two more than the demo limit of ten per folder.
            string strMbox = TestData.WriteMbox(m_strFolder, "inbox.mbox", 12);
            ExportProgress objExport = NewExport(new List<string> { strMbox }, m_strDestination, false);
            MakeWriter(objExport, "inbox.mbox");

            Thread objWorker = OnWorker(() => { ScanBehindTheKey(objExport, strMbox); Release(); });
            Assert.True(Ui.Until(() => !objWorker.IsAlive));

            // The output name appends .pst to the full source name, .mbox included.
            string strPst = Path.Combine(m_strDestination, "inbox.mbox.pst");
            Assert.StartsWith("Folder: inbox.mbox", File.ReadAllText(strPst));
            // Only messages 1 to 10 are written.
            Assert.Equal(10, Items(strPst));
            Assert.Contains("Subject: Message 10", File.ReadAllText(strPst));
            Assert.DoesNotContain("Subject: Message 11", File.ReadAllText(strPst));
            CloseWithoutAsking(objExport);
        }

        [Fact]
        public void ASecondFileOfTheSameNameGetsANumberedPst()
        {
            ExportProgress objExport = NewExport(new List<string>(), m_strDestination, false);
            // Two writers made for the same name: the second file gets "(1)" before .pst instead
            // of overwriting, and DestinationFileName keeps that last choice.
            MakeWriter(objExport, "inbox.mbox");
            Release();
            MakeWriter(objExport, "inbox.mbox");
            Release();

            Assert.Equal(new[] { "inbox.mbox(1).pst", "inbox.mbox.pst" }, Directory.GetFiles(m_strDestination).Select(Path.GetFileName).OrderBy(s => s));
            Assert.Equal("inbox.mbox(1).pst", Static("DestinationFileName"));
            CloseWithoutAsking(objExport);
        }

        [Fact]
        public void MergeWritesBothFilesFoldersIntoOnePst()
        {
            string strFirst = TestData.WriteMbox(m_strFolder, "a.mbox", 2);
            string strSecond = TestData.WriteMbox(m_strFolder, "b.mbox", 3);
            // In merge mode the destination is a full .pst path, which the window splits into a
            // folder and a file name.
            ExportProgress objExport = NewExport(new List<string> { strFirst, strSecond }, Path.Combine(m_strDestination, "all.pst"), true);
            Assert.Equal(m_strDestination, Ui.Get<string>(objExport, "DestinationFolderPath"));
            MakeWriter(objExport, (string)Static("DestinationFileName"));

            Thread objWorker = OnWorker(() => { ScanBehindTheKey(objExport, strFirst); ScanBehindTheKey(objExport, strSecond); Release(); });
            Assert.True(Ui.Until(() => !objWorker.IsAlive));

            string strPst = Directory.GetFiles(m_strDestination).Single();
            Assert.StartsWith("all.pst", Path.GetFileName(strPst));
            string strText = File.ReadAllText(strPst);
            Assert.Contains("Folder: a.mbox", strText);
            Assert.Contains("Folder: b.mbox", strText);
            // One file gets five items, two from a.mbox and three from b.mbox, each under its own
            // folder line.
            Assert.Equal(5, Items(strPst));
            CloseWithoutAsking(objExport);
        }

        [Fact]
        public void PauseHoldsTheNextItemUntilResume()
        {
            ExportProgress objExport;
            Thread objWorker = PausedAfterTheFirstItem(out objExport);
            Assert.Equal("Exporting Paused...", objExport.Status_Label.Text);
            // The condition never holds, so Ui.Until waits its whole limit, time in which a held
            // export would move on if the pause failed.
            Ui.Until(() => false, 1);
            Assert.Equal(1, Ui.Get<int>(objExport, "sm_counter"));

            objExport.resumebtn.PerformClick();
            Assert.True(Ui.Until(() => !objWorker.IsAlive));
            // Resume lets the other two items through, three in all.
            Assert.Equal(3, Items(Path.Combine(m_strDestination, "inbox.mbox.pst")));
            CloseWithoutAsking(objExport);
        }

        /// <summary>
        /// The export thread, held at the pause, runs on to its end and releases the writer itself.
        /// </summary>
        [Fact]
        public void StopConfirmedEndsTheExport()
        {
            ExportProgress objExport;
            Thread objWorker = PausedAfterTheFirstItem(out objExport);
            // Yes is set up before Stop is pressed because the confirmation opens inside the
            // click; objQuestion then returns the prompt's text.
            Func<string> objQuestion = Ui.Answer<Confirm_prompt>("btnYes");

            objExport.stopbtn.PerformClick();

            Assert.Equal("Are you sure you want to stop the export process ?", objQuestion());
            Assert.Equal("Exporting Stopped...", objExport.Status_Label.Text);
            Assert.True(objExport.okbtn.Visible && objExport.savereportbtn.Visible);
            Assert.False(objExport.pausebtn.Visible || objExport.resumebtn.Visible);
            Assert.True(Ui.Until(() => !objWorker.IsAlive));
            Assert.Null(Static("m_IWriterObj"));
            // Only the first item reached the file; the held item and those after it were never
            // written.
            Assert.Equal(1, Items(Path.Combine(m_strDestination, "inbox.mbox.pst")));
            CloseWithoutAsking(objExport);
        }

        [Fact]
        public void AnExportThatCannotStartIsNotReportedAsCompleted()
        {
            ExportProgress objExport = NewExport(new List<string>(), m_strDestination, false);
            Func<string> objMessage = Ui.Answer<Prompt_Messages>("btnOK");

            // StartExporting runs on a worker because it reports through a modal dialog that the
            // test thread answers.
            Thread objWorker = OnWorker(() => Ui.Call(objExport, "StartExporting"));
            Assert.True(Ui.Until(() => !objWorker.IsAlive));

            Assert.Equal("Exporting Failed.", objMessage());
            Assert.Equal("Exporting Failed.", objExport.Status_Label.Text);
            CloseWithoutAsking(objExport);
        }

        [Fact]
        public void SaveReportWritesEachFileCountsAndStatus()
        {
            // A quote and a comma in the names test CSV quoting: each name is quoted and its inner
            // quotes doubled, so a"1".mbox becomes "a""1"".mbox.
            string strFirst = TestData.WriteMbox(m_strFolder, "a\"1\".mbox", 1);
            string strSecond = TestData.WriteMbox(m_strFolder, "b,\"2\".mbox", 1);
            ExportProgress objExport = NewExport(new List<string> { strFirst, strSecond }, m_strDestination, false);
            Thread objWorker = OnWorker(() =>
            {
                // Rows are added under a key; later updates find a row by that key and the file
                // path.
                Ui.Call(objExport, "AddRowStatus", strFirst, "g1", 0);
                Ui.Call(objExport, "AddRowStatus", strSecond, "g2", 1);
                Ui.Call(objExport, "updateColumnStatus", 10, "g1", strFirst, STATUS_UPDATE_COLUMN_NOS.SUCCESS);
                // Completion and Failed set the final status that appears in the report.
                Ui.Call(objExport, "Completion", strFirst, "g1");
                Ui.Call(objExport, "Failed", strSecond, "g2");
            });
            Assert.True(Ui.Until(() => !objWorker.IsAlive));
            string strReport = Path.Combine(m_strDestination, "report.csv");
            // The save dialog's path is set up before the button is clicked.
            Ui.FileDialog("Save", strReport);
            Func<string> objMessage = Ui.Answer<Prompt_Messages>("btnOK");

            Ui.Click(objExport.savereportbtn);

            Assert.Equal("Report Saved Successfully.", objMessage());
            // Each line holds the quoted name, success and fail counts, size in KB (1 for these
            // small files), the status and a trailing comma.
            Assert.Equal(new[] { "Source File Name, Success Count, Fail Count, Size (KB), Status", "\"a\"\"1\"\".mbox\",10,0,1,Completed,", "\"b,\"\"2\"\".mbox\",0,0,1,Failed," }, File.ReadAllLines(strReport));
            CloseWithoutAsking(objExport);
        }

        [Fact]
        public void ClosingTheExportWindowAsksFirst()
        {
            ExportProgress objExport = NewExport(new List<string>(), m_strDestination, false);
            // Answering No leaves the window open.
            Func<string> objQuestion = Ui.Answer<Confirm_prompt>("btnNo");

            objExport.Close();

            Assert.Equal("Do you want to close Export Window ?", objQuestion());
            Assert.False(objExport.IsDisposed);
            CloseWithoutAsking(objExport);
            Assert.True(objExport.IsDisposed);
        }

        [Fact]
        public void ClosingDuringAnExportLetsItsThreadEndAndReleaseTheWriter()
        {
            ExportProgress objExport;
            Thread objWorker = PausedAfterTheFirstItem(out objExport);

            // Closing while paused lets the held thread run on to its end; it releases the writer,
            // and only the first item is in the file.
            CloseWithoutAsking(objExport);

            Assert.True(Ui.Until(() => !objWorker.IsAlive));
            Assert.Null(Static("m_IWriterObj"));
            Assert.Equal(1, Items(Path.Combine(m_strDestination, "inbox.mbox.pst")));
        }
    }
}
