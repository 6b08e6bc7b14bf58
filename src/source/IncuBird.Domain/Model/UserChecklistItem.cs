/*
 * Checklist entry pointing at its checklist by UserChecklistId; the link is not checked on add.
 */
namespace IncuBird.Domain.Model
{
    public class UserChecklistItem : Entity
    {
        public int UserChecklistId { get; set; }
        public string Description { get; set; }
    }
}
