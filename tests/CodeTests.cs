/*
 * Checks how MailManipulator maps the headers and attachments of EML files written by TestData.
 * Also checks that ReaderManager and WriterManager build a named class from an assembly path and
 * return null whenever loading or construction fails. KeyedReader is the class both managers load:
 * one constructor refuses any key but "key", the other records the writer path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

namespace Tests
{
    public class MailManipulatorTests
    {
        [Fact]
        public void MapsDatesFolderAndAttachmentsThenSavesTheAttachment()
        {
            string strFolder = TestData.NewFolder();
            string strEml = Path.Combine(strFolder, "m.eml");
            File.WriteAllText(strEml, TestData.Message(2, true));
            MailManipulator objManipulator = new MailManipulator();
            // Mapping fills this existing Mail, which the asserts read afterwards.
            objManipulator.m_objMail = new Mail();
            objManipulator.m_objMail.m_objMailID = new MailID();
            List<Attachment> objFound = new List<Attachment>();
            // Each attachment found while mapping is raised through eGetAttachment and collected
            // here.
            objManipulator.eGetAttachment += o => objFound.Add((Attachment)o);

            objManipulator.MailHeaderPropertiesMapping(strEml, "/box/inbox", strFolder, new AttachFilterOptions());

            Assert.Equal("/box/inbox", objManipulator.m_objMail.FolderPath);
            Assert.Equal(TestData.SentOn(2), objManipulator.m_objMail.SentOn);
            // DateTime equality compares ticks only, so this passes whatever Kind the mapped value
            // has.
            Assert.Equal(new DateTime(2026, 12, 1, 10, 2, 30, DateTimeKind.Utc), objManipulator.m_objMail.ReceivedDateTime);
            Assert.Single(objFound);
            Assert.Equal("report.txt", objFound[0].m_strFileName);

            string strDest = Directory.CreateDirectory(Path.Combine(strFolder, "out")).FullName;
            // The attachment is fetched again by the ID it was raised with; the saved file's bytes
            // must match what TestData embedded.
            Attachment objSaved = objManipulator.GetAttachment(strEml, objFound[0].m_objAttachmentID, "/box/inbox", strDest);
            Assert.Equal(TestData.AttachmentBytes, File.ReadAllBytes(objSaved.m_strFilePath));
            // An ID that matches no attachment gives null rather than an exception.
            Assert.Null(objManipulator.GetAttachment(strEml, new AttachmentID { m_strAttachmentID = "5" }, "/box/inbox", strDest));
        }

        [Fact]
        public void WithoutDateOrReceivedHeaderBothDatesStayUnset()
        {
            string strEml = Path.Combine(TestData.NewFolder(), "m.eml");
            File.WriteAllText(strEml, "From: a@example.com\nSubject: s\n\nbody\n");
            MailManipulator objManipulator = new MailManipulator();
            objManipulator.m_objMail = new Mail();

            // With null as the last argument and no date headers, both dates keep
            // DateTime.MinValue, the default of an unset DateTime.
            objManipulator.MailHeaderPropertiesMappingUsingChilkat(strEml, "/box", null);

            Assert.Equal(DateTime.MinValue, objManipulator.m_objMail.SentOn);
            Assert.Equal(DateTime.MinValue, objManipulator.m_objMail.ReceivedDateTime);
        }
    }

    public class ManagerTests
    {
        /// <summary>
        /// The managers load KeyedReader from the test assembly's own file.
        /// </summary>
        private static readonly string TestsDll = typeof(ManagerTests).Assembly.Location;

        [Fact]
        public void ReaderManagerCreatesTheNamedClassOrReturnsNull()
        {
            TORTEZA.ReaderManager.ReaderManager objManager = new TORTEZA.ReaderManager.ReaderManager();
            CreateParam objParam = new CreateParam { m_strSourcePath = "/in/a.mbox", m_strDestinationPath = "/tmp" };

            // The array holds a CreateParam and a key, but KeyedReader takes only strings.
            // GetReader therefore passes the param's source and destination, then the key, which
            // gives "/in/a.mbox|/tmp".
            KeyedReader objReader = (KeyedReader)objManager.GetReader(TestsDll, typeof(KeyedReader).FullName, new object[] { objParam, "key" });
            Assert.Equal("/in/a.mbox|/tmp", objReader.Paths);

            // GetReader returns null for a throwing constructor, an unknown class and a missing
            // assembly alike.
            Assert.Null(objManager.GetReader(TestsDll, typeof(KeyedReader).FullName, new object[] { objParam, "wrong" }));
            Assert.Null(objManager.GetReader(TestsDll, "Tests.NoSuchReader", new object[] { objParam, "key" }));
            Assert.Null(objManager.GetReader("NoSuchAssembly.dll", typeof(KeyedReader).FullName, new object[] { objParam, "key" }));
        }

        [Fact]
        public void WriterManagerHandsTheArgumentsToTheConstructorOrReturnsNull()
        {
            TORTEZA.WriterManager.WriterManager objManager = new TORTEZA.WriterManager.WriterManager();
            CreateWriterParams objParams = new CreateWriterParams { p_strPath = "/out/a.pst" };

            KeyedReader objWriter = (KeyedReader)objManager.GetWriter(TestsDll, typeof(KeyedReader).FullName, new object[] { objParams });
            Assert.Equal("/out/a.pst", objWriter.Paths);

            // A null parameters object fails construction, and GetWriter returns null for it.
            Assert.Null(objManager.GetWriter(TestsDll, typeof(KeyedReader).FullName, new object[] { null }));
            Assert.Null(objManager.GetWriter("NoSuchAssembly.dll", typeof(KeyedReader).FullName, new object[] { objParams }));
        }
    }

    public class KeyedReader
    {
        public string Paths;

        /// <summary>
        /// Throws unless the key is exactly "key", so the tests can see what a manager does with a
        /// constructor that fails.
        /// </summary>
        public KeyedReader(string p_strSource, string p_strDestination, string p_strKey)
        {
            if (p_strKey != "key")
            {
                throw new InvalidOperationException();
            }
            Paths = p_strSource + "|" + p_strDestination;
        }

        public KeyedReader(CreateWriterParams p_objParams)
        {
            Paths = p_objParams.p_strPath;
        }
    }
}
