// Stand-in for SharePoint's MenuItemTemplate: a menu entry leading to a URL, rendered as a plain HTML
// list item by the menu that holds it (SharePointStandIn.Menu). The URL is written as it is.
using System.Web;
using System.Web.UI;

namespace Microsoft.SharePoint.WebControls
{
    public class MenuItemTemplate : Control
    {
        public string Text { get; set; }

        public string Description { get; set; }

        public string ImageUrl { get; set; }

        public string ClientOnClickNavigateUrl { get; set; }

        public int Sequence { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<li title=\"{0}\"><a href=\"{1}\"><img src=\"{2}\" alt=\"\" />{3}</a></li>",
                HttpUtility.HtmlAttributeEncode(Description), ClientOnClickNavigateUrl,
                HttpUtility.HtmlAttributeEncode(ImageUrl), HttpUtility.HtmlEncode(Text));
        }
    }
}
