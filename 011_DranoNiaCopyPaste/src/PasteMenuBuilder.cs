using System.Web.UI.WebControls;

namespace DranoNia.CopyPaste
{
    using System;
    using System.Web;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.WebControls;

    ///<summary>
    /// This class draws the paste menu.
    ///</summary>
    public class PasteMenuBuilder : WebControl
    {
      
            // Inherit docs from base class
            protected override void CreateChildControls()
            {
                // Is there a copy-paste cookie on this request?
                var cookie = HttpContext.Current.Request.Cookies["DranoNia.CopyPaste"];

                if (cookie != null)
                {
                    // Only do paste when in document library
                    if (SPContext.Current.List != null)
                    {
                        // Open the site and get hold of the necessary library objects
                        using var sourceSite = new SPSite(cookie["siteurl"]);
                        // The using declarations dispose sourceWeb before sourceSite, and only at
                        // the end of the method, so the list and item stay usable for the menu
                        // text below.
                        using var sourceWeb = sourceSite.OpenWeb(new Guid(cookie["webid"]));
                        var sourceList = sourceWeb.Lists[new Guid(cookie["listid"])];
                        // A missing or malformed cookie value makes the Guid constructor or
                        // int.Parse throw here.
                        var libraryItem = sourceList.GetItemById(int.Parse(cookie["itemid"]));

                        // Define the menu item
                        var item = new MenuItemTemplate();
                        item.Text = string.Format("Paste {0}", libraryItem.Name);
                        item.Description = string.Format("From '{0}' in '{1}'.", sourceWeb.Title, sourceList.Title);
                        item.ImageUrl = "_layouts/images/menuuploaddocument.gif";
                        // The current page address is URL-encoded so its own query string stays
                        // inside the single Source parameter.
                        string clientScript = string.Format("{0}/_layouts/DranoNia.CopyPaste.Paste.aspx?listid={1}&amp;Source={2}",
                            SPContext.Current.Web.Url, SPContext.Current.List.ID.ToString(), HttpUtility.UrlEncode(HttpContext.Current.Request.Url.ToString()));
                        item.ClientOnClickNavigateUrl = clientScript;

                        // Add the item and exit; the using declarations clean up.
                        Controls.Add(item);
                    }
                }
            }

    }
}
