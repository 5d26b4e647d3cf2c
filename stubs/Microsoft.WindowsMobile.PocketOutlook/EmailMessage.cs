// Stand-in for Microsoft.WindowsMobile.PocketOutlook, the device's mail program: only the members
// that the program calls. The compose form prints the message it is given on standard output.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class EmailMessage
    {
        private readonly List<Attachment> _attachments = new List<Attachment>();

        public string Subject { get; set; }

        public string BodyText { get; set; }

        public List<Attachment> Attachments
        {
            get { return _attachments; }
        }
    }

    public class Attachment
    {
        private readonly string _fileName;

        public Attachment(string fileName)
        {
            _fileName = fileName;
        }

        public string FileName
        {
            get { return _fileName; }
        }
    }

    public static class MessagingApplication
    {
        /// <summary>
        /// Throws, as the mail program fails, when an attachment's file is missing.
        /// </summary>
        public static void DisplayComposeForm(EmailMessage message)
        {
            Console.WriteLine("Nowa wiadomość");
            Console.WriteLine("Temat: " + message.Subject);
            Console.WriteLine("Treść: " + message.BodyText);
            foreach (Attachment attachment in message.Attachments)
                Console.WriteLine("Załącznik: " + attachment.FileName + " (" + new FileInfo(attachment.FileName).Length + " bajtów)");
        }
    }
}
