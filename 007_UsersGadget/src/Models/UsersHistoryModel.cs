/*
 * Holds the data types behind the gadget. SettingsBase carries the four display settings shared by
 * stored Settings and by the view model. UsersHistoryModel adds the list of history points that
 * the Index view renders. Each UsersHistoryInformation is one dated snapshot of total users,
 * subscribers and per-role counts, written by the scheduled job or by the test-data generator.
 */
using System;

namespace UsersGadget.Models
{
    public class SettingsBase
    {
        private int _height;
        /// <summary>
        /// Holds a single role name; LoadSettings defaults it to the first role returned by the
        /// role provider.
        /// </summary>
        private string _rolesToShow;
        private bool _showUserInformation;
        private bool _showSubscriberInformation;

        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public string RoleToShow
        {
            get { return _rolesToShow; }
            set { _rolesToShow = value; }
        }

        public bool ShowUserInformation
        {
            get { return _showUserInformation; }
            set { _showUserInformation = value; }
        }

        public bool ShowSubscriberInformation
        {
            get { return _showSubscriberInformation; }
            set { _showSubscriberInformation = value; }
        }
    }

    public class UsersHistoryModel : SettingsBase
    {
        private System.Collections.Generic.IList<UsersHistoryInformation> _usersHistory;

        public System.Collections.Generic.IList<UsersHistoryInformation> UsersHistory
        {
            get { return _usersHistory; }
            set { _usersHistory = value; }
        }
    }

    public class UsersHistoryInformation
    {
        private DateTime _date;
        /// <summary>
        /// Total number of membership users at Date.
        /// </summary>
        private int _count;
        /// <summary>
        /// Number of users with at least one page subscription, which is never more than Count in
        /// generated data.
        /// </summary>
        private int _subscriberCount;
        /// <summary>
        /// One entry per role that existed when the point was recorded.
        /// </summary>
        private System.Collections.Generic.List<RoleInformation> _roles;

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        public int SubscriberCount
        {
            get { return _subscriberCount; }
            set { _subscriberCount = value; }
        }

        public System.Collections.Generic.List<RoleInformation> Roles
        {
            get { return _roles; }
            set { _roles = value; }
        }
    }

    public class RoleInformation
    {
        private string _name;
        private int _count;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }
    }
}
