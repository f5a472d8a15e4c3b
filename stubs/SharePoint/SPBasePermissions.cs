// Stand-in for SharePoint's SPBasePermissions: the permissions that the site description grants the
// current user on a web, by these names.
using System;

namespace Microsoft.SharePoint
{
    [Flags]
    public enum SPBasePermissions
    {
        ManageLists = 1,
        ManageWeb = 2,
        ManageSubwebs = 4,
        ManagePermissions = 8
    }
}
