using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;

namespace RENDALIN.CAMLSearcher
{
    /// <summary>
    /// Hidden from the toolbox; all markup and query UI live in the loaded user control.
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class CAMLSearcher : WebPart
    {
        // Visual Studio might automatically update this path when you change the Visual Web Part project item.
        private const string _ascxPath = @"~/_CONTROLTEMPLATES/RENDALIN/CAMLSearcher/CAMLSearcherUserControl.ascx";

        protected override void CreateChildControls()
        {
            // Loading here, not in the constructor, ensures Page is set before LoadControl is
            // called.
            Control control = Page.LoadControl(_ascxPath);
            Controls.Add(control);

            base.CreateChildControls();
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
        }
    }
}
