// Does SharePoint's part for a list item's form on the stand-in site (_layouts/listform.aspx?List={list
// id}&ID={item id}&Mode=New, Edit or Display): each field's FieldRenderingControl in the mode, with the
// item's values in Edit; saving writes their values to the item (a new one for New).
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;

namespace SharePointStandIn
{
    public class ListFormPage : Page
    {
        protected PlaceHolder FieldControls;
        protected Button Save;
        private readonly List<BaseFieldControl> controls = new List<BaseFieldControl>();
        private SPControlMode mode;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            mode = (SPControlMode)Enum.Parse(typeof(SPControlMode), Request.QueryString["Mode"]);
            foreach (SPField field in SPContext.Current.List.Fields)
            {
                BaseFieldControl control = field.FieldRenderingControl;
                control.ID = field.InternalName;
                control.ControlMode = mode;
                FieldControls.Controls.Add(new LiteralControl("<p>" + HttpUtility.HtmlEncode(field.Title) + ": "));
                FieldControls.Controls.Add(control);
                controls.Add(control);
            }
            Save.Visible = mode != SPControlMode.Display;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!IsPostBack && mode == SPControlMode.Edit)
                foreach (BaseFieldControl control in controls)
                    control.Value = SPContext.Current.ListItem[control.FieldName];
        }

        protected void SaveClick(object sender, EventArgs e)
        {
            SPListItem item = SPContext.Current.ListItem ?? SPContext.Current.List.AddItem();
            foreach (BaseFieldControl control in controls)
                item[control.FieldName] = control.Value;
            Response.Redirect(string.Format("{0}/_layouts/listform.aspx?List={1}&ID={2}&Mode=Display",
                SPContext.Current.Web.Url, SPContext.Current.List.ID, item.ID));
        }
    }
}
