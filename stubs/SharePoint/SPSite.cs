// Stand-in for SharePoint's SPSite: the site collection that the site description file describes
// (the file that the stand-in site's SiteDescription setting names), at the URL it is opened with.
using System;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    public class SPSite : IDisposable
    {
        // Loaded once, so that the site's data lasts as long as the site runs.
        static readonly XElement description = XDocument.Load(System.IO.Path.Combine(
            HttpRuntime.AppDomainAppPath, WebConfigurationManager.AppSettings["SiteDescription"])).Root;

        public SPSite(string url)
        {
            Url = url.TrimEnd('/');
        }

        // A site opened by its id is the one site of the description, at the current request's address.
        public SPSite(Guid id) : this(HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority))
        {
        }

        public string Url { get; }

        public Guid ID => (Guid?)description.Attribute("id") ?? Guid.Empty;

        public bool CatchAccessDeniedException { get; set; } = true;

        public SPWeb OpenWeb(Guid id)
        {
            return new SPWeb(this, description.Elements("web").First(web => (Guid?)web.Attribute("id") == id));
        }

        public void Dispose()
        {
        }

        // The web that a server-relative path lies in: the one whose path is the longest that starts it.
        internal SPWeb WebAt(string path)
        {
            return description.Elements("web")
                .Where(web => (path + "/").StartsWith(SPWeb.PathOf(web) + "/", StringComparison.OrdinalIgnoreCase))
                .Select(web => new SPWeb(this, web))
                .OrderBy(web => web.Url.Length).Last();
        }
    }
}
