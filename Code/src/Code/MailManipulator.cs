/*
 * Parses an EML file with MimeKit into a reusable Mail item and hands its attachments to
 * subscribers. MailHeaderPropertiesMapping fills the Mail and raises eGetAttachment once per
 * attachment. Each attachment ID is just the attachment's position in the message. GetAttachment
 * later reloads the same file and uses that position to find and save the attachment, so an ID
 * stays valid only while the file's attachment order is unchanged. convertEmailItemToEml and
 * release_attachment_Data set and clear the loaded message held for the writer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;
using MimeKit.Utils;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MessagingHelper
{
    public delegate void AttachmentFound(object p_obj);

    /// <summary>
    /// Reads an EML file into a Mail item: its dates, its folder path and its attachments.
    /// </summary>
    public class MailManipulator
    {
        #region "Members"

        public Mail m_objMail;
        public event AttachmentFound eGetAttachment;
        private MimeMessage m_objMessage;

        #endregion

        #region "Methods"

        /// <summary>
        /// Loads the EML and sets the mail's folder path, sent and received dates, then raises
        /// eGetAttachment once for each attachment.
        /// </summary>
        public void MailHeaderPropertiesMapping(string p_strEmlPath, string p_strFolderPath, string p_strDestinationPath, AttachFilterOptions p_objAttachFilter)
        {
            if (m_objMail == null)
            {
                // Created only once; later calls reuse the same Mail and overwrite its folder path
                // and dates.
                m_objMail = new Mail();
            }
            MimeMessage objMessage = MimeMessage.Load(p_strEmlPath);
            m_objMail.FolderPath = p_strFolderPath;
            m_objMail.SentOn = ToDateTime(objMessage.Date);
            // Reset first, so a message with no parsable Received header does not keep the date
            // from an earlier call.
            m_objMail.ReceivedDateTime = DateTime.MinValue;

            // FirstOrDefault takes the first Received header in header order. Its date is the text
            // after the last ';'. For "from x by y; <date>" only " <date>" is parsed. With no ';',
            // LastIndexOf gives -1, so the whole value is parsed.
            Header objReceived = objMessage.Headers.FirstOrDefault(h => h.Id == HeaderId.Received);
            DateTimeOffset objReceivedDate;
            if (objReceived != null && DateUtils.TryParse(objReceived.Value.Substring(objReceived.Value.LastIndexOf(';') + 1), out objReceivedDate))
            {
                m_objMail.ReceivedDateTime = ToDateTime(objReceivedDate);
            }

            List<MimeEntity> objAttachments = objMessage.Attachments.ToList();
            for (int iIndex = 0; iIndex < objAttachments.Count; iIndex++)
            {
                // Checked on each pass; with no subscriber the attachments are counted but nothing
                // is raised.
                if (eGetAttachment != null)
                {
                    // Passing a null item ID makes NewAttachment take the ID from m_objMail, which
                    // was set above.
                    eGetAttachment(NewAttachment(objAttachments[iIndex], iIndex, null));
                }
            }
        }

        public void MailHeaderPropertiesMappingUsingChilkat(string p_strEmlPath, string p_strFolderPath, string p_strDestinationPath)
        {
            // Forwards with no attachment filter.
            MailHeaderPropertiesMapping(p_strEmlPath, p_strFolderPath, p_strDestinationPath, null);
        }

        /// <summary>
        /// Loads the item's message for the writer, leaving the mail on the EML it was read from.
        /// </summary>
        public void convertEmailItemToEml(ref Mail p_objMail, string p_strEmlPath, string p_strPath)
        {
            try
            {
                // A missing file or a null mail leaves m_objMessage as it was. A load failure
                // clears it instead.
                if (p_objMail != null && File.Exists(p_strEmlPath))
                {
                    m_objMessage = MimeMessage.Load(p_strEmlPath);
                    p_objMail.m_strEMLFilePath = p_strEmlPath;
                }
            }
            catch (Exception)
            {
                m_objMessage = null;
            }
        }

        /// <summary>
        /// Drops the message loaded by convertEmailItemToEml.
        /// </summary>
        public void release_attachment_Data()
        {
            m_objMessage = null;
        }

        /// <summary>
        /// Saves the attachment that the ID names into the destination folder.
        /// </summary>
        /// <returns>the saved attachment, or null when the mail has none by that ID</returns>
        public Attachment GetAttachment(string p_strEmlPath, AttachmentID p_objAttachmentID, string p_strFolderPath, string p_strDestinationPath)
        {
            int iIndex;
            // The file is loaded again here rather than reusing m_objMessage, so this works
            // without a prior mapping call.
            List<MimeEntity> objAttachments = MimeMessage.Load(p_strEmlPath).Attachments.ToList();
            // IDs are indexes as strings. With 2 attachments, "1" is the last one, while "2", "-1"
            // or "x" return null.
            if (p_objAttachmentID == null || !int.TryParse(p_objAttachmentID.m_strAttachmentID, out iIndex) || iIndex < 0 || iIndex >= objAttachments.Count)
            {
                return null;
            }
            Attachment objAttachment = NewAttachment(objAttachments[iIndex], iIndex, p_objAttachmentID.m_objItemID);
            objAttachment.m_strFilePath = Path.Combine(p_strDestinationPath, objAttachment.m_strFileName);
            // File.Create replaces any file already at that path.
            using (FileStream objStream = File.Create(objAttachment.m_strFilePath))
            {
                // A MimePart is written decoded from its transfer encoding. Any other attachment
                // is cast to MessagePart and its whole message is written out.
                if (objAttachments[iIndex] is MimePart)
                {
                    ((MimePart)objAttachments[iIndex]).Content.DecodeTo(objStream);
                }
                else
                {
                    ((MessagePart)objAttachments[iIndex]).Message.WriteTo(objStream);
                }
            }
            return objAttachment;
        }

        public Attachment GetAttachmentUsingChilkat(string p_strEmlPath, AttachmentID p_objAttachmentID, string p_strFolderPath, string p_strDestinationPath)
        {
            // Forwards to GetAttachment unchanged.
            return GetAttachment(p_strEmlPath, p_objAttachmentID, p_strFolderPath, p_strDestinationPath);
        }

        private Attachment NewAttachment(MimeEntity p_objEntity, int p_iIndex, MailID p_objItemID)
        {
            Attachment objAttachment = new Attachment();
            objAttachment.m_objAttachmentID = new AttachmentID();
            objAttachment.m_objAttachmentID.m_strAttachmentID = p_iIndex.ToString();
            // When no item ID is given, m_objMail must already be set, because its ID is used.
            objAttachment.m_objAttachmentID.m_objItemID = p_objItemID != null ? p_objItemID : m_objMail.m_objMailID;
            // For a MimePart the name comes from the part itself. For other entities it comes from
            // the Content-Disposition header, if that header is present.
            string strFileName = p_objEntity is MimePart ? ((MimePart)p_objEntity).FileName : (p_objEntity.ContentDisposition != null ? p_objEntity.ContentDisposition.FileName : null);
            // A missing or empty name becomes "attachment" plus the index, for example
            // "attachment2". Path.GetFileName drops any directory part, so "a/b/c.txt" is saved as
            // "c.txt" directly in the destination folder.
            objAttachment.m_strFileName = Path.GetFileName(string.IsNullOrEmpty(strFileName) ? "attachment" + p_iIndex : strFileName);
            return objAttachment;
        }

        private static DateTime ToDateTime(DateTimeOffset p_objDate)
        {
            // DateTimeOffset.MinValue, the unset marker, maps to DateTime.MinValue, matching the
            // reset on ReceivedDateTime. Any other date becomes UTC.
            return p_objDate == DateTimeOffset.MinValue ? DateTime.MinValue : p_objDate.UtcDateTime;
        }

        #endregion
    }
}
