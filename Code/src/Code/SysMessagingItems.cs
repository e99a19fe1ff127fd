/*
 * Serializable data carriers for mailbox content, plus string tokens for client requests. Identity
 * nests: a FolderID holds a MailboxID (reader and mailbox strings), a MailID holds its FolderID,
 * and an AttachmentID holds its MailID, so each key reaches back to its reader. Mail and the empty
 * item classes derive from GenericMessageItem, which carries the item kind.
 */
namespace TORTEZA.SysMessagingItems
{
    public class ClientRequest
    {
        /// <summary>
        /// Every token begins with a colon; ClientRequest holds no state and its constructor does
        /// nothing.
        /// </summary>
        public const string INDEX = ":INDEX";
        public const string RESET = ":ResetVariables";
        public const string LOAD_DLL = ":LoadDll";
        public const string SEARCH = ":Search";
        public const string CREATE = ":CreateInstance";
        public const string IS_INSTANTIATED = ":IsSearchObjectInstantiated";
        public const string GETLIST_OF_FIELDS = ":GetListOfFieldsForIndexing";
        public const string GETLIST_FROM_XML = ":GetDllNameAndCategoryFromXmlFile";
        public const string PARAMS = ":PARAMS";

        public ClientRequest()
        {
        }
    }
}

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Kind of a message item; the readers name a mail IPM_NOTE, the program Mail.
    /// </summary>
    public enum IPMClassType
    {
        /// <summary>
        /// Numbering starts at 1, so the enum's default value 0 names no member: Contact is 2, Mail
        /// 4, None 10.
        /// </summary>
        Appointment = 1,
        Contact,
        Journal,
        Mail,
        Note,
        Task,
        DistList,
        Miscellaneous,
        RootFolder,
        None,
        /// <summary>
        /// IPM_NOTE shares Mail's value 4, so the two compare equal and ToString on 4 may yield
        /// either name.
        /// </summary>
        IPM_NOTE = Mail
    }

    public enum FolderType
    {
        SysGenFldrMailBox
    }

    [System.Serializable]
    public class GenericMessageItem
    {
        /// <summary>
        /// Starts at None (10) rather than the unnamed 0; no subclass shown here changes it.
        /// </summary>
        public IPMClassType m_objIPMClassType = IPMClassType.None;
    }

    [System.Serializable]
    public class Mail : GenericMessageItem
    {
        public MailID m_objMailID;
        public string m_strEMLFilePath;
        public string m_strFolderPath;
        public System.DateTime SentOn;
        public System.DateTime ReceivedDateTime;

        /// <summary>
        /// Reads and writes m_strFolderPath, so the property and the field always hold the same
        /// value.
        /// </summary>
        public string FolderPath
        {
            get { return m_strFolderPath; }
            set { m_strFolderPath = value; }
        }
    }

    [System.Serializable]
    public class AppointmentItem : GenericMessageItem
    {
    }

    [System.Serializable]
    public class ContactItem : GenericMessageItem
    {
    }

    [System.Serializable]
    public class NoteItem : GenericMessageItem
    {
    }

    [System.Serializable]
    public class TaskItem : GenericMessageItem
    {
    }

    [System.Serializable]
    public class JournalItem : GenericMessageItem
    {
    }

    [System.Serializable]
    public class DistListItem : GenericMessageItem
    {
    }

    [System.Serializable]
    public class MailID
    {
        public string m_strMailID;
        public string m_strGenericID;
        public FolderID m_objFolderID;
    }

    [System.Serializable]
    public class MailboxID
    {
        public string m_strReaderID;
        public string m_strMailboxID;
    }

    [System.Serializable]
    public class Mailbox
    {
        public MailboxID m_objMailboxID;
        public string m_strMailboxName;
    }

    [System.Serializable]
    public class FolderID
    {
        public MailboxID m_objMailboxId;
        public string m_strFolderID;

        public FolderID()
        {
        }

        /// <summary>
        /// A new MailboxID is created on each call, so FolderIDs built here never share one; the
        /// parameterless constructor leaves m_objMailboxId null.
        /// </summary>
        public FolderID(string p_strReaderID, string p_strMailboxID, string p_strFolderID)
        {
            m_objMailboxId = new MailboxID();
            m_objMailboxId.m_strReaderID = p_strReaderID;
            m_objMailboxId.m_strMailboxID = p_strMailboxID;
            m_strFolderID = p_strFolderID;
        }
    }

    [System.Serializable]
    public class Folder
    {
        public FolderID m_objFolderID;
        public string m_strFolderName;
        public string m_folderPath;
        public string m_strMailboxName;
        public FolderType m_FolderType;
        /// <summary>
        /// The parent is kept as a bare folder ID string, not as a FolderID with its mailbox.
        /// </summary>
        public string m_parentFolderID;

        public Folder()
        {
        }

        /// <summary>
        /// m_folderPath stays null, and m_FolderType stays 0, which is SysGenFldrMailBox, its only
        /// member; the FolderID reference is stored, not copied.
        /// </summary>
        public Folder(FolderID p_objFolderID, string p_strMailboxName, string p_strParentFolderID, string p_strFolderName)
        {
            m_objFolderID = p_objFolderID;
            m_strMailboxName = p_strMailboxName;
            m_parentFolderID = p_strParentFolderID;
            m_strFolderName = p_strFolderName;
        }
    }

    [System.Serializable]
    public class AttachmentID
    {
        public string m_strAttachmentID;
        /// <summary>
        /// Points back to the owning mail's MailID.
        /// </summary>
        public MailID m_objItemID;
    }

    [System.Serializable]
    public class Attachment
    {
        public AttachmentID m_objAttachmentID;
        public string m_strFileName;
        public string m_strFilePath;
    }
}
