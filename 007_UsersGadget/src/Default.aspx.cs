/*
 * Rewrites the request path to the application root so MVC routing can handle a request for this
 * page, then restores the original path.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace UsersGadget
{
    public class _Default : System.Web.UI.Page
    {
        public void Page_Load(object sender, EventArgs e)
        {
            string originalPath = Request.Path;

            HttpContext.Current.RewritePath(Request.ApplicationPath, false);

            IHttpHandler httpHandler = new MvcHttpHandler();

            httpHandler.ProcessRequest(HttpContext.Current);

            HttpContext.Current.RewritePath(originalPath, false);
        }
    }
}
