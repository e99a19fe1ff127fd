// Stand-in for Chilkat's Chilkat.Email, a paid library that cannot be had here: a small replacement
// that hands on to MimeKit. It loads a message and writes it back in standard form.
using System;
using MimeKit;

namespace Chilkat
{
    public class Email : IDisposable
    {
        private MimeMessage m_objMessage;

        public bool LoadEml(string p_strFilePath)
        {
            m_objMessage = MimeMessage.Load(p_strFilePath);
            return true;
        }

        public bool SaveEml(string p_strFilePath)
        {
            m_objMessage.WriteTo(p_strFilePath);
            return true;
        }

        public void Dispose()
        {
            m_objMessage = null;
        }
    }
}
