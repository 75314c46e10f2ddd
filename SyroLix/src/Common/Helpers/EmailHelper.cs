/*
 * Checks whether a string parses as an email address, and sends a plain text message over SMTP to
 * a fixed recipient with the result reported asynchronously. IsValidEmail relies only on
 * MailAddress parsing. SendMail builds the message and sets up an SSL client with explicit
 * credentials, taking host and port from environment variables when they are set. It then starts
 * the send and passes completion to the caller's handler.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Mail;

namespace SyroLix.Common.Helpers
{
    public static class EmailHelper
    {
        public static bool IsValidEmail(string emailaddress)
        {
            if (string.IsNullOrEmpty(emailaddress))
                return false;

            try
            {
                // The MailAddress constructor does the whole check: a malformed address throws
                // FormatException, which the catch turns into false.
                var _ = new MailAddress(emailaddress);

                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }


        public static string SendMail(
            string text,
            string subject,
            EventHandler<AsyncCompletedEventArgs> eventHandler)
        {
            var mail = new MailMessage();

            string receiver = "app-receiver@mail.example";
            string fromAddr = "app-sender@mail.example"; 
            string passwordSender = "<SMTP_PASSWORD>";
            string smtpHost = Environment.GetEnvironmentVariable("SYROLIX_SMTP_HOST") ?? "smtp.yandex.ru";

            mail.From = new MailAddress(fromAddr);
            mail.To.Add(receiver);
            mail.Subject = subject;
            mail.Body = text;
            mail.DeliveryNotificationOptions = DeliveryNotificationOptions.Delay | DeliveryNotificationOptions.OnFailure | DeliveryNotificationOptions.OnSuccess;

            // An unset SYROLIX_SMTP_PORT falls back to 587. A value that is not an integer makes
            // int.Parse throw here, outside the try block, so that error reaches the caller
            // instead of the returned string.
            SmtpClient client = new SmtpClient(smtpHost, int.Parse(Environment.GetEnvironmentVariable("SYROLIX_SMTP_PORT") ?? "587"));

            string username = fromAddr;
            string password = passwordSender;

            client.EnableSsl = true;
            client.DeliveryMethod = SmtpDeliveryMethod.Network;
            client.UseDefaultCredentials = false;
            client.Credentials = new NetworkCredential(username, password);
            // The subject passed to SendAsync as the user token comes back to this handler as
            // UserState.
            client.SendCompleted += eventHandler.Invoke;

            try
            {
                client.SendAsync(mail, subject);
                // An empty string means the send was started, not that it was delivered. Later
                // failures arrive only through the handler.
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

        }
    }
}
