// Stand-in for SharePoint's RenderingTemplate: a named template of a control template (.ascx) file of the
// site, that a field control (BaseFieldControl) instantiates in its TemplateContainer.
using System.Web.UI;

namespace Microsoft.SharePoint.WebControls
{
    [ParseChildren(true)]
    public class RenderingTemplate : Control
    {
        public ITemplate Template { get; set; }
    }
}
