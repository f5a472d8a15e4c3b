// Stand-in for the AjaxControlToolkit's AutoCompleteExtender: gives the text box that TargetControlID
// names a list of completions, which the browser script AutoComplete.js asks ServicePath's
// ServiceMethod for as the user types. BehaviorID and Animations are carried to the page, not animated.
using System.IO;
using System.Web.Script.Serialization;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class AutoCompleteExtender : Control
    {
        public string TargetControlID { get; set; }

        public string ServicePath { get; set; }

        public string ServiceMethod { get; set; }

        public int CompletionInterval { get; set; }

        public int CompletionSetCount { get; set; }

        public int MinimumPrefixLength { get; set; }

        public string DelimiterCharacters { get; set; }

        public string BehaviorID { get; set; }

        public string Animations { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            using (StreamReader script = new StreamReader(typeof(AutoCompleteExtender).Assembly.GetManifestResourceStream("AutoComplete.js")))
                Page.ClientScript.RegisterClientScriptBlock(typeof(AutoCompleteExtender), "AutoComplete", script.ReadToEnd(), true);
            var settings = new
            {
                id = BehaviorID ?? ClientID, target = NamingContainer.FindControl(TargetControlID).ClientID,
                servicePath = ServicePath, serviceMethod = ServiceMethod, completionInterval = CompletionInterval,
                completionSetCount = CompletionSetCount, minimumPrefixLength = MinimumPrefixLength,
                delimiterCharacters = DelimiterCharacters ?? "", animations = Animations
            };
            Page.ClientScript.RegisterStartupScript(typeof(AutoCompleteExtender), ClientID,
                "AutoCompleteExtender(" + new JavaScriptSerializer().Serialize(settings) + ");", true);
        }
    }
}
