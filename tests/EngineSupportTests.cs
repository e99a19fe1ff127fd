/*
 * Runs MailAnalyser over mbox files from TestData and collects every mailbox, folder, mail and
 * attachment raised through its events. A deep scan raises mails as it reads; a quick scan raises
 * only the folder, and its mails come later from GetFolderItems. Other tests fetch items again by
 * ID, restore a serialized scan into a new reader, stop a scan from inside an event, and check
 * what the constructors refuse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TORTEZA.Exceptions;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MboxEngine;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The MBOX reader, constructed by the tests behind its key check with the key it compares against.
    /// </summary>
    public class MailAnalyserTests
    {
        /// <summary>
        /// The key the reader's constructors compare against; ExportTests uses it too.
        /// </summary>
        internal const string Key = "{PRODUCT-KEY-PLACEHOLDER}";

        /// <summary>
        /// xUnit makes a new instance for each test, so these lists start empty every time.
        /// </summary>
        private readonly List<Mailbox> m_objMailboxes = new List<Mailbox>();
        private readonly List<Folder> m_objFolders = new List<Folder>();
        private readonly List<Mail> m_objMails = new List<Mail>();
        private readonly List<Attachment> m_objAttachments = new List<Attachment>();

        private MailAnalyser NewReader(string p_strSource, string p_strDestination)
        {
            MailAnalyser objReader = new MailAnalyser(p_strSource, p_strDestination, Key);
            Listen(objReader);
            return objReader;
        }

        private void Listen(MailAnalyser p_objReader)
        {
            p_objReader.eGetMailbox += o => m_objMailboxes.Add((Mailbox)o);
            p_objReader.eGetFolder += o => m_objFolders.Add((Folder)o);
            p_objReader.eGetMail += o => { lock (m_objMails) m_objMails.Add((Mail)o); };
            p_objReader.eGetAttachment += o => m_objAttachments.Add((Attachment)o);
        }

        private static ScanParams Params(ScanType p_objScanType)
        {
            // bChkAll checks every item type, so no item is left out by type.
            return new ScanParams(p_objScanType, 1, Mode.Show, new CheckItemType { bChkAll = true }, new GetParams());
        }

        [Fact]
        public void DeepScanOfAFileRaisesMailboxFolderAndOneMailEachWithItsDates()
        {
            string strFolder = TestData.NewFolder();
            string strMbox = TestData.WriteMbox(strFolder, "inbox.mbox", 3);
            MailAnalyser objReader = NewReader(strMbox, strFolder);
            // The exclusive open succeeds only if the constructor left no handle open on the file.
            File.Open(strMbox, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();

            Assert.True(objReader.Scan(Params(ScanType.DEEP_SCAN)));

            // Assert.Single checks that exactly one exists and returns it.
            Assert.Equal("inbox.mbox", Assert.Single(m_objMailboxes).m_strMailboxName);
            Assert.Equal(strMbox, Assert.Single(m_objFolders).m_folderPath);
            // The dates are sorted before comparing, so mails may be raised in any order.
            Assert.Equal(new[] { 1, 2, 3 }.Select(TestData.SentOn), m_objMails.Select(m => m.SentOn).OrderBy(d => d));
            Assert.All(m_objMails, m => Assert.Equal(IPMClassType.Mail, m.m_objIPMClassType));
            Assert.All(m_objMails, m => Assert.Equal(strMbox, m.FolderPath));
            Assert.Equal("report.txt", Assert.Single(m_objAttachments).m_strFileName);
        }

        [Fact]
        public void DeepScanOfAFolderRaisesAFolderPerFileAndAllTheirMails()
        {
            string strFolder = TestData.NewFolder();
            string strSub = Directory.CreateDirectory(Path.Combine(strFolder, "sub")).FullName;
            string strFirst = TestData.WriteMbox(strFolder, "a.mbox", 2);
            string strSecond = TestData.WriteMbox(strSub, "b.mbox", 3);
            // A non-mbox file, which the folder scan must skip.
            File.WriteAllText(Path.Combine(strFolder, "notes.txt"), "not a mail file");
            MailAnalyser objReader = NewReader(strFolder, TestData.NewFolder());

            Assert.True(objReader.Scan(Params(ScanType.DEEP_SCAN)));

            Assert.Contains(m_objFolders, f => f.m_folderPath == strFirst);
            Assert.Contains(m_objFolders, f => f.m_folderPath == strSecond);
            Assert.DoesNotContain(m_objFolders, f => f.m_folderPath.EndsWith("notes.txt"));
            // FolderPath holds the file each mail came from, including the file in the subfolder.
            Assert.Equal(2, m_objMails.Count(m => m.FolderPath == strFirst));
            Assert.Equal(3, m_objMails.Count(m => m.FolderPath == strSecond));
        }

        [Fact]
        public void QuickScanThenGetFolderItemsGivesTheFolderMails()
        {
            string strFolder = TestData.NewFolder();
            string strMbox = TestData.WriteMbox(strFolder, "inbox.mbox", 3);
            MailAnalyser objReader = NewReader(strMbox, strFolder);
            ScanParams objParams = Params(ScanType.QUICK_SCAN);
            objParams.m_bMaintainFolderHiearchy = true;

            Assert.True(objReader.Scan(objParams));
            // A quick scan raises no mails by itself.
            Assert.Empty(m_objMails);
            Folder objFolder = Assert.Single(m_objFolders);
            // The folder is named "Mails", not after the file.
            Assert.Equal("Mails", objFolder.m_strFolderName);

            // Returns an unsigned count of the mails it raises through eGetMail.
            Assert.Equal(3u, objReader.GetFolderItems(objFolder.m_objFolderID));
            Assert.Equal(3, m_objMails.Count);
        }

        [Fact]
        public void QuickScanRaisesTheFileFolderWithoutHierarchyAndSucceedsOnAFolder()
        {
            string strFolder = TestData.NewFolder();
            string strMbox = TestData.WriteMbox(strFolder, "inbox.mbox", 2);
            string strOther = TestData.WriteMbox(Directory.CreateDirectory(Path.Combine(strFolder, "sub")).FullName, "other.mbox", 2);

            Assert.True(NewReader(strMbox, strFolder).Scan(Params(ScanType.QUICK_SCAN)));
            // Without hierarchy the single folder is still named "Mails".
            Assert.Equal("Mails", Assert.Single(m_objFolders).m_strFolderName);

            ScanParams objParams = Params(ScanType.QUICK_SCAN);
            objParams.m_bMaintainFolderHiearchy = true;
            Assert.True(NewReader(strFolder, TestData.NewFolder()).Scan(objParams));
            // Shows that no handle on the subfolder's file is left open after the scan.
            File.Open(strOther, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void MailsAndAttachmentsAreFetchedByTheirIds()
        {
            string strFolder = TestData.NewFolder();
            string strMbox = TestData.WriteMbox(strFolder, "inbox.mbox", 3);
            string strDestination = TestData.NewFolder();
            MailAnalyser objReader = NewReader(strMbox, strDestination);
            objReader.Scan(Params(ScanType.DEEP_SCAN));
            // Message 2 is picked by its sent date because the raise order is not fixed.
            Mail objScanned = m_objMails.Single(m => m.SentOn == TestData.SentOn(2));
            AttachmentID objAttachmentID = m_objAttachments.Single().m_objAttachmentID;

            // The mail is rebuilt from its ID alone, with an EML file on disk that keeps its
            // headers.
            Mail objMail = objReader.GetMail(objScanned.m_objMailID);
            Assert.Equal(TestData.SentOn(2), objMail.SentOn);
            Assert.Contains("Subject: Message 2", File.ReadAllText(objMail.m_strEMLFilePath));

            Attachment objAttachment = objReader.GetAttachment(objAttachmentID);
            Assert.Equal(TestData.AttachmentBytes, File.ReadAllBytes(objAttachment.m_strFilePath));

            MailID[] objMailIds = m_objMails.Select(m => m.m_objMailID).ToArray();
            // Cleared so the count comes only from GetMailList's own raising.
            m_objMails.Clear();
            Assert.Equal(3u, objReader.GetMailList(objMailIds));
            Assert.Equal(3, m_objMails.Count);
            Assert.Equal(3u, objReader.GetMailList(new GetParams(), objMailIds));
            m_objAttachments.Clear();
            // Each attachment is raised again by its ID, and the call returns how many.
            Assert.Equal(1u, objReader.GetAttachmentsFromAttachmentIds(new[] { objAttachmentID }));
            Assert.Single(m_objAttachments);
        }

        [Fact]
        public void ASerializedScanIsReadBackByTheDeserializingReader()
        {
            string strFolder = TestData.NewFolder();
            string strMbox = TestData.WriteMbox(strFolder, "inbox.mbox", 3);
            string strDestination = TestData.NewFolder();
            MailAnalyser objReader = NewReader(strMbox, strDestination);
            objReader.Scan(Params(ScanType.DEEP_SCAN));
            string strState = Path.Combine(strFolder, "scan.bin");
            Assert.True(objReader.Serialize(strState));

            DeSerialiseParams objParams = new DeSerialiseParams { m_strSourcePath = strMbox, m_strDestinationPath = strDestination, m_strDeserialiseFilePath = strState };
            // The deserializing constructor reads the state file instead of scanning and must give
            // the same mail for the same ID.
            MailAnalyser objRestored = new MailAnalyser(objParams, Key);
            Mail objMail = objRestored.GetMail(m_objMails[0].m_objMailID);

            Assert.Equal(m_objMails[0].SentOn, objMail.SentOn);
            Assert.Equal(m_objMails[0].m_objMailID.m_strMailID, objMail.m_objMailID.m_strMailID);

            m_objMails.Clear();
            // A second file in a subfolder makes the source a folder, so the state round trip is
            // also checked for a folder scan.
            TestData.WriteMbox(Directory.CreateDirectory(Path.Combine(strFolder, "sub")).FullName, "other.mbox", 2);
            MailAnalyser objFolderReader = NewReader(strFolder, strDestination);
            objFolderReader.Scan(Params(ScanType.DEEP_SCAN));
            Assert.True(objFolderReader.Serialize(strState));
            objParams.m_strSourcePath = strFolder;
            Assert.NotNull(new MailAnalyser(objParams, Key).GetMail(m_objMails[0].m_objMailID));
        }

        [Fact]
        public void MailboxesAndFoldersOfAScanAreListedAgain()
        {
            string strFolder = TestData.NewFolder();
            MailAnalyser objReader = NewReader(TestData.WriteMbox(strFolder, "inbox.mbox", 1), strFolder);
            objReader.Scan(Params(ScanType.DEEP_SCAN));

            // Each scanned mailbox is raised again, so the list now holds it twice.
            Assert.Equal(1u, objReader.GetAllMailBoxes());
            objReader.GetAllFolders(m_objMailboxes[0].m_objMailboxID);
            Assert.Equal(2, m_objMailboxes.Count);
            Assert.Equal(2, m_objFolders.Count);
            // GetAllFolders raises the very Folder object from the scan, not a copy.
            Assert.Same(m_objFolders[0], m_objFolders[1]);

            // A mailbox ID that was never scanned raises no folders.
            objReader.GetAllFolders(new MailboxID { m_strReaderID = "r", m_strMailboxID = "other" });
            Assert.Equal(2, m_objFolders.Count);
        }

        [Fact]
        public void StopProcessEndsTheScan()
        {
            string strFolder = TestData.NewFolder();
            MailAnalyser objReader = NewReader(TestData.WriteMbox(strFolder, "inbox.mbox", 5), strFolder);
            // Handlers run in the order they were added, so the first mail is recorded before
            // StopProcess ends the scan: one mail out of five.
            objReader.eGetMail += o => objReader.StopProcess();

            objReader.Scan(Params(ScanType.DEEP_SCAN));

            Assert.Single(m_objMails);
        }

        [Fact]
        public void AWrongKeyOrAFileThatIsNoMboxIsRefused()
        {
            string strFolder = TestData.NewFolder();
            string strMbox = TestData.WriteMbox(strFolder, "inbox.mbox", 1);
            // Any key other than Key makes the constructor throw.
            Assert.ThrowsAny<Exception>(() => new MailAnalyser(strMbox, strFolder, "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}"));
            Assert.Throws<ArgumentNullException>(() => new MailAnalyser(""));

            string strText = Path.Combine(strFolder, "notes.txt");
            File.WriteAllText(strText, "Just some text, no mail here.\n");
            // A file with no mbox content is refused at construction; ERROR_MESSAGE carries the
            // message text.
            ExceptionHolder objError = Assert.Throws<ExceptionHolder>(() => new MailAnalyser(strText, strFolder, Key));
            Assert.Equal("Please select the valid file.", objError.ERROR_MESSAGE);
        }
    }
}
