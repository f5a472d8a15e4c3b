// Stand-in for SharePoint's IFieldEditor: the editor control of a field type's settings, which the
// field settings page (SharePointStandIn.FieldSettingsPage) initialises with the field and saves from.
namespace Microsoft.SharePoint.WebControls
{
    public interface IFieldEditor
    {
        bool DisplayAsNewSection { get; }

        // The field, or null for a new field.
        void InitializeWithField(SPField field);

        void OnSaveChange(SPField field, bool isNewField);
    }
}
