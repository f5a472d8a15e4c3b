// Stand-in for SharePoint's TemplateContainer: holds the controls of a field control's rendering
// template, under their own IDs.
using System.Web.UI;

namespace Microsoft.SharePoint.WebControls
{
    public class TemplateContainer : Control, INamingContainer
    {
    }
}
