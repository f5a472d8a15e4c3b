/*
 * Tests the copy and paste pages of a SharePoint-like site built from a two-web description, where
 * an item is copied from the root web's Reports list and pasted into the /team web's Archive list.
 * The Site fixture is started once and shared by all three tests. Each request is built by hand so
 * a test can set the cookie itself and read redirects instead of following them. The Cookie
 * property is the value the copy page must set, and the later tests send it back to act as a
 * browser that has already copied item 4.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace FrontEnd.Tests
{
    public class CopyPasteTests : IClassFixture<CopyPasteTests.Site>
    {
        /// <summary>
        /// These ids appear both in the site description and in the expected URLs and cookie, so
        /// the tests can match them as plain text.
        /// </summary>
        private const string Home = "0c6a1f9e-0000-4000-8000-000000000010";
        private const string Reports = "0c6a1f9e-0000-4000-8000-000000000011";
        private const string Archive = "0c6a1f9e-0000-4000-8000-000000000012";

        public class Site : SharePointSite
        {
            public Site() : base(@"<site>
              <web url='/' id='" + Home + @"' title='Home'>
                <list id='" + Reports + @"' title='Reports'><item id='4' name='report.txt'>Sales rose.</item></list>
              </web>
              <web url='/team' title='Team'>
                <list id='" + Archive + @"' title='Archive' />
              </web>
            </site>")
            {
            }
        }

        private readonly Site site;

        public CopyPasteTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// The exact cookie the copy page must set: the site URL, the web and list that hold the
        /// item, and item 4.
        /// </summary>
        private string Cookie => $"DranoNia.CopyPaste=siteurl={site.Url}&webid={Home}&listid={Reports}&itemid=4";

        /// <summary>
        /// Returns the list view URL. The tests use it both as the page to read links from and as
        /// the redirect target they expect; web is "" for the root or a path such as "/team".
        /// </summary>
        private string ListPage(string web, string list) => site.Url + web + "/AllItems.aspx?List=" + list;

        /// <summary>
        /// Automatic redirects are off, so a test sees the 302 status and the Location header
        /// itself. An error status makes GetResponse throw a WebException, which fails the test.
        /// </summary>
        private static HttpWebResponse Get(string url, string cookie)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.AllowAutoRedirect = false;
            request.Headers[HttpRequestHeader.Cookie] = cookie;
            return (HttpWebResponse)request.GetResponse();
        }

        private static string Page(string url, string cookie = null)
        {
            using (StreamReader reader = new StreamReader(Get(url, cookie).GetResponseStream()))
                return reader.ReadToEnd();
        }

        // The URL of the page's first link to the given page, as a browser reads it.
        private static string Link(string page, string to) =>
            WebUtility.HtmlDecode(Regex.Match(page, "href=\"([^\"]*" + to + "[^\"]*)\"").Groups[1].Value);

        [Fact]
        public void CopyRemembersTheItemInTheCookieAndReturnsToTheListPage()
        {
            string page = ListPage("", Reports);
            // The copy link is read from the Reports page and followed with no cookie, so any
            // cookie in the answer comes from the copy page.
            using (HttpWebResponse response = Get(Link(Page(page), "Copy.aspx"), null))
            {
                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                Assert.Equal(page, response.Headers["Location"]);
                // The ";" after the value makes the check fail if the cookie value carries
                // anything more before its attributes.
                Assert.Contains(Cookie + ";", response.Headers["Set-Cookie"]);
            }
        }

        [Fact]
        public void AListPageOffersToPasteTheCopiedItemOnlyWithTheCookie()
        {
            string page = ListPage("/team", Archive);
            // The expected entry shows the page's HTML encoding: apostrophes become &#39; and the
            // query's & becomes &amp;. Source carries the list page URL, form-encoded, so the
            // paste can return to it.
            Assert.Contains($"<li title=\"From &#39;Home&#39; in &#39;Reports&#39;.\"><a href=\"{site.Url}/team/_layouts/DranoNia.CopyPaste.Paste.aspx?listid={Archive}&amp;Source={System.Web.HttpUtility.UrlEncode(page)}\"><img src=\"_layouts/images/menuuploaddocument.gif\" alt=\"\" />Paste report.txt</a></li>",
                Page(page, Cookie));
            Assert.Contains("<ul id=\"ListMenu\"></ul>", Page(page));
        }

        [Fact]
        public void PasteAddsACopyOfTheFileToTheListAndReturnsToSource()
        {
            string page = ListPage("/team", Archive);
            // The paste link is followed with the cookie, since that is where the paste page
            // learns which item was copied.
            using (HttpWebResponse response = Get(Link(Page(page, Cookie), "Paste.aspx"), Cookie))
                Assert.Equal(page, response.Headers["Location"]);
            // The Archive page is then read without the cookie. It must offer report.txt as a
            // download whose data URL holds "Sales rose." as Base64 of its UTF-8 bytes.
            Assert.Contains("<a download=\"report.txt\" href=\"data:text/plain;base64," +
                Convert.ToBase64String(Encoding.UTF8.GetBytes("Sales rose.")) + "\">report.txt</a>", Page(page));
        }
    }
}
