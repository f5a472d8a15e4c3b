// Stand-in for SharePoint's BaseFieldControl: shows a field of the form's item (SPContext), in display mode
// its value, else the rendering template that DefaultTemplateName names among _CONTROLTEMPLATES/*.ascx.
using System.IO;
using System.Web;
using System.Web.UI;

namespace Microsoft.SharePoint.WebControls
{
    public class BaseFieldControl : Control
    {
        public string FieldName { get; set; }

        public SPControlMode ControlMode { get; set; }

        public short TabIndex { get; set; }

        public SPField Field => SPContext.Current.List?.Fields[FieldName];

        public virtual object Value { get; set; }

        protected TemplateContainer TemplateContainer { get; private set; }

        protected virtual string DefaultTemplateName => null;

        // In time for the posted values.
        protected override void OnLoad(System.EventArgs e)
        {
            EnsureChildControls();
            base.OnLoad(e);
        }

        protected override void CreateChildControls()
        {
            if (ControlMode == SPControlMode.Display)
            {
                Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(SPContext.Current.ListItem?[FieldName])));
                return;
            }
            Controls.Add(TemplateContainer = new TemplateContainer());
            foreach (string file in Directory.GetFiles(HttpRuntime.AppDomainAppPath + "_CONTROLTEMPLATES", "*.ascx"))
                if (Page.LoadControl("~/_CONTROLTEMPLATES/" + Path.GetFileName(file)).FindControl(DefaultTemplateName) is RenderingTemplate template)
                {
                    template.Template.InstantiateIn(TemplateContainer);
                    return;
                }
        }
    }
}
