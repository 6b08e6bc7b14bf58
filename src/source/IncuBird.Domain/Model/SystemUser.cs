/*
 * Stored user. Password holds the salted hash from UserService, and Roles are serialized inside
 * the user record.
 */
using System.Collections.Generic;

namespace IncuBird.Domain.Model
{
    public class SystemUser : Entity
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public List<Role> Roles { get; set; }
    }
}
