using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Transactions;
using System.Xml.Linq;

namespace evlalin
{
    public class EmailClient
    {
        /// <summary>
        /// Sends with no CC or BCC lines.
        /// </summary>
        public static void Send(string from, string recipients, string subject, string body)
        {
            Send(from, recipients, "", "", subject, body);
        }

        /// <summary>
        /// Recipient strings go straight to MailAddressCollection.Add, so they may hold several
        /// comma-separated addresses; an empty or malformed recipients string throws here.
        /// </summary>
        public static void Send(string from, string recipients, string cc, string bcc, string subject, string body)
        {
            var mm = new MailMessage() { From = new MailAddress(from) };

            mm.To.Add(recipients);

            // Empty or white-space CC and BCC are skipped because adding them to the collection
            // would throw.
            if (!string.IsNullOrWhiteSpace(cc))
            {
                mm.CC.Add(cc);
            }
            if (!string.IsNullOrWhiteSpace(bcc))
            {
                mm.Bcc.Add(bcc);
            }

            mm.Subject = subject;
            // The body is always marked as HTML on this path.
            mm.IsBodyHtml = true;
            mm.Body = body;

            Send(mm);
        }

        /// <summary>
        /// To, CC, BCC, Subject, IsBodyHtml, Body and attachments are copied into the request; From
        /// on the message is not sent.
        /// </summary>
        public static void Send(MailMessage mm)
        {
            var request = new XElement("Request");

            request.SetAttrValue("Secret", ServiceSecret);

            request.SetAttrValue("To", mm.To.ToString());
            request.SetAttrValue("CC", mm.CC.ToString());
            request.SetAttrValue("Bcc", mm.Bcc.ToString());
            request.SetAttrValue("Subject", mm.Subject);
            request.SetAttrValue("IsBodyHtml", mm.IsBodyHtml);
            request.SetElementValue("Body", mm.Body);

            foreach (var attachment in mm.Attachments)
            {
                var file = new XElement("Attachment");

                file.SetAttrValue("Name", attachment.Name);
                file.SetElemValue("Data", read(attachment));

                request.Add(file);
            }

            // The client is created once and reused by later calls to the same address.
            if (Client == null || Client.BaseAddress != ServiceAddress)
            {
                Client = new HttpClient();
                Client.BaseAddress = ServiceAddress;
            }

            // Task.Run followed by Result blocks the caller until the service answers; a failed
            // request surfaces here as an AggregateException.
            var response = Task.Run<XElement>(async () => await Client.SendXmlAsync("email/send", request));
            var result = response.Result;
        }

        /// <summary>
        /// Assumes a seekable stream positioned at its start, and that a single Read fills the
        /// whole buffer.
        /// </summary>
        static byte[] read(Attachment a)
        {
            var result = new byte[a.ContentStream.Length];

            a.ContentStream.Read(result, 0, result.Length);

            return result;
        }

        static HttpClient Client { get; set; }

        /// <summary>
        /// The mail service that <c>email/send</c> goes to.
        /// </summary>
        public static Uri ServiceAddress { get; set; } = new Uri("https://message.example");

        /// <summary>
        /// The secret the mail service expects in each request.
        /// </summary>
        public static string ServiceSecret { get; set; } = "YOUR-EMAIL-SERVICE-SECRET";
    }
}
