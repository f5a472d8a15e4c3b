// Stand-in for SharePoint's RenderingTemplate: a named template of the site's control templates, for
// field controls (BaseFieldControl).
using System.Web.UI;

namespace Microsoft.SharePoint.WebControls
{
    [ParseChildren(true)]
    public class RenderingTemplate : Control
    {
        public ITemplate Template { get; set; }
    }
}
