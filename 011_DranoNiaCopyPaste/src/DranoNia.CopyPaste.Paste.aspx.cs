namespace DranoNia.CopyPaste
{
    using System;
    using System.Web.UI;
    using Microsoft.SharePoint;

    ///<summary>
    /// This page adds a copy of the item that the copy-paste cookie remembers, its file's name and
    /// content, to the list of the current web that its listid query value names, and returns to the
    /// page it came from (Source).
    ///</summary>
    public class Paste : Page
    {
        // Inherit docs from base class
        protected override void OnLoad(EventArgs e)
        {
            var cookie = Request.Cookies["DranoNia.CopyPaste"];
            using (var sourceSite = new SPSite(cookie["siteurl"]))
            using (var sourceWeb = sourceSite.OpenWeb(new Guid(cookie["webid"])))
            {
                var file = sourceWeb.Lists[new Guid(cookie["listid"])].GetItemById(int.Parse(cookie["itemid"])).File;
                var targetList = SPContext.Current.Web.Lists[new Guid(Request.QueryString["listid"])];
                targetList.RootFolder.Files.Add(file.Name, file.OpenBinary());
            }
            Response.Redirect(Request.QueryString["Source"]);
        }
    }
}
