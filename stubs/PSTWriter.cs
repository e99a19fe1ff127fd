// Stand-in for the maker's PST writer, which cannot be had here (a real PST writer would outgrow all its
// callers). It implements TORTEZA.Writer.IWriter plainly: it creates the file at the path it is given and
// writes into it, as text, each folder added and each item added under its folder, with the item's EML text.
using System;
using System.IO;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.PSTWriter
{
    public class PSTWriter : IWriter
    {
        private StreamWriter m_objFile;

        public event ExportDriveFull OnExportDriveFull;

        public PSTWriter(CreateWriterParams p_objParams)
        {
            m_objFile = new StreamWriter(new FileStream(p_objParams.p_strPath, FileMode.Create, FileAccess.Write, FileShare.Read));
            m_objFile.AutoFlush = true;
        }

        public void AddFolder(Folder p_objFolder)
        {
            m_objFile.WriteLine("Folder: " + p_objFolder.m_strFolderName);
        }

        /// <summary>
        /// Writes the item's EML text under its folder; false when the item has no readable EML.
        /// </summary>
        public bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            Mail objMail = p_objParams.objGenericMsgItem as Mail;
            if (objMail == null || string.IsNullOrEmpty(objMail.m_strEMLFilePath) || !File.Exists(objMail.m_strEMLFilePath))
            {
                return false;
            }
            m_objFile.WriteLine("Item in " + (p_objFolder != null ? p_objFolder.m_strFolderName : "") + ":");
            m_objFile.WriteLine(File.ReadAllText(objMail.m_strEMLFilePath));
            return true;
        }

        public void Release()
        {
            if (m_objFile != null)
            {
                m_objFile.Dispose();
                m_objFile = null;
            }
        }
    }
}
