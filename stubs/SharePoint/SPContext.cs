// Stand-in for SharePoint's SPContext: the site and web of the current request, opened for it by
// SharePointStandIn.SiteModule.
using System;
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

        // The list of a list's page: the list of the current web that the page's List query value names.
        public SPList List => HttpContext.Current.Request.QueryString["List"] is string id ? Web.Lists[new Guid(id)] : null;

        // The item of that list that the page's ID query value names.
        public SPListItem ListItem => List?.Items.Find(item => item.ID.ToString() == HttpContext.Current.Request.QueryString["ID"]);
    }
}
