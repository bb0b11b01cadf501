// Stand-in for SharePoint: sending mail and HTML encoding. SendEmail really delivers: it writes
// the message as .eml into the pickup folder that the setting SP.MailPickupDirectory names.
using System;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace Microsoft.SharePoint.Utilities
{
    public static class SPUtility
    {
        /// <summary>
        /// Sends one message to every address of the ';'-separated list; false when it cannot be
        /// sent, e.g. without a valid recipient or pickup folder.
        /// </summary>
        public static bool SendEmail(SPWeb web, bool appendHtmlTag, bool htmlEncode, string to, string subject, string htmlBody)
        {
            string ordner = SPHost.Setting("SP.MailPickupDirectory");
            try
            {
                using (MailMessage nachricht = new MailMessage())
                {
                    nachricht.From = new MailAddress(SPHost.Setting("SP.MailFrom") ?? "sharepoint@localhost");
                    foreach (string adresse in SPHost.Liste(to))
                    {
                        nachricht.To.Add(adresse);
                    }
                    if (nachricht.To.Count == 0 || string.IsNullOrEmpty(ordner))
                    {
                        return false;
                    }
                    nachricht.Subject = subject;
                    nachricht.SubjectEncoding = Encoding.UTF8;
                    nachricht.Body = htmlEncode ? WebUtility.HtmlEncode(htmlBody) : htmlBody;
                    nachricht.BodyEncoding = Encoding.UTF8;
                    nachricht.IsBodyHtml = appendHtmlTag;
                    System.IO.Directory.CreateDirectory(ordner);
                    using (SmtpClient client = new SmtpClient())
                    {
                        // Mono ignores <mailSettings>, so the pickup folder is set here.
                        client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                        client.PickupDirectoryLocation = ordner;
                        client.Send(nachricht);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                return false;
            }
        }
    }

    public static class SPHttpUtility
    {
        public static string HtmlEncode(string value)
        {
            return WebUtility.HtmlEncode(value);
        }
    }
}
