using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace UsersGadget
{
    public class MvcApplication : System.Web.HttpApplication
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handlers bypass MVC routing.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // MapRoute takes the following parameters, in order:
            //  (1) Route name (should be unique)
            //  (2) URL with parameters
            //  (3) Parameter defaults
            routes.MapRoute(
                "Default",
                "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = "" }
            );

        }

        protected void Application_Start()
        {
            RegisterRoutes(RouteTable.Routes);
        }
    }
}
