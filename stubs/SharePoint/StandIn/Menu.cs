// Does SharePoint's part for a menu on the stand-in site: renders, as a plain HTML list, the menu
// entries that the controls placed in it add, ordered by their Sequence.
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Microsoft.SharePoint.WebControls;

namespace SharePointStandIn
{
    public class Menu : Control
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<ul id=\"{0}\">", ID);
            foreach (MenuItemTemplate entry in Entries(this).OrderBy(entry => entry.Sequence))
                entry.RenderControl(writer);
            writer.Write("</ul>");
        }

        private static IEnumerable<MenuItemTemplate> Entries(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(child =>
                child is MenuItemTemplate entry ? new[] { entry } : Entries(child));
        }
    }
}
