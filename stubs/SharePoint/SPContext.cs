// Stand-in for SharePoint's SPContext: the site and web of the current request, opened for it by
// SharePointStandIn.SiteModule.
using System.Web;

namespace Microsoft.SharePoint
{
    public class SPContext
    {
        internal SPContext(SPSite site, SPWeb web)
        {
            Site = site;
            Web = web;
        }

        public static SPContext Current => (SPContext)HttpContext.Current.Items[typeof(SPContext)];

        public SPSite Site { get; }

        public SPWeb Web { get; }
    }
}
