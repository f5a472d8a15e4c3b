using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;

namespace RENDALIN.JavascriptOMWebPart
{
    /// <summary>
    /// Code-behind for the client-side template; nothing runs on the server yet.
    /// </summary>
    public class JavascriptOMWebPartUserControl : UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
