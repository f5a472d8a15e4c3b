// Stand-in for SharePoint's SPWeb: a web of the site description, with its lists and the current
// user's permissions on it.
using System;
using System.Linq;
using System.Web;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    public class SPWeb : IDisposable
    {
        private readonly SPSite site;
        private readonly XElement web;

        internal SPWeb(SPSite site, XElement web)
        {
            this.site = site;
            this.web = web;
        }

        // The web's path on the site, without a closing slash: "" for the top web.
        internal static string PathOf(XElement web) => ((string)web.Attribute("url")).TrimEnd('/');

        public Guid ID => (Guid?)web.Attribute("id") ?? Guid.Empty;

        public string Title => (string)web.Attribute("title");

        public string Url => site.Url + PathOf(web);

        public SPListCollection Lists => new SPListCollection(web.Elements("list").Select(list => new SPList(list)));

        // Returns when the current user holds every one of the permissions on this web. Otherwise it
        // throws UnauthorizedAccessException, or, while the site catches access denied, ends the
        // request as denied.
        public void CheckPermissions(SPBasePermissions permissions)
        {
            string held = (string)web.Attribute("permissions");
            if (!string.IsNullOrEmpty(held) &&
                ((SPBasePermissions)Enum.Parse(typeof(SPBasePermissions), held) & permissions) == permissions)
                return;
            if (site.CatchAccessDeniedException)
                throw new HttpException(401, "Access denied.");
            throw new UnauthorizedAccessException();
        }

        public void Dispose()
        {
        }
    }
}
