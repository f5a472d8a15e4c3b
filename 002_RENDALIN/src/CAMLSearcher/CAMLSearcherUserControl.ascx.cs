using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;

namespace RENDALIN.CAMLSearcher
{
    public class CAMLSearcherUserControl : UserControl
    {
        /// <summary>
        /// Runs on every request, postbacks included; any data binding added here needs an
        /// IsPostBack check.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
