/*
 * SharePointSite copies the Site folder of the SharePoint files into a fresh temp folder, writes
 * the given description beside it, points that copy's web.config at the description, and serves
 * the copy through WebSite. Each fixture built on it therefore gets its own files.
 * SharePointSiteTests uses three webs with different permission sets and checks the Site Actions
 * menu each one renders, plus that the default page holds each web part's control.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace FrontEnd.Tests
{
    // A copy of the SharePoint stand-in site, pointed at the given site description and served as the
    // README serves it.
    public class SharePointSite : WebSite
    {
        public SharePointSite(string description) : base(Copy(description))
        {
        }

        /// <summary>
        /// A static method, so it can run inside the base constructor call before the site starts.
        /// For example, stubs/SharePoint/Site/a/b.aspx is copied to &lt;temp&gt;/Site/a/b.aspx,
        /// because the substring keeps "/Site/a/b.aspx".
        /// </summary>
        private static string Copy(string description)
        {
            string stubs = Root + "/stubs/SharePoint", root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            foreach (string file in Directory.GetFiles(stubs + "/Site", "*", SearchOption.AllDirectories))
            {
                string copy = root + file.Substring(stubs.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            // site.xml goes beside the Site folder, not inside it, so it sits outside the served
            // folder.
            File.WriteAllText(root + "/site.xml", description);
            string config = root + "/Site/web.config";
            // The relative "App_Data/site.xml" setting in web.config is replaced by the absolute
            // path of the written description.
            File.WriteAllText(config, File.ReadAllText(config).Replace("App_Data/site.xml", root + "/site.xml"));
            return root + "/Site";
        }

        /// <summary>
        /// base.Dispose stops the servers before the delete; removing Folder's parent deletes both
        /// the site copy and site.xml.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Directory.Delete(Path.GetDirectoryName(Folder), true);
        }
    }

    public class SharePointSiteTests : IClassFixture<SharePointSiteTests.Site>
    {
        public class Site : SharePointSite
        {
            /// <summary>
            /// The root web has four permissions and two lists, one of them hidden; /nolists lacks
            /// ManageLists; /none has no permissions attribute at all.
            /// </summary>
            public Site() : base(@"<site>
              <web url='/' permissions='ManageSubwebs, ManageLists, ManageWeb, ManagePermissions'>
                <list id='0c6a1f9e-0000-4000-8000-000000000001' title='Documents' imageUrl='/doc.gif' />
                <list id='0c6a1f9e-0000-4000-8000-000000000002' title='Hidden Styles' hidden='true' />
              </web>
              <web url='/nolists' permissions='ManageSubwebs, ManageWeb, ManagePermissions' />
              <web url='/none' />
            </site>")
            {
            }
        }

        private readonly Site site;

        public SharePointSiteTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Without RegexOptions.Singleline, "." does not cross newlines, so the menu must sit on
        /// one line, and the greedy ".*" runs to the last "&lt;/ul&gt;" on that line.
        /// </summary>
        private string Menu(string web) => Regex.Match(site.Get(web + "/default.aspx"), "<ul id=\"SiteActions\">.*</ul>").Value;

        [Fact]
        public void ThePageHoldsEachWebPartsUserControl()
        {
            string page = site.Get("/default.aspx");
            Assert.Contains("id=\"AutoComplete_ctl00_AutoCompleteTextBox\"", page);
            Assert.Contains("id=\"CAMLSearcher_ctl00_CamlQueryTextBox\"", page);
            Assert.Contains("<div id=\"JavascriptOMOutput\"></div>", page);
        }

        [Fact]
        public void AUserWithEveryPermissionGetsTheFiveEntriesInSequenceWithoutHiddenLists()
        {
            string menu = Menu("");
            // Each entry is found as ">name<"; a missing entry gives -1, and the ordered
            // comparison below checks that the entries come in this sequence.
            int[] at = new[] { "Top Level Site Settings", "List Settings", "Feature Settings", "User and Permissions", "Galleries" }
                .Select(entry => menu.IndexOf(">" + entry + "<")).ToArray();
            Assert.DoesNotContain(-1, at);
            Assert.Equal(at.OrderBy(index => index), at);
            // The List Settings link carries the list id in braces; the hidden list gets no link.
            Assert.Contains(site.Url + "/_layouts/listedit.aspx?List={0c6a1f9e-0000-4000-8000-000000000001}", menu);
            Assert.DoesNotContain("Hidden Styles", menu);
            Assert.Contains(site.Url + "/_catalogs/wp/Forms/AllItems.aspx", menu);
            Assert.Contains(site.Url + "/_layouts/ManageFeatures.aspx?Scope=Site", menu);
        }

        [Fact]
        public void AUserLackingManageListsGetsNoListSettingsButTheOtherEntries()
        {
            string menu = Menu("/nolists");
            Assert.DoesNotContain("List Settings", menu);
            Assert.Contains(">Top Level Site Settings<", menu);
            Assert.Contains(site.Url + "/nolists/_layouts/people.aspx", menu);
        }

        [Fact]
        public void AUserWithNoPermissionGetsAnEmptyMenu()
        {
            Assert.Equal("<ul id=\"SiteActions\"></ul>", Menu("/none"));
        }
    }
}
