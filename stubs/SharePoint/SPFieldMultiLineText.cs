// Stand-in for SharePoint's SPFieldMultiLineText: a field of the Note type, holding text.
namespace Microsoft.SharePoint
{
    public class SPFieldMultiLineText : SPField
    {
        public SPFieldMultiLineText(SPFieldCollection fields, string fieldName) : base(fields, fieldName)
        {
        }

        public SPFieldMultiLineText(SPFieldCollection fields, string typeName, string displayName) : base(fields, typeName, displayName)
        {
        }
    }
}
