/*
 * Builds an HTML mail and writes it to a pickup folder instead of sending it over the network.
 * Recipient lists and attachment paths are optional. Every file in an optional folder is embedded
 * as a linked resource named after that file. The sender and the pickup folder are static
 * settings, so they must be assigned before the first call.
 */
using System.Net.Mail;
using System.Net.Mime;

namespace SharedKernel.BLL
{
    public static class MailExtensions
    {
        /// <summary>
        /// Read when each message is built. If it is null or not a valid address, the MailAddress
        /// constructor throws before anything is written.
        /// </summary>
        public static string From { get; set; }
        public static string PickupDirectory { get; set; }

        /// <summary>
        /// The caller owns the lists. A null list is skipped. The body falls back to an empty
        /// string when it is null.
        /// </summary>
        public static void SendMailWithEmbeddedImages(this string connectionString, List<MailAddress> toList, List<MailAddress> ccList, List<MailAddress> bccList, List<string> attachments, string subject, string body, string attachedFileUploadPath = null)
        {
            using var message = new MailMessage { From = new MailAddress(From), Subject = subject };
            toList?.ForEach(message.To.Add);
            ccList?.ForEach(message.CC.Add);
            bccList?.ForEach(message.Bcc.Add);
            // Each entry is a file path opened as an attachment. A missing file makes the
            // Attachment constructor throw, and no mail is written.
            attachments?.ForEach(p => message.Attachments.Add(new Attachment(p)));

            // Sends only an HTML view, so the mail has no plain-text alternative.
            var htmlView = AlternateView.CreateAlternateViewFromString(body ?? string.Empty, null, MediaTypeNames.Text.Html);
            // The folder is optional. An empty path or a folder that does not exist simply means
            // no embedded images.
            if (!string.IsNullOrEmpty(attachedFileUploadPath) && Directory.Exists(attachedFileUploadPath))
            {
                foreach (var file in Directory.GetFiles(attachedFileUploadPath))
                    htmlView.LinkedResources.Add(new LinkedResource(file) { ContentId = Path.GetFileName(file) });
            }
            message.AlternateViews.Add(htmlView);

            // Creates the folder when it is missing. If it already exists, this call does nothing.
            Directory.CreateDirectory(PickupDirectory);
            // A pickup folder location must be an absolute path, so a relative setting is expanded
            // against the current directory first.
            using var client = new SmtpClient { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = Path.GetFullPath(PickupDirectory) };
            // Writes the message as a file in the pickup folder. The using declarations then
            // dispose the client and the message with its attachments.
            client.Send(message);
        }
    }
}
