// Stand-in for the AjaxControlToolkit's AutoCompleteExtender: hands its settings to its browser script
// (AutoComplete.js); BehaviorID and Animations are carried, not animated.
using System;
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

        /// <summary>
        /// Unset, the interval, set count and prefix length are 0 here, whereas the toolkit
        /// defaults them to 1000 ms, 10 and 3.
        /// </summary>
        public int CompletionInterval { get; set; }

        public int CompletionSetCount { get; set; }

        public int MinimumPrefixLength { get; set; }

        public string DelimiterCharacters { get; set; }

        public string BehaviorID { get; set; }

        public string Animations { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            using (StreamReader script = new StreamReader(GetType().Assembly.GetManifestResourceStream("AutoComplete.js")))
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "AutoComplete", script.ReadToEnd(), true);
            string settings = new JavaScriptSerializer().Serialize(new
            {
                id = BehaviorID ?? ClientID, target = NamingContainer.FindControl(TargetControlID).ClientID,
                servicePath = ServicePath, serviceMethod = ServiceMethod, completionInterval = CompletionInterval,
                completionSetCount = CompletionSetCount, minimumPrefixLength = MinimumPrefixLength,
                delimiterCharacters = DelimiterCharacters ?? "", animations = Animations
            });
            Page.ClientScript.RegisterStartupScript(GetType(), ClientID, "AutoCompleteExtender(" + settings + ");", true);
        }
    }
}
