// Does SharePoint's part for a field's settings on the stand-in site (_layouts/fldedit.aspx?List={list
// id}&Field={internal name}, or &Type={type} for a new field): the type's FieldEditorUserControl, given
// the field; saving lets it save to the field, then adds the new field or updates the existing one.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;

namespace SharePointStandIn
{
    public class FieldSettingsPage : Page
    {
        protected TextBox FieldTitle;
        protected PlaceHolder EditorHolder;
        private IFieldEditor editor;
        private SPField field;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            field = SPContext.Current.List.Fields[Request.QueryString["Field"]];
            Control control = LoadControl(FieldTypes.Setting(field?.TypeAsString ?? Request.QueryString["Type"], "FieldEditorUserControl"));
            control.ID = "Editor";
            EditorHolder.Controls.Add(control);
            editor = (IFieldEditor)control;
            editor.InitializeWithField(field);
            FieldTitle.Visible = field == null;
        }

        protected void SaveClick(object sender, EventArgs e)
        {
            SPList list = SPContext.Current.List;
            string type = Request.QueryString["Type"];
            bool isNewField = field == null;
            if (isNewField)
                field = (SPField)Activator.CreateInstance(FieldTypes.Class(type), list.Fields, type, FieldTitle.Text);
            editor.OnSaveChange(field, isNewField);
            if (isNewField)
                list.Fields.Add(field);
            else
                field.Update();
            Response.Redirect(string.Format("{0}/_layouts/fldedit.aspx?List={1}&Field={2}", SPContext.Current.Web.Url, list.ID, field.InternalName));
        }
    }
}
