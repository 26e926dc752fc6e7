// Stands in for the product's mail delivery: each message is written as a file and printed.
using System;
using System.IO;
using System.Linq;
using System.Text;
using evlalin;

namespace EvlalinServer
{
    public class Mailer
    {
        readonly string m_Dir;
        int m_Count;

        /// <summary>
        /// With no folder the messages are only printed.
        /// </summary>
        public Mailer(string dir)
        {
            m_Dir = dir;
            if (dir != null)
                Directory.CreateDirectory(dir);
        }

        /// <summary>
        /// Writes the message as text headers, a blank line and the body; attachments are listed
        /// and stored beside it.
        /// </summary>
        public string Send(string from, string to, string cc, string bcc, string subject, string body, bool isBodyHtml, params MailAttachment[] attachments)
        {
            var sb = new StringBuilder();
            sb.AppendLine("From: " + from);
            sb.AppendLine("To: " + to);
            if (!string.IsNullOrEmpty(cc)) sb.AppendLine("Cc: " + cc);
            if (!string.IsNullOrEmpty(bcc)) sb.AppendLine("Bcc: " + bcc);
            sb.AppendLine("Subject: " + subject);
            sb.AppendLine("Content-Type: " + (isBodyHtml ? "text/html" : "text/plain"));
            foreach (var attachment in attachments)
                sb.AppendLine($"Attachment: {attachment.Name} ({attachment.MimeType}, {attachment.Data.Length} bytes)");
            sb.AppendLine();
            sb.AppendLine(body);
            var text = sb.ToString();
            Console.WriteLine("[mail]\n" + text);
            if (m_Dir == null)
                return null;
            var name = $"{DateTime.UtcNow:yyyyMMddHHmmssfff}-{System.Threading.Interlocked.Increment(ref m_Count)}";
            var file = Path.Combine(m_Dir, name + ".txt");
            File.WriteAllText(file, text);
            foreach (var attachment in attachments)
                File.WriteAllBytes(Path.Combine(m_Dir, name + "-" + Path.GetFileName(attachment.Name)), attachment.Data);
            return file;
        }
    }
}
