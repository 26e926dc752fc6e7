/*
 * Holds an immutable named byte payload with a MIME type for a mail message. The name and the data
 * are required, and a null MIME type falls back to application/octet-stream.
 */
using System;
using System.Net.Mail;

namespace evlalin
{
    public class MailAttachment
    {
        public byte[] Data
        {
            get;
            private set;
        }


        public string Name
        {
            get;
            private set;
        }


        public string MimeType
        {
            get;
            private set;
        }


        public MailAttachment(string name, string mimeType, byte[] data)
        {
            Name = name ?? throw new ArgumentNullException("name");
            MimeType = mimeType ?? "application/octet-stream";
            Data = data ?? throw new ArgumentNullException("data");
        }


        public override string ToString()
        {
            // Only the name is shown, so two attachments with the same name print identically.
            return Name;
        }
    }
}
