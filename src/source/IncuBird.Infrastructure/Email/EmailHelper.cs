/*
 * Sends one plain-text mail through an SmtpClient built with no arguments, so host and port come
 * from the application's mail configuration. Any exception on the way is turned into a failed
 * result carrying its message instead of being thrown.
 */
using System;
using System.Net.Mail;

namespace IncuBird.Infrastructure.Email
{
    public static class EmailHelper
    {
        public static SendEmailResult SendEmail(string subject, string body, string from, string[] to)
        {
            try
            {
                var message = new MailMessage { From = new MailAddress(from), Subject = subject, Body = body };
                foreach (var address in to)
                    message.To.Add(address);
                using (var client = new SmtpClient())
                    client.Send(message);
                return new SendEmailResult { Success = true, Message = "" };
            }
            catch (Exception e)
            {
                return new SendEmailResult { Success = false, Message = e.Message };
            }
        }
    }
}
