/*
 * Reusable checklist entry description, stored on its own with no checklist link.
 */
namespace IncuBird.Domain.Model
{
    public class UserChecklistItemTemplate : Entity
    {
        public string Description { get; set; }
    }
}
