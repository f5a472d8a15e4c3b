using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;

namespace RENDALIN.AutoComplete
{
    /// <summary>
    /// Hidden from the toolbox; rendering uses the default WebPart path, since nothing is
    /// overridden.
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class AutoComplete : WebPart
    {
        // Visual Studio might automatically update this path when you change the Visual Web Part project item.
        private const string _ascxPath = @"~/_CONTROLTEMPLATES/RENDALIN/AutoComplete/AutoCompleteUserControl.ascx";

        protected override void CreateChildControls()
        {
            // Adding to Controls lets the template take part in postback and view state.
            Control control = Page.LoadControl(_ascxPath);
            Controls.Add(control);
        }
    }
}
