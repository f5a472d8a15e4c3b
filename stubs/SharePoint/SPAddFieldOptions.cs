// Stand-in for SharePoint's SPAddFieldOptions: how a field is added to a list.
namespace Microsoft.SharePoint
{
    public enum SPAddFieldOptions
    {
        Default = 0
    }
}
