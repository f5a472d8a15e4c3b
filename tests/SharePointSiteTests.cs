using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace FrontEnd.Tests
{
    // A copy of the SharePoint stand-in site, pointed at the given site description and served on free
    // ports of 127.0.0.1 as the README starts it.
    public class SharePointSite : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Process[] servers;

        public SharePointSite(string description)
        {
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/SharePoint"));
            foreach (string file in Directory.GetFiles(stubs + "/Site", "*", SearchOption.AllDirectories))
            {
                string copy = root + file.Substring(stubs.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            File.WriteAllText(root + "/site.xml", description);
            string config = root + "/Site/web.config";
            File.WriteAllText(config, File.ReadAllText(config).Replace("App_Data/site.xml", root + "/site.xml"));
            int port = FreePort(), fastCgiPort = FreePort();
            File.WriteAllText(root + "/nginx.conf", File.ReadAllText(stubs + "/nginx.conf")
                .Replace("127.0.0.1:8080", "127.0.0.1:" + port).Replace("127.0.0.1:9000", "127.0.0.1:" + fastCgiPort));
            Url = "http://127.0.0.1:" + port;
            servers = new[]
            {
                Process.Start("fastcgi-mono-server4", $"/applications=/:{root}/Site /socket=tcp:127.0.0.1:{fastCgiPort}"),
                Process.Start("nginx", $"-p {root} -c nginx.conf")
            };
            for (DateTime end = DateTime.Now.AddMinutes(1); !Answers(Url + "/default.aspx") && DateTime.Now < end; )
                Thread.Sleep(500);
        }

        public string Url { get; }

        public string Get(string path)
        {
            using (WebClient client = new WebClient())
                return client.DownloadString(Url + path);
        }

        public void Dispose()
        {
            foreach (Process server in servers)
            {
                server.Kill();
                server.WaitForExit();
            }
            Directory.Delete(root, true);
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // Whether the site answers, if only with an error page (nginx answers 502 until FastCGI listens).
        private static bool Answers(string url)
        {
            try
            {
                new WebClient().DownloadString(url);
                return true;
            }
            catch (WebException e)
            {
                return e.Response is HttpWebResponse response && response.StatusCode != HttpStatusCode.BadGateway;
            }
        }
    }

    public class SharePointSiteTests : IClassFixture<SharePointSiteTests.Site>
    {
        public class Site : SharePointSite
        {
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
            int[] at = new[] { "Top Level Site Settings", "List Settings", "Feature Settings", "User and Permissions", "Galleries" }
                .Select(entry => menu.IndexOf(">" + entry + "<")).ToArray();
            Assert.DoesNotContain(-1, at);
            Assert.Equal(at.OrderBy(index => index), at);
            Assert.Contains(site.Url + "/_layouts/listedit.aspx?List={0c6a1f9e-0000-4000-8000-000000000001}", menu);
            Assert.DoesNotContain("Hidden Styles", menu);
            Assert.Contains(site.Url + "/_catalogs/wp/Forms/AllItems.aspx", menu);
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
