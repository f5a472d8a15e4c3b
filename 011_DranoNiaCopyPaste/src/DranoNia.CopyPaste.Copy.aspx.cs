namespace DranoNia.CopyPaste
{
    using System;
    using System.Web;
    using System.Web.UI;
    using Microsoft.SharePoint;

    ///<summary>
    /// This page remembers a document library item, the one that its List and ID query values name, in
    /// the copy-paste cookie that the paste menu reads, and returns to the page it came from (Source).
    ///</summary>
    public class Copy : Page
    {
        // Inherit docs from base class
        protected override void OnLoad(EventArgs e)
        {
            var cookie = new HttpCookie("DranoNia.CopyPaste");
            cookie["siteurl"] = SPContext.Current.Site.Url;
            cookie["webid"] = SPContext.Current.Web.ID.ToString();
            cookie["listid"] = SPContext.Current.List.ID.ToString();
            cookie["itemid"] = Request.QueryString["ID"];
            Response.Cookies.Add(cookie);
            Response.Redirect(Request.QueryString["Source"]);
        }
    }
}
