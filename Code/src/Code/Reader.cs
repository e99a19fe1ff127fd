/*
 * Declares the callbacks and interfaces through which the program drives a mail-file reader.
 * IReader raises found folders and mails as plain objects and can be told to stop. IReader2 adds a
 * strongly typed event for each non-mail item kind, along with Scan, which takes a ScanParams.
 * Progress and folder completion go through their own delegates.
 */
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Reader
{
    public delegate void MailboxFound(object p_obj);
    public delegate void FolderFound(object p_obj);
    public delegate void MailFound(object p_obj);
    /// <summary>
    /// A different delegate type from the AttachmentFound in TORTEZA.MessagingHelper. The two
    /// signatures match, but an instance of one cannot be assigned to the other.
    /// </summary>
    public delegate void AttachmentFound(object p_obj);
    public delegate void UpdatePercentage(int p_iPercentage);
    /// <summary>
    /// Receives a folder ID with the number of items in that folder.
    /// </summary>
    public delegate void FolderItemsCompletion(ClsFolderCompletion p_objFolderCompletion);

    /// <summary>
    /// A reader of a mail file, as the program drives it.
    /// </summary>
    public interface IReader
    {
        event FolderFound eGetFolder;
        event MailFound eGetMail;

        bool StopProcess();
    }
}

namespace TORTEZA.Reader.Reader2
{
    public delegate void CalendarFound(AppointmentItem p_obj);
    public delegate void ContactFound(ContactItem p_obj);
    public delegate void TaskFound(TaskItem p_obj);
    public delegate void NoteFound(NoteItem p_obj);
    public delegate void JournalFound(JournalItem p_obj);
    public delegate void DistributionListFound(DistListItem p_obj);

    public interface IReader2 : IReader
    {
        event CalendarFound eventCalendarFound;
        event ContactFound eventContactFound;
        event TaskFound eventTaskFound;
        event NoteFound eventNoteFound;
        event JournalFound eventJournalFound;
        event DistributionListFound eventDistListFound;

        /// <summary>
        /// All options for the run arrive in a single ScanParams.
        /// </summary>
        bool Scan(ScanParams p_objScanParams);
    }
}
