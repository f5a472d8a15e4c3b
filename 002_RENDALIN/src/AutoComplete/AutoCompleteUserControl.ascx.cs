/*
 * Code-behind for the AutoComplete user control; Page_Load does no work.
 */
using System;
using System.Web.UI;

namespace RENDALIN.AutoComplete
{
    public class AutoCompleteUserControl : UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
