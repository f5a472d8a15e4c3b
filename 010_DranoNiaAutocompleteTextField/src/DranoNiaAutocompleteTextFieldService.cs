using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Services;
using System.Web.Services;
using Microsoft.SharePoint;

namespace DranoNia.AutocompleteTextField {
    /// <summary>
    /// Completes the field's box from the titles of a list's items; the list is the one whose site, web
    /// and list IDs stand before _vti_bin in the request path, as AutocompleteEditor builds it.
    /// </summary>
    [ScriptService]
    public class DranoNiaAutocompleteTextFieldService : WebService {

        [WebMethod]
        public string[] GetCompletionList(string prefixText, int count) {
            string[] sPathArray = HttpContext.Current.Request.RawUrl.Split(char.Parse("/"));
            int iServices = Array.IndexOf(sPathArray, "_vti_bin");
            List<string> completions = new List<string>();
            using (SPSite oSite = new SPSite(new Guid(sPathArray[iServices - 3]))) {
                using (SPWeb oWeb = oSite.OpenWeb(new Guid(sPathArray[iServices - 2]))) {
                    foreach (SPListItem oItem in oWeb.Lists[new Guid(sPathArray[iServices - 1])].Items) {
                        if (completions.Count < count && oItem.Title.StartsWith(prefixText, StringComparison.CurrentCultureIgnoreCase)) {
                            completions.Add(oItem.Title);
                        }
                    }
                }
            }
            return completions.ToArray();
        }
    }
}
