// Stand-in for EPiServer's membership and role providers: users, their subscribed pages and the roles
// come from the providers' attributes in the site's web.config.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web.Security;

namespace EPiServer.Security
{
    internal static class ConfigList
    {
        // Each attribute beside name and type: a user (or role) and its comma-separated values.
        public static Dictionary<string, string[]> Read(NameValueCollection config)
        {
            // Keys are compared with case here, so a user or role written in another case is not
            // found, whereas ASP.NET's SQL providers ignore case.
            return config.AllKeys.ToDictionary(key => key, key => config[key].Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }

    /// <summary>
    /// Users as attributes of the provider: user name = ids of the pages the user subscribes to.
    /// </summary>
    public class ConfigMembershipProvider : MembershipProvider
    {
        private Dictionary<string, string[]> _users;

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(name, config);
            _users = ConfigList.Read(config);
        }

        public string[] GetSubscribedPages(string userName)
        {
            return _users[userName];
        }

        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
        {
            var users = new MembershipUserCollection();
            foreach (var name in _users.Keys.Skip(pageIndex * pageSize).Take(pageSize))
            {
                users.Add(new MembershipUser(Name, name, name, null, null, null, true, false, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue));
            }
            totalRecords = _users.Count;
            return users;
        }

        public override string ApplicationName { get; set; }
        /// <summary>
        /// These fixed settings allow any password in clear text, unlike SqlMembershipProvider's
        /// defaults of hashed passwords at least seven characters long.
        /// </summary>
        public override bool EnablePasswordReset => false;
        public override bool EnablePasswordRetrieval => false;
        public override int MaxInvalidPasswordAttempts => 0;
        public override int MinRequiredNonAlphanumericCharacters => 0;
        public override int MinRequiredPasswordLength => 0;
        public override int PasswordAttemptWindow => 0;
        public override MembershipPasswordFormat PasswordFormat => MembershipPasswordFormat.Clear;
        public override string PasswordStrengthRegularExpression => null;
        public override bool RequiresQuestionAndAnswer => false;
        public override bool RequiresUniqueEmail => false;
        /// <summary>
        /// Every member from here on throws NotSupportedException, ValidateUser and GetUser
        /// included, so passwords cannot be checked through this provider.
        /// </summary>
        public override bool ChangePassword(string username, string oldPassword, string newPassword) => throw new NotSupportedException();
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) => throw new NotSupportedException();
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status) => throw new NotSupportedException();
        public override bool DeleteUser(string username, bool deleteAllRelatedData) => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override int GetNumberOfUsersOnline() => throw new NotSupportedException();
        public override string GetPassword(string username, string answer) => throw new NotSupportedException();
        public override MembershipUser GetUser(string username, bool userIsOnline) => throw new NotSupportedException();
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) => throw new NotSupportedException();
        public override string GetUserNameByEmail(string email) => throw new NotSupportedException();
        public override string ResetPassword(string username, string answer) => throw new NotSupportedException();
        public override bool UnlockUser(string userName) => throw new NotSupportedException();
        public override void UpdateUser(MembershipUser user) => throw new NotSupportedException();
        public override bool ValidateUser(string username, string password) => throw new NotSupportedException();
    }

    /// <summary>
    /// Roles as attributes of the provider: role name = names of its users.
    /// </summary>
    public class ConfigRoleProvider : RoleProvider
    {
        private Dictionary<string, string[]> _roles;

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(name, config);
            _roles = ConfigList.Read(config);
        }

        public override string[] GetAllRoles()
        {
            return _roles.Keys.ToArray();
        }

        public override string[] GetUsersInRole(string roleName)
        {
            // An unknown role throws KeyNotFoundException, where SqlRoleProvider throws
            // ProviderException.
            return _roles[roleName];
        }

        public override string ApplicationName { get; set; }
        /// <summary>
        /// Every member from here on throws NotSupportedException, so IsUserInRole and
        /// GetRolesForUser give no answer.
        /// </summary>
        public override void AddUsersToRoles(string[] usernames, string[] roleNames) => throw new NotSupportedException();
        public override void CreateRole(string roleName) => throw new NotSupportedException();
        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole) => throw new NotSupportedException();
        public override string[] FindUsersInRole(string roleName, string usernameToMatch) => throw new NotSupportedException();
        public override string[] GetRolesForUser(string username) => throw new NotSupportedException();
        public override bool IsUserInRole(string username, string roleName) => throw new NotSupportedException();
        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames) => throw new NotSupportedException();
        public override bool RoleExists(string roleName) => throw new NotSupportedException();
    }
}
