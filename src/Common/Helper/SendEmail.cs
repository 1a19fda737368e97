/*
 * Sends one HTML email through SendGrid. It builds the body from a template file on disk, and the
 * static Host chosen at startup applies to every send.
 */
using System.IO;
using Jalrono.Entities;
using SendGrid;
using SendGrid.Helpers.Mail;

namespace Jalrono.Common.Helper
{
    public static class SendEmail
    {
        public static string Host { get; set; }

        public static void SendMailBySendGrid(SendVerificationMailReq request)
        {
            // Replaces every "{VerifyMailLink}" placeholder in the template. A missing template
            // file throws before anything is sent.
            string html = File.ReadAllText(request.MailTempPath).Replace("{VerifyMailLink}", request.VerifyMailLink);
            var message = MailHelper.CreateSingleEmail(new EmailAddress(request.FromMail), new EmailAddress(request.ToEmailID), request.Subject, null, html);
            var client = new SendGridClient(request.ApiKey, Host);
            // Blocks the calling thread until the SendGrid request finishes.
            client.SendEmailAsync(message).GetAwaiter().GetResult();
        }
    }
}
