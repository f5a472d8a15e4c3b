// Does SharePoint's part for each request on the stand-in site: opens the site at the request's
// address, makes the web that the request's path lies in the current web (SPContext.Current), and
// serves the pages under a web's path from the site's folder, as SharePoint serves every web.
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using Microsoft.SharePoint;

namespace SharePointStandIn
{
    public class SiteModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.BeginRequest += BeginRequest;
            application.PostMapRequestHandler += PostMapRequestHandler;
        }

        public void Dispose()
        {
        }

        private static void BeginRequest(object sender, EventArgs e)
        {
            HttpContext http = ((HttpApplication)sender).Context;
            SPSite site = new SPSite(http.Request.Url.GetLeftPart(UriPartial.Authority));
            SPWeb web = site.WebAt(http.Request.Path);
            http.Items[typeof(SPContext)] = new SPContext(site, web);
            int webPathLength = web.Url.Length - site.Url.Length;
            if (webPathLength > 0)
                http.RewritePath(http.Request.Path.Substring(webPathLength), null, http.Request.QueryString.ToString());
            // Any path's _vti_bin services are the site's; RawUrl keeps the path.
            Match service = Regex.Match(http.Request.Path, "/_vti_bin/[^/]+\\.asmx", RegexOptions.IgnoreCase);
            if (service.Success)
                http.RewritePath(service.Value, http.Request.Path.Substring(service.Index + service.Length), http.Request.QueryString.ToString());
        }

        // Once the page under a web's path is found in the site's folder, the page's path is the web's
        // again, as SharePoint keeps it (Request.Url, the form's action). Other files are served from the
        // site's folder.
        private static void PostMapRequestHandler(object sender, EventArgs e)
        {
            HttpContext http = ((HttpApplication)sender).Context;
            SPContext context = SPContext.Current;
            if (http.Handler is Page)
                http.RewritePath(context.Web.Url.Substring(context.Site.Url.Length) + http.Request.Path, null, http.Request.QueryString.ToString());
        }
    }
}
