/*
 * Alert record with a message; IsOpen decides whether AlertService lists it.
 */
namespace IncuBird.Domain.Model
{
    public class Alert : Entity
    {
        public string Message { get; set; }
        public bool IsOpen { get; set; }
    }
}
