// Stand-in for WCF RIA Services, which no registry serves.
using System.Security.Principal;

namespace System.ServiceModel.DomainServices.Server.ApplicationServices
{
    public abstract class AuthenticationBase<T> : DomainService where T : UserBase
    {
        public T Login(string userName, string password, bool isPersistent, string customData)
        {
            // Ignores isPersistent and issues no forms authentication cookie, unlike the RIA
            // class.
            return ValidateUser(userName, password) ? GetAuthenticatedUser(new GenericPrincipal(new GenericIdentity(userName), new string[0])) : null;
        }

        protected abstract bool ValidateUser(string userName, string password);

        protected abstract T GetAuthenticatedUser(IPrincipal principal);
    }
}
