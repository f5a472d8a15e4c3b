// Stand-in for SharePoint's SPControlMode: the mode of a list form and its field controls.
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
