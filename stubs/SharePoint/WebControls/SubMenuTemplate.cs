// Stand-in for SharePoint's SubMenuTemplate: a menu entry holding the entries added to its Controls,
// rendered as a plain HTML list item with a nested list.
using System.Web;
using System.Web.UI;

namespace Microsoft.SharePoint.WebControls
{
    public class SubMenuTemplate : MenuItemTemplate
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<li id=\"{0}\" title=\"{1}\"><img src=\"{2}\" alt=\"\" />{3}<ul>",
                ID, HttpUtility.HtmlAttributeEncode(Description),
                HttpUtility.HtmlAttributeEncode(ImageUrl), HttpUtility.HtmlEncode(Text));
            RenderChildren(writer);
            writer.Write("</ul></li>");
        }
    }
}
