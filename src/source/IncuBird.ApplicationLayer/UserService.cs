/*
 * Static service for users, roles and attendance days over the XML repositories. Hash turns each
 * password into a salted PBKDF2 string before it is stored. Authenticate re-derives that string
 * with the stored salt and compares the two. LogInCurrentUser adds an attendance record only on a
 * user's first login of the local day, and LogOutCurrentUser stamps that day's records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using IncuBird.Domain.Model;
using IncuBird.Infrastructure.Repositories;

namespace IncuBird.ApplicationLayer
{
    public static class UserService
    {
        public static List<SystemUser> GetAllUsers()
        {
            return RepositoryFactory.GetRepository<SystemUser>().GetAll();
        }

        public static void AddUser(SystemUser user)
        {
            user.Password = Hash(user.Password);
            RepositoryFactory.GetRepository<SystemUser>().Add(user);
        }

        public static void UpdateUser(SystemUser user)
        {
            // A password equal to the one stored for this Id is taken as already hashed and kept.
            // Any other value is hashed with a fresh salt.
            if (!GetAllUsers().Any(u => u.Id == user.Id && u.Password == user.Password))
                user.Password = Hash(user.Password);
            RepositoryFactory.GetRepository<SystemUser>().Update(user);
        }

        public static void DeleteUser(SystemUser user)
        {
            RepositoryFactory.GetRepository<SystemUser>().Delete(user);
        }

        public static List<Role> GetAllRoles()
        {
            return RepositoryFactory.GetRepository<Role>().GetAll();
        }

        public static void AddRole(Role role)
        {
            RepositoryFactory.GetRepository<Role>().Add(role);
        }

        public static void UpdateRole(Role role)
        {
            RepositoryFactory.GetRepository<Role>().Update(role);
        }

        public static void DeleteRole(Role role)
        {
            RepositoryFactory.GetRepository<Role>().Delete(role);
        }

        public static void Authenticate(string userName, string password)
        {
            // Hash runs only for users whose name matches, and the stored string supplies the
            // salt. Success returns normally; failure throws.
            if (!GetAllUsers().Any(u => u.UserName == userName && u.Password == Hash(password, u.Password)))
                throw new UnauthorizedAccessException("The user name or password is wrong.");
        }

        public static SystemUser GetUserProfile(string userName)
        {
            // First throws InvalidOperationException when no user has this name.
            return GetAllUsers().First(u => u.UserName == userName);
        }

        public static void LogInCurrentUser(string userName)
        {
            // Repeated logins on one day keep the first LogInTime.
            if (!GetToday(userName).Any())
                RepositoryFactory.GetRepository<UserAttendanceDay>().Add(new UserAttendanceDay { UserName = userName, LogInTime = DateTime.Now });
        }

        public static void LogOutCurrentUser(string userName)
        {
            foreach (var day in GetToday(userName))
            {
                day.LogOutTime = DateTime.Now;
                UpdateAttendanceDay(day);
            }
        }

        public static List<UserAttendanceDay> GetAllAttendanceDays()
        {
            return RepositoryFactory.GetRepository<UserAttendanceDay>().GetAll();
        }

        public static void UpdateAttendanceDay(UserAttendanceDay day)
        {
            RepositoryFactory.GetRepository<UserAttendanceDay>().Update(day);
        }

        private static IEnumerable<UserAttendanceDay> GetToday(string userName)
        {
            return GetAllAttendanceDays().Where(d => d.UserName == userName && d.LogInTime.Date == DateTime.Today);
        }

        /// <summary>
        /// With no hash, Rfc2898DeriveBytes draws a random 16-byte salt. With a hash, its first 24
        /// characters, the Base64 of a 16-byte salt, are decoded and reused. Either way the output
        /// is 24 salt characters followed by 44 characters for 32 derived bytes, 68 in all, so the
        /// same password and salt give the same string.
        /// </summary>
        private static string Hash(string password, string hash = null)
        {
            using (var kdf = hash == null ? new Rfc2898DeriveBytes(password ?? "", 16, 10000) : new Rfc2898DeriveBytes(password ?? "", Convert.FromBase64String(hash.Remove(24)), 10000))
                return Convert.ToBase64String(kdf.Salt) + Convert.ToBase64String(kdf.GetBytes(32));
        }
    }
}
