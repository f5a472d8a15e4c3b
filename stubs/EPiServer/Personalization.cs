// Stand-in for EPiServer's user profile: a user's subscribed pages come from the membership provider's configuration.
using System.Web.Security;
using EPiServer.Security;

namespace EPiServer.Personalization
{
    /// <summary>
    /// Has no Save, unlike EPiServer's profile: each Get reads the provider's configuration afresh.
    /// </summary>
    public class EPiServerProfile
    {
        private EPiServerProfile(string userName)
        {
            SubscriptionInfo = new SubscriptionInfo(((ConfigMembershipProvider)Membership.Provider).GetSubscribedPages(userName));
        }

        public SubscriptionInfo SubscriptionInfo { get; private set; }

        public static EPiServerProfile Get(string userName)
        {
            return new EPiServerProfile(userName);
        }
    }

    public class SubscriptionInfo
    {
        public SubscriptionInfo(string[] subscribedPages)
        {
            SubscribedPages = subscribedPages;
        }

        public System.Collections.Generic.ICollection<string> SubscribedPages { get; private set; }
    }
}
