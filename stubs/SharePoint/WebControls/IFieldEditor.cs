// Stand-in for SharePoint's IFieldEditor: a field type's settings control (SharePointStandIn.FieldSettingsPage).
namespace Microsoft.SharePoint.WebControls
{
    public interface IFieldEditor
    {
        bool DisplayAsNewSection { get; }

        // Null for a new field.
        void InitializeWithField(SPField field);

        void OnSaveChange(SPField field, bool isNewField);
    }
}
