// Stand-in for WCF RIA Services, which no registry serves.
using System.Collections.Generic;

namespace System.ServiceModel.DomainServices.Server.ApplicationServices
{
    public class UserBase
    {
        public string Name { get; set; }
        public IEnumerable<string> Roles { get; set; }
    }
}
