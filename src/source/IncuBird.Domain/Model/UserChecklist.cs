/*
 * Checklist owned by a user, matched by exact UserName in ChecklistService.
 */
namespace IncuBird.Domain.Model
{
    public class UserChecklist : Entity
    {
        public string UserName { get; set; }
    }
}
