/*
 * Code-behind for the JavascriptOMWebPart user control; its Page_Load does no work.
 */
using System;
using System.Web.UI;

namespace RENDALIN.JavascriptOMWebPart
{
    public class JavascriptOMWebPartUserControl : UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
