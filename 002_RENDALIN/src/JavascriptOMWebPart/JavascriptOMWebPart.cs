using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;

namespace RENDALIN.JavascriptOMWebPart
{
    /// <summary>
    /// Hidden from the toolbox; the part is added through the web part gallery and renders only the
    /// loaded user control.
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class JavascriptOMWebPart : WebPart
    {
        // Visual Studio might automatically update this path when you change the Visual Web Part project item.
        private const string _ascxPath = @"~/_CONTROLTEMPLATES/RENDALIN/JavascriptOMWebPart/JavascriptOMWebPartUserControl.ascx";

        public JavascriptOMWebPart()
        {
        }

        protected override void CreateChildControls()
        {
            // The path must match the deployed template location, or LoadControl throws when the
            // part is created.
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
