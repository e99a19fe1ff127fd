/*
 * Drives the main window end to end: each test gets a fresh window from Ui.Start and a temporary
 * folder of its own, acts through menu items, picture-box clicks and simulated drops, then reads
 * the private file list field and the count label. Modal dialogs are answered by timers that
 * Ui.When, Ui.Answer, Ui.FileDialog and Ui.CloseFileList arm, so each of them has to be set up
 * before the click or drop that opens its dialog. Dispose closes the window after every test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalteVik;
using RalteVik.FormComponent;
using RalteVik.Models;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main window's jobs, through Main_UI as Program joins it.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with an empty file list.
        /// </summary>
        private readonly Main_UI m_objMainUI = Ui.Start();
        /// <summary>
        /// A separate folder per test keeps names such as a.mbox from clashing between tests.
        /// </summary>
        private readonly string m_strFolder = TestData.NewFolder();

        public void Dispose()
        {
            Ui.Stop(m_objMainUI);
        }

        private List<string> Files()
        {
            // Read by reflection; the assertions compare it in order, so the list must keep the
            // order in which files were added.
            return Ui.Get<List<string>>(m_objMainUI, "m_list_of_files");
        }

        private string Count()
        {
            return Ui.Find<Label>(m_objMainUI, "count_status_label").Text;
        }

        [Fact]
        public void StartShowsTheDemoTitleAndBuy()
        {
            Form objMainForm = m_objMainUI.FindForm();
            // Only the prefix and the suffix are checked, so the version number between them can
            // change.
            Assert.StartsWith("CyvaVex MBOX to PST Wizard v", objMainForm.Text);
            Assert.EndsWith(" ( Demo Version )", objMainForm.Text);
            Assert.True(Ui.MenuItem(m_objMainUI, "buymenuitem").Available);
            Assert.NotNull(Ui.Find<Panel>(m_objMainUI, "MainPanel").BackgroundImage);
        }

        [Fact]
        public void OpenFilesListsAndCountsTheMboxFilesAndSkipsOthers()
        {
            string strFirst = TestData.WriteMbox(m_strFolder, "a.mbox", 1);
            string strSecond = TestData.WriteMbox(m_strFolder, "b.mbx", 1);
            string strText = Path.Combine(m_strFolder, "notes.txt");
            File.WriteAllText(strText, "text");
            // The three paths are quoted and joined with spaces so the dialog's name box takes
            // them as three names; the text file is there to prove it is filtered out.
            Ui.FileDialog("Open", string.Join(" ", new[] { strFirst, strSecond, strText }.Select(s => "\"" + s + "\"")));
            // Armed ahead of the click, because adding files opens the file list prompt.
            Ui.CloseFileList();

            Ui.MenuItem(m_objMainUI, "openFilesToolStripMenuItem").PerformClick();

            // Only the .mbox and .mbx files remain, in the order they were chosen.
            Assert.Equal(new[] { strFirst, strSecond }, Files());
            Assert.Equal("Total File(s) : 2", Count());
        }

        [Fact]
        public void TheSelectFilesDropDownOffersTheFolderDialogAndFoldsAway()
        {
            PictureBox objPanel = Ui.Find<PictureBox>(m_objMainUI, "Select_Files_Dropdown_box_Clicked_panel");
            // Opening the drop-down must show the panel that holds the folder choice.
            Ui.Click(Ui.Find<PictureBox>(m_objMainUI, "Select_Files_Dropdown_box"));
            Assert.True(objPanel.Visible);
            bool bAsked = false;
            Ui.When<Form>(f =>
            {
                // The ampersand is removed so a mnemonic in the label still matches; returning
                // false keeps the timer polling until the folder dialog is up.
                Button objCancel = Ui.All(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Cancel");
                if (objCancel == null)
                {
                    return false;
                }
                bAsked = true;
                objCancel.PerformClick();
                return true;
            });

            Ui.Click(Ui.Find<PictureBox>(m_objMainUI, "Select_Files_Dropdown_box_Clicked_panel_folder"));

            Assert.True(bAsked);
            // Cancelling the folder dialog folds the panel away and adds nothing.
            Assert.False(objPanel.Visible);
            Assert.Empty(Files());
        }

        [Fact]
        public void AFolderDroppedOnTheDropBoxAddsItsMboxFilesRecursively()
        {
            string strSub = Directory.CreateDirectory(Path.Combine(m_strFolder, "sub")).FullName;
            string strFirst = TestData.WriteMbox(m_strFolder, "a.mbox", 1);
            string strNested = TestData.WriteMbox(strSub, "c.mbs", 1);
            // The nested .mbs file must be found and the nested notes.txt skipped.
            File.WriteAllText(Path.Combine(strSub, "notes.txt"), "text");
            Ui.CloseFileList();

            // The point is in window coordinates and lies on the drop box; Ui.Drop turns it into
            // screen coordinates as DragEventArgs carries them.
            Ui.Drop(m_objMainUI, new Point(400, 300), m_strFolder);

            // The top-level file comes before the nested one.
            Assert.Equal(new[] { strFirst, strNested }, Files());
            Assert.Equal("Total File(s) : 2", Count());
        }

        [Fact]
        public void FilesDroppedOnTheDropBoxAreAddedOnceAndDropsElsewhereIgnored()
        {
            string strFirst = TestData.WriteMbox(m_strFolder, "a.mbox", 1);
            // Point (400, 100) lies outside the drop box, so this drop is ignored.
            Ui.Drop(m_objMainUI, new Point(400, 100), strFirst);
            Assert.Empty(Files());
            // Text-only data on the box is ignored as well.
            Ui.Drop(m_objMainUI, new Point(400, 300), new DataObject(DataFormats.Text, "text"));
            Assert.Empty(Files());

            // A prompt closer is armed before each drop that lands on the box.
            Ui.CloseFileList();
            Ui.Drop(m_objMainUI, new Point(400, 300), strFirst);
            Ui.CloseFileList();
            Ui.Drop(m_objMainUI, new Point(400, 300), strFirst);

            // Dropping the same file twice leaves a single entry and a count of 1.
            Assert.Equal(new[] { strFirst }, Files());
            Assert.Equal("Total File(s) : 1", Count());
        }

        [Fact]
        public void ConvertWithoutFilesAsksForFiles()
        {
            // The returned getter holds the message read when OK was pressed, so it is only called
            // after the click.
            Func<string> objMessage = Ui.Answer<Prompt_Messages>("btnOK");

            Ui.Click(Ui.Find<PictureBox>(m_objMainUI, "Convert_Box"));

            Assert.Equal("Please select files to convert.", objMessage());
            // No destination window opens without files.
            Assert.Empty(Application.OpenForms.OfType<DestinationForm>());
        }

        [Fact]
        public void EachLinkStartsIexploreWithItsSettingAddress()
        {
            string strLog = Path.Combine(m_strFolder, "iexplore.log");
            string strScript = Path.Combine(m_strFolder, "iexplore");
            // A shell script named iexplore, made executable and put first on PATH, writes each
            // argument it gets as a line of the log; this needs a Unix-like host.
            File.WriteAllText(strScript, "#!/bin/sh\necho \"$1\" >> '" + strLog + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + strScript).WaitForExit();
            string strPath = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", m_strFolder + ":" + strPath);
            try
            {
                foreach (string strBox in new[] { "Website_link_box", "Facebook_box", "Twitter_Box", "Google_plus_box", "Youtube_box", "Contact_Support_Box" })
                {
                    Ui.Click(Ui.Find<PictureBox>(m_objMainUI, strBox));
                }
                Ui.MenuItem(m_objMainUI, "buymenuitem").PerformClick();
                Ui.MenuItem(m_objMainUI, "helpContentToolStripMenuItem").PerformClick();

                // Eight launches are expected, the six boxes plus Buy and Help; Until pumps
                // messages for up to 20 seconds because the processes finish on their own time.
                Assert.True(Ui.Until(() => File.Exists(strLog) && File.ReadAllLines(strLog).Length == 8));
            }
            finally
            {
                // PATH is restored even when an assertion fails.
                Environment.SetEnvironmentVariable("PATH", strPath);
            }
            string[] strExpected = new[] { "ProductWebsite", "ProductFacebookLink", "ProductTwitterLink", "ProductGoogleplusLink", "ProductYoutubeLink", "ContactSupportWebsite", "BuyWebsite", "HelpContent" }
                .Select(Settings.GetSettingValue).ToArray();
            Assert.All(strExpected, s => Assert.StartsWith("https://www.example.com/", s));
            // Both sides are sorted because the processes may append to the log in any order.
            Assert.Equal(strExpected.OrderBy(s => s), File.ReadAllLines(strLog).OrderBy(s => s));
        }

        [Fact]
        public void AboutUsShowsCompanyProductAndVersion()
        {
            string strText = null;
            Ui.When<About_us>(f =>
            {
                // The three label texts are joined with "|" so a single comparison checks them
                // all.
                strText = string.Join("|", new[] { "lblCompany", "lblProduct", "lblVersion" }.Select(n => Ui.Find<Label>(f, n).Text));
                Ui.Find<Button>(f, "btnOK").PerformClick();
                return true;
            });

            Ui.MenuItem(m_objMainUI, "aboutToolStripMenuItem").PerformClick();

            Assert.Equal("CyvaVex|MBOX to PST Wizard|Version 1.0", strText);
        }

        [Fact]
        public void ExitAsksAndNoKeepsTheWindow()
        {
            Func<string> objMessage = Ui.Answer<Confirm_prompt>("btnNo");

            Ui.MenuItem(m_objMainUI, "exitToolStripMenuItem").PerformClick();

            // Answering No must leave the window open and visible.
            Assert.Equal("Do you want to close the application ?", objMessage());
            Assert.False(m_objMainUI.FindForm().IsDisposed);
            Assert.True(m_objMainUI.FindForm().Visible);
        }
    }
}
