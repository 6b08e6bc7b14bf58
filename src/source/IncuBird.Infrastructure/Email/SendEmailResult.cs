/*
 * Outcome of SendEmail; Message is empty on success, else the exception text.
 */
namespace IncuBird.Infrastructure.Email
{
    public class SendEmailResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
