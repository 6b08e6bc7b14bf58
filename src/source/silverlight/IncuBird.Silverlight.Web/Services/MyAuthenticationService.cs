/*
 * Handles sign-in for the Silverlight client through the RIA Services AuthenticationBase.
 * Credentials are checked by UserService.Authenticate, which reports failure by throwing, and the
 * signed-in principal is turned into a User that carries the account's role codes.
 * ValidateUserCredentials offers the same check as a result object with an error message, and
 * AuthenticateResult is the shape of that result.
 */
using System;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;
using System.ServiceModel.DomainServices.Server.ApplicationServices;
using System.Web.Security;
using System.Security.Principal;
using IncuBird.ApplicationLayer;
using IncuBird.Domain.Repositories;
using IncuBird.Domain.Model;
using IncuBird.Infrastructure.Repositories;
using System.Linq;
using System.Threading;

namespace IncuBird.Silverlight.Web.Services
{ 
    [EnableClientAccess]
    public class AuthenticationService : AuthenticationBase<User>
    {
        /// <summary>
        /// Any exception from Authenticate becomes Success false with the exception's message,
        /// after the full exception text is logged; a success carries an empty message.
        /// </summary>
        public AuthenticateResult ValidateUserCredentials(string userName, string password)
        {
            try
            {
                UserService.Authenticate(userName, password);
                var sucResult = new AuthenticateResult();
                sucResult.Success = true;
                sucResult.Message = "";
                return sucResult;
            }
            catch (Exception e)
            {
                var baseLogger = log4net.LogManager.GetLogger("AuthenticationService");
                baseLogger.Error("Authentication Error: " + e.ToString());
                var userAuthResult = new AuthenticateResult();
                userAuthResult.Success = false;
                userAuthResult.Message = e.Message;
                return userAuthResult;
            }

        }
        
        /// <summary>
        /// Called by the base class during login; every exception is logged and turned into false,
        /// so a failed check is returned as false instead of being thrown.
        /// </summary>
        protected override bool ValidateUser(string userName, string password)
        {
            try
            {
                UserService.Authenticate(userName, password);
                return true;
            }
            catch(Exception e)
            {
                var baseLogger = log4net.LogManager.GetLogger("AuthenticationService");
                baseLogger.Error("Authentication Error: " + e.ToString());
                return false;
            }
        }

        protected override User GetAuthenticatedUser(IPrincipal principal)
        {
            // Cleared before the profile lookup so that the lookup does not run on repositories
            // left in RepositoryFactory from before.
            RepositoryFactory.ClearRepositories();
            var userProfile = UserService.GetUserProfile(principal.Identity.Name);

            // set the threads principal.
            Thread.CurrentPrincipal = this.ServiceContext.User;
            // Marks the user as logged in only after the thread principal has been set on the line
            // above.
            UserService.LogInCurrentUser(userProfile.UserName);

            return User.GetAsAuthUser(userProfile);
        }
    }

    public class User : UserBase
    {
        public static User GetAsAuthUser(SystemUser user)
        {
            // Roles are joined into a comma list and then split again: codes A and B give "A,B"
            // and then {"A","B"}, while a user with no roles gets a single empty string as its one
            // role.
            var authUser = new User() { Name = user.UserName, Roles = GetRolesAsString(user).Split(',')};
            return authUser;
        }

        private static string GetRolesAsString(SystemUser user)
        {
            var sbRoles = new System.Text.StringBuilder();
            string separator = "";

            foreach (Role r in user.Roles)
            {
                sbRoles.Append(separator).Append(r.RoleCode);
                separator = ",";
            }
            return sbRoles.ToString();
        }
    }

    public class AuthenticateResult
    {
        private bool _success;
        public bool Success
        {
            get { return _success; }
            set { _success = value; }
        }

        private string _message;
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
    }
}
