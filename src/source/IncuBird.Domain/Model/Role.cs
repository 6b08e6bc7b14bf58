/*
 * Role record identified by a code string; SystemUser holds a list of them.
 */
namespace IncuBird.Domain.Model
{
    public class Role : Entity
    {
        public string RoleCode { get; set; }
    }
}
