// Stand-in for EPiServer's scheduled jobs: the attribute that names a job, and the scheduler's admin page
// (ScheduledJobs.axd) that lists the site's jobs and starts one by hand.
using System;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Compilation;

namespace EPiServer.PlugIn
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ScheduledPlugInAttribute : Attribute
    {
        public string DisplayName { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// GET lists the [ScheduledPlugIn] jobs; POST job=type name calls the job's static Execute and shows its message.
    /// </summary>
    public class ScheduledJobsHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            var response = context.Response;
            response.Write("<html><body>");
            var plugIns = BuildManager.GetReferencedAssemblies().Cast<Assembly>()
                .Where(assembly => assembly.GetReferencedAssemblies().Any(name => name.Name == "EPiServer"))
                .SelectMany(assembly => assembly.GetTypes())
                .Where(type => type.IsDefined(typeof(ScheduledPlugInAttribute), false));
            foreach (var type in plugIns)
            {
                var plugIn = (ScheduledPlugInAttribute)type.GetCustomAttributes(typeof(ScheduledPlugInAttribute), false)[0];
                response.Write(string.Format("<form method=\"post\"><h3>{0}</h3><p>{1}</p><input type=\"hidden\" name=\"job\" value=\"{2}\" /><input type=\"submit\" value=\"Start manually\" /></form>",
                    HttpUtility.HtmlEncode(plugIn.DisplayName), HttpUtility.HtmlEncode(plugIn.Description), type.FullName));
                if (context.Request.HttpMethod == "POST" && context.Request.Form["job"] == type.FullName)
                {
                    response.Write("<p class=\"message\">" + HttpUtility.HtmlEncode(type.GetMethod("Execute").Invoke(null, null)) + "</p>");
                }
            }
            response.Write("</body></html>");
        }
    }
}
