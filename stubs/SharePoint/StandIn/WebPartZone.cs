// Does SharePoint's part for a web part zone on the stand-in site: renders each web part placed in it
// as a div holding what the part's controls render (Mono's WebPart cannot render its own frame).
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;

namespace SharePointStandIn
{
    public class WebPartZone : Control
    {
        protected override void Render(HtmlTextWriter writer)
        {
            foreach (WebPart part in Controls.OfType<WebPart>())
            {
                writer.Write("<div id=\"{0}\">", part.ClientID);
                foreach (Control control in part.Controls)
                    control.RenderControl(writer);
                writer.Write("</div>");
            }
        }
    }
}
