/*
 * Builds sample MBOX files in temporary folders: WriteMbox writes a "From " separator line before
 * each message that Message produces, and SentOn gives the UTC time matching that message's Date
 * header. Within a file only message 2 is multipart, with AttachmentBytes encoded as a base64
 * attachment; every other message is plain text.
 */
using System;
using System.IO;
using System.Text;

namespace Tests
{
    /// <summary>
    /// Builds the mail files the tests read, in a temporary folder of their own.
    /// </summary>
    internal static class TestData
    {
        internal static string NewFolder()
        {
            // A GUID in "N" format, 32 hex digits without hyphens, makes the folder name unique.
            string strPath = Path.Combine(Path.GetTempPath(), "mboxtests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strPath);
            return strPath;
        }

        /// <summary>
        /// Kept as a field so tests can compare an extracted attachment against the same bytes.
        /// </summary>
        internal static readonly byte[] AttachmentBytes = Encoding.ASCII.GetBytes("attached report body\r\n");

        internal static string Message(int p_iNumber, bool p_bAttachment)
        {
            StringBuilder objText = new StringBuilder();
            // The minute's last digit is p_iNumber % 10, so message 12 gives 2.
            objText.Append("Received: from mx.example.com by mail.example.com; Tue, 1 Dec 2026 10:0" + (p_iNumber % 10) + ":30 +0000\n");
            objText.Append("From: Sender <sender@example.com>\n");
            objText.Append("To: Receiver <receiver@example.com>\n");
            objText.Append("Subject: Message " + p_iNumber + "\n");
            // The minute is 10 + p_iNumber % 50, always two digits from 10 to 59; message 3 gives
            // 09:13.
            objText.Append("Date: Mon, 30 Nov 2026 09:" + (10 + p_iNumber % 50) + ":00 +0000\n");
            objText.Append("Message-ID: <msg" + p_iNumber + "@example.com>\n");
            objText.Append("MIME-Version: 1.0\n");
            if (p_bAttachment)
            {
                objText.Append("Content-Type: multipart/mixed; boundary=\"b1\"\n\n");
                objText.Append("--b1\nContent-Type: text/plain\n\nBody of message " + p_iNumber + "\n");
                objText.Append("--b1\nContent-Type: application/octet-stream; name=\"report.txt\"\n");
                objText.Append("Content-Disposition: attachment; filename=\"report.txt\"\n");
                objText.Append("Content-Transfer-Encoding: base64\n\n");
                objText.Append(Convert.ToBase64String(AttachmentBytes) + "\n--b1--\n");
            }
            else
            {
                // A body line starting with ">From" is how MBOX quotes a line that would otherwise
                // read as a separator.
                objText.Append("Content-Type: text/plain\n\nBody of message " + p_iNumber + "\n>From the start of a line\n");
            }
            return objText.ToString();
        }

        internal static DateTime SentOn(int p_iNumber)
        {
            // Same minute rule as the Date header; its +0000 offset is why the kind is Utc.
            return new DateTime(2026, 11, 30, 9, 10 + p_iNumber % 50, 0, DateTimeKind.Utc);
        }

        /// <summary>
        /// An MBOX of the given number of messages; the second has an attachment.
        /// </summary>
        internal static string WriteMbox(string p_strFolder, string p_strName, int p_iCount)
        {
            StringBuilder objText = new StringBuilder();
            // Numbering starts at 1, so a count of 1 gives one plain message and the attachment
            // only appears from a count of 2.
            for (int iIndex = 1; iIndex <= p_iCount; iIndex++)
            {
                objText.Append("From sender@example.com Mon Nov 30 09:00:00 2026\n");
                objText.Append(Message(iIndex, iIndex == 2));
                // A blank line ends each message before the next separator.
                objText.Append("\n");
            }
            string strPath = Path.Combine(p_strFolder, p_strName);
            File.WriteAllText(strPath, objText.ToString());
            return strPath;
        }
    }
}
