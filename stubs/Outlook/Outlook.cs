/*
 * Stand-in for Microsoft.Office.Interop.Outlook: Outlook is a host program that can't run here.
 * It holds only the members SendMail calls. Send() writes the mail as an .eml file into the outbox
 * folder named by the environment variable OUTLOOK_OUTBOX (default: "outbox" under the current
 * directory); Display() prints the mail to the console in place of Outlook's window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0
    }

    public enum OlBodyFormat
    {
        olFormatPlain = 1,
        olFormatHTML = 2
    }

    public class Application
    {
        public object CreateItem(OlItemType ItemType)
        {
            return new MailItem();
        }
    }

    public interface _MailItem
    {
        void Display(object Modal);
    }

    public class Attachments
    {
        internal readonly List<string> Files = new List<string>();

        /// <summary>
        /// Source is the path of the file to attach; the other arguments keep Outlook's defaults.
        /// </summary>
        public void Add(object Source, object Type, object Position, object DisplayName)
        {
            Files.Add((string)Source);
        }
    }

    public class MailItem : _MailItem
    {
        public string Subject { get; set; }
        public string To { get; set; }
        public string Body { get; set; }
        public string HTMLBody { get; set; }
        public OlBodyFormat BodyFormat { get; set; }
        public Attachments Attachments { get; } = new Attachments();

        private bool IsHtml => BodyFormat == OlBodyFormat.olFormatHTML;

        /// <summary>The body that BodyFormat selects.</summary>
        private string Text => IsHtml ? HTMLBody : Body;

        public void Send()
        {
            var outbox = Path.GetFullPath(Environment.GetEnvironmentVariable("OUTLOOK_OUTBOX") ?? "outbox");
            Directory.CreateDirectory(outbox);
            using (var message = new MailMessage())
            using (var client = new SmtpClient { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = outbox })
            {
                message.From = new MailAddress(Environment.UserName + "@localhost");
                message.To.Add(To);
                message.Subject = Subject;
                message.SubjectEncoding = Encoding.UTF8;
                message.Body = Text;
                message.BodyEncoding = Encoding.UTF8;
                message.IsBodyHtml = IsHtml;
                Attachments.Files.ForEach(file => message.Attachments.Add(new Attachment(file)));
                client.Send(message);
            }
        }

        public void Display(object Modal)
        {
            Console.WriteLine("To: " + To);
            Console.WriteLine("Subject: " + Subject);
            Console.WriteLine("Format: " + (IsHtml ? "HTML" : "Plain"));
            Attachments.Files.ForEach(file => Console.WriteLine("Attachment: " + Path.GetFileName(file)));
            Console.WriteLine();
            Console.WriteLine(Text);
        }
    }
}
