// Stand-in for MailBee.NET's MailBee.Mime.MailMessage, a paid library that cannot be had here: a small
// replacement that hands on to MimeKit. It loads a message and writes it back in standard form.
using System;
using MimeKit;

namespace MailBee.Mime
{
    public class MailMessage : IDisposable
    {
        private MimeMessage m_objMessage;

        public void LoadMessage(string p_strFilePath)
        {
            m_objMessage = MimeMessage.Load(p_strFilePath);
        }

        public void SaveMessage(string p_strFilePath)
        {
            m_objMessage.WriteTo(p_strFilePath);
        }

        public void Dispose()
        {
            m_objMessage = null;
        }
    }
}
