/*
 * Code-behind for the CAMLSearcher user control; its Page_Load does no work.
 */
using System;
using System.Web.UI;

namespace RENDALIN.CAMLSearcher
{
    public class CAMLSearcherUserControl : UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
