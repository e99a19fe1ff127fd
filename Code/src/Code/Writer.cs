using TORTEZA.SysMessagingItems;

namespace TORTEZA.Writer
{
    public delegate void ExportDriveFull();

    /// <summary>
    /// A writer of a mail file, as the program drives it.
    /// </summary>
    public interface IWriter
    {
        event ExportDriveFull OnExportDriveFull;

        void AddFolder(Folder p_objFolder);
        bool AddItem(Folder p_objFolder, CreateParams p_objParams);
        void Release();
    }

    /// <summary>
    /// What the writer is handed with each item.
    /// </summary>
    public class CreateParams
    {
        public GenericMessageItem objGenericMsgItem;
        public string DestinationFileNameWithoutExtension;
        public string ShortFolderPath;
        public string TempStorageFolderPath;
        public string DestinationFolderPath;
    }
}

namespace TORTEZA.Writer.SysWriterCommon
{
    /// <summary>
    /// A separate enum from MailExaminerCommon.Mode, holding only Normal; the two do not convert
    /// into each other.
    /// </summary>
    public enum Mode
    {
        Normal
    }

    public enum WriterSubTypes
    {
        MS2010
    }

    /// <summary>
    /// What a writer is created with.
    /// </summary>
    public class CreateWriterParams
    {
        public Mode objMode;
        public string p_strPath;
        public WriterSubTypes objWriterSubTypes;
        public long SizeLimit;
    }
}
