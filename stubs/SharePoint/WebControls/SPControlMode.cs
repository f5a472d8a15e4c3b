// Stand-in for SharePoint's SPControlMode: the mode of a list form and of the field controls on it.
namespace Microsoft.SharePoint.WebControls
{
    public enum SPControlMode
    {
        Invalid,
        Display,
        Edit,
        New
    }
}
