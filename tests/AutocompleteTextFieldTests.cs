/*
 * Drives the autocomplete text field over HTTP against one SharePointSite built from the XML
 * below, which xUnit shares across every test in the class. The tests cover the field-settings
 * page for a new field and for an existing one, the list edit form, and the completion service.
 * Each Save reads the page first and copies its hidden inputs, then posts the form. Expected
 * strings are built with the same Id and Service helpers, so they match the site's GUIDs and
 * service URLs exactly.
 */
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace FrontEnd.Tests
{
    public class AutocompleteTextFieldTests : IClassFixture<AutocompleteTextFieldTests.Site>
    {
        /// <summary>
        /// Pads n to two digits, so Id(4) gives a GUID ending in 000000000004; the ids only stay
        /// well-formed below 100.
        /// </summary>
        private static string Id(int n) => "00000000-0000-0000-0000-0000000000" + n.ToString("D2");

        private static string Service(string site, int list) => $"{site}/{Id(1)}/{Id(2)}/{Id(list)}/_vti_bin/DranoNiaAutocompleteTextFieldService.asmx";

        /// <summary>
        /// The type is prefixed with System., so P("ItemsToDisplay", "Int32", 2) yields
        /// type='System.Int32' with the value 2 as its text.
        /// </summary>
        private static string P(string name, string type, object value) => $"<property name='{name}' type='System.{type}'>{value}</property>";

        private static string Town(string properties) => $"<field name='Town' type='AutocompleteTextField' title='Town'>{properties}</field>";

        public class Site : SharePointSite
        {
            /// <summary>
            /// Towns supplies the completions, and item 4 has a name but no title. Contacts has a
            /// Town field with every setting, Notes starts empty for adding a field, and Tasks on
            /// the team web points at Towns on the home web.
            /// </summary>
            public Site() : base($@"<site id='{Id(1)}'>
              <web url='/' id='{Id(2)}' title='Home'>
                <list id='{Id(4)}' title='Towns'><item id='1' title='Amsterdam'/><item id='2' title='Antwerp'/><item id='3' title='Athens'/><item id='4' name='a.txt'/><item id='5' title='Berlin'/></list>
                <list id='{Id(5)}' title='Hidden Styles' hidden='true'/>
                <list id='{Id(6)}' title='Contacts'>{Town(P("LookUpList", "String", Service("http://x", 4)) + P("ListInterval", "Int32", 250) + P("ItemsToDisplay", "Int32", 2)
                  + P("MinimumPrefixLength", "Int32", 3) + P("EnableAnimations", "Boolean", true) + P("DelimiterCharacters", "String", ";"))}<item id='1' title='Ann' Town='Berlin'/><item id='2' title='Bob'/></list>
                <list id='{Id(7)}' title='Notes'/>
              </web>
              <web url='/team' id='{Id(3)}' title='Team'>
                <list id='{Id(8)}' title='Tasks'>{Town(P("LookUpList", "String", Service("http://x", 4)))}</list>
              </web>
            </site>")
            {
            }
        }

        private readonly Site site;

        public AutocompleteTextFieldTests(Site site)
        {
            this.site = site;
        }

        // The page after saving's redirect.
        private string Save(string path, NameValueCollection form)
        {
            form["Save"] = "Save";
            // A hidden input overwrites a caller's value of the same name, so the post carries the
            // page's own postback state.
            foreach (Match hidden in Regex.Matches(site.Get(path), "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                form[hidden.Groups[1].Value] = hidden.Groups[2].Value;
            using (WebClient client = new WebClient())
                return Encoding.UTF8.GetString(client.UploadValues(site.Url + path, form));
        }

        /// <summary>
        /// Items to display and minimum prefix length are fixed. FieldTitle is sent only when
        /// creating a field, since the URL then names a Type rather than a Field.
        /// </summary>
        private string Save(string path, string interval, string delimiters)
        {
            NameValueCollection form = new NameValueCollection
            {
                ["Editor$ListDropDownList"] = Service(site.Url, 4), ["Editor$ListIntervalTextBox"] = interval,
                ["Editor$ItemsToDisplayTextBox"] = "5", ["Editor$MinimumPrefixLengthTextBox"] = "2", ["Editor$DelimiterCharactersTextBox"] = delimiters
            };
            if (path.Contains("&Type="))
                form["FieldTitle"] = "Home Town";
            return Save(path, form);
        }

        [Fact]
        public void ANewFieldIsOfferedTheVisibleListsAChosenListOnlyItself()
        {
            // A new field on Notes is offered the non-hidden lists of this site, with the default
            // interval of 500.
            string page = site.Get($"/_layouts/fldedit.aspx?List={Id(7)}&Type=AutocompleteTextField");
            Assert.Contains($"<option value=\"{Service(site.Url, 4)}\">Towns</option>", page);
            Assert.DoesNotContain("Hidden Styles", page);
            Assert.Contains("value=\"500\" name=\"Editor$ListIntervalTextBox\"", page);
            // On the team web the stored list is the only option, labelled with its web's title
            // and disabled.
            page = site.Get($"/team/_layouts/fldedit.aspx?List={Id(8)}&Field=Town");
            Assert.Contains($"<option selected=\"selected\" value=\"{Service("http://x", 4)}\">Towns (on Home)</option>", page);
            Assert.Single(Regex.Matches(page, "<option"));
            Assert.Contains("class=\"aspNetDisabled\"", page);
        }

        [Fact]
        public void SettingsSavedForANewAndAnExistingFieldAreReadBack()
        {
            // Creating the field titled Home Town lets the next step edit it under the internal
            // name Home_x0020_Town.
            string page = Save($"/_layouts/fldedit.aspx?List={Id(7)}&Type=AutocompleteTextField", "400", ",");
            Assert.Contains($"<option selected=\"selected\" value=\"{Service(site.Url, 4)}\">Towns</option>", page);
            Assert.Contains("value=\"400\" name=\"Editor$ListIntervalTextBox\"", page);
            Assert.Contains("value=\",\" name=\"Editor$DelimiterCharactersTextBox\"", page);
            page = Save($"/_layouts/fldedit.aspx?List={Id(7)}&Field=Home_x0020_Town", "750", ";");
            Assert.Contains("value=\"750\" name=\"Editor$ListIntervalTextBox\"", page);
            Assert.Contains("value=\";\" name=\"Editor$DelimiterCharactersTextBox\"", page);
        }

        [Fact]
        public void ANonNumberInANumberBoxEndsInAFormatException()
        {
            // WebClient throws on the error status, and the response body still holds the
            // exception's type name.
            WebException e = Assert.Throws<WebException>(() => Save($"/_layouts/fldedit.aspx?List={Id(7)}&Type=AutocompleteTextField", "soon", ""));
            Assert.Contains("System.FormatException", new System.IO.StreamReader(e.Response.GetResponseStream()).ReadToEnd());
        }

        [Fact]
        public void TheEditFormHoldsTheBoxWithTheFieldsSettingsAndSavesItsValue()
        {
            string path = $"/_layouts/listform.aspx?List={Id(6)}&ID=1&Mode=Edit", page = site.Get(path);
            // The box's generated name is captured so that the post at 991 can target it; Ann's
            // Town is Berlin.
            Match box = Regex.Match(page, "<input type=\"text\" value=\"Berlin\" maxlength=\"255\" name=\"(\\w+\\$TextBox1)\"");
            Assert.True(box.Success);
            Assert.Contains("AutoCompleteExtender({\"id\":\"Town\",", page);
            Assert.Contains($"\"servicePath\":\"{Service("http://x", 4)}\","
                + "\"serviceMethod\":\"GetCompletionList\",\"completionInterval\":250,\"completionSetCount\":2,\"minimumPrefixLength\":3,"
                + "\"delimiterCharacters\":\";\",\"animations\":\"\\u003cOnShow\\u003e", page);
            Assert.Contains("$find(\\u0027Town\\u0027)._height", page);
            page = Save(path, new NameValueCollection { [box.Groups[1].Value] = "Athens" });
            Assert.Contains("Athens", page);
            Assert.DoesNotContain("TextBox1", page);
            Assert.DoesNotContain("AutoCompleteExtender(", page);
            // Bob has no Town, so his box renders without a value attribute.
            Assert.Matches("<input type=\"text\" maxlength=\"255\" name=\"\\w+\\$TextBox1\"", site.Get($"/_layouts/listform.aspx?List={Id(6)}&ID=2&Mode=Edit"));
        }

        private string Complete(string request)
        {
            using (WebClient client = new WebClient())
            {
                // The JSON content type makes the asmx method answer in JSON, with the result
                // wrapped in a d property.
                client.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                return client.UploadString(Service(site.Url, 4) + "/GetCompletionList", request);
            }
        }

        [Fact]
        public void TheServiceAnswersTheTitlesBeginningWithThePrefixAtMostCount()
        {
            // The prefix a matches Amsterdam, Antwerp and Athens, and a count of 2 keeps the first
            // two; BE matching Berlin shows the match ignores case.
            Assert.Equal("{\"d\":[\"Amsterdam\",\"Antwerp\"]}", Complete("{\"prefixText\":\"a\",\"count\":2}"));
            Assert.Equal("{\"d\":[\"Berlin\"]}", Complete("{\"prefixText\":\"BE\",\"count\":5}"));
        }
    }
}
