// Stand-in for WCF RIA Services, which no registry serves.
using System.Security.Principal;

namespace System.ServiceModel.DomainServices.Server
{
    public class DomainServiceContext
    {
        public IPrincipal User { get; set; }
    }
}
