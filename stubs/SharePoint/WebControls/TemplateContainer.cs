// Stand-in for SharePoint's TemplateContainer: holds a field control's rendering template.
using System.Web.UI;

namespace Microsoft.SharePoint.WebControls
{
    public class TemplateContainer : Control, INamingContainer
    {
    }
}
