using System;
using System.Linq;
using System.Web;
using System.Web.Script.Services;
using System.Web.Services;
using Microsoft.SharePoint;

namespace DranoNia.AutocompleteTextField {
    /// <summary>
    /// Completes from the titles of the list whose site, web and list IDs stand before _vti_bin in the
    /// request path, as AutocompleteEditor builds it.
    /// </summary>
    [ScriptService]
    public class DranoNiaAutocompleteTextFieldService : WebService {

        [WebMethod]
        public string[] GetCompletionList(string prefixText, int count) {
            string[] sPathArray = HttpContext.Current.Request.RawUrl.Split(char.Parse("/"));
            int iServices = Array.IndexOf(sPathArray, "_vti_bin");
            using (SPSite oSite = new SPSite(new Guid(sPathArray[iServices - 3]))) {
                using (SPWeb oWeb = oSite.OpenWeb(new Guid(sPathArray[iServices - 2]))) {
                    SPList oList = oWeb.Lists[new Guid(sPathArray[iServices - 1])];
                    return oList.Items.Select(oItem => oItem.Title)
                        .Where(sTitle => sTitle != null && sTitle.StartsWith(prefixText, StringComparison.CurrentCultureIgnoreCase)).Take(count).ToArray();
                }
            }
        }
    }
}
