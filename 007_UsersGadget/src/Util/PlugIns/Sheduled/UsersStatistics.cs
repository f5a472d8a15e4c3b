/*
 * Records one history point each time it runs as a scheduled job: the total user count, the number
 * of users with page subscriptions, and the member count of each role. It saves the point to the
 * same store the gadget reads.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web.Security;
using EPiServer.PlugIn;
using EPiServer;
using System.Security.Principal;
using EPiServer.Security;
using EPiServer.Data.Dynamic;
using UsersGadget.Models;
using EPiServer.Personalization;

namespace UsersGadget.Util.PlugIns.Sheduled
{
    [ScheduledPlugIn(DisplayName = "Save users statistics",
                   Description = "This schduled job generate history points for users information")]
    public class UsersStatistics
    {
        public static string Execute()
        {
            DynamicDataStore<UsersHistoryInformation> store = DynamicDataStore<UsersHistoryInformation>.CreateStore(false);

            int totalRecords;

            // Only the out total is used; a page of size one is requested so that few users are
            // loaded just to get the count.
            Membership.GetAllUsers(1, 1, out totalRecords);

            var _historyInformation = new UsersHistoryInformation();

            _historyInformation.Count = totalRecords;
            _historyInformation.Date = DateTime.Now;
            _historyInformation.SubscriberCount = GetNumberOfSubscribers();
            _historyInformation.Roles = GetRolesInformation();

            store.Save(_historyInformation);

            // The returned string appears as the job's status message.
            return "Job finished";
        }

        private static List<RoleInformation> GetRolesInformation()
        {
            var _roleInformation = new List<RoleInformation>();

            foreach(var role in Roles.GetAllRoles())
            {
                var _roleInfo = new RoleInformation();

                _roleInfo.Name = role;
                // Counts the user names the role provider returns for this role.
                _roleInfo.Count = Roles.GetUsersInRole(role).Count();

                _roleInformation.Add(_roleInfo);
            }

            return _roleInformation;
        }

        private static int GetNumberOfSubscribers()
        {
            int _numberOfSubscribers = 0;

            // Loads every user and that user's profile, so the cost grows with the size of the
            // user base.
            var _users = Membership.GetAllUsers();
            foreach (MembershipUser member in _users)
            {
                EPiServerProfile epiProfile = EPiServerProfile.Get(member.UserName);
                // A user counts once, however many pages they subscribe to.
                if (epiProfile.SubscriptionInfo.SubscribedPages.Count > 0)
                {
                    _numberOfSubscribers++;
                }
            }

            return _numberOfSubscribers;
        }
    }
}
