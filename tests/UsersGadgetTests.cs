/*
 * Serves the UsersGadget site once per test class and drives the gadget actions, the scheduled job
 * page and the history service over HTTP. Expected numbers are derived from the site's Web.config:
 * Configured reads the single membership or roleManager provider, and History decodes the JSON
 * answer of the history service. The site and its stored history are shared between tests, so the
 * job test compares counts before and after its run instead of expecting fixed totals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Xunit;

namespace FrontEnd.Tests
{
    public class UsersGadgetSite : WebSite
    {
        public UsersGadgetSite() : base(Root + "/007_UsersGadget/src")
        {
        }

        // Null data: GET; else a POST of the form (or JSON) data.
        public string Call(string path, string data = null, string type = "application/x-www-form-urlencoded")
        {
            // The content type is set on GET requests too; data decides whether the request is a
            // GET or a POST.
            WebClient client = new WebClient();
            client.Headers[HttpRequestHeader.ContentType] = type;
            return data == null ? client.DownloadString(Url + path) : client.UploadString(Url + path, data);
        }
    }

    public class UsersGadgetTests : IClassFixture<UsersGadgetSite>
    {
        private readonly UsersGadgetSite _site;
        /// <summary>
        /// {0} takes the action name; each test instance gets a new gadget id, so each test starts
        /// from a gadget with no stored settings.
        /// </summary>
        private readonly string _gadget = "/Users/{0}?gadgetId=" + Guid.NewGuid();

        public UsersGadgetTests(UsersGadgetSite site)
        {
            _site = site;
        }

        // Each attribute of a configured provider beside name and type: a user or role and its list.
        private Dictionary<string, int> Configured(string section)
        {
            // Single throws unless exactly one such section with exactly one add element exists. A
            // value such as "a, b" counts 2 after splitting on commas and spaces with empty parts
            // removed, and an empty value counts 0.
            XElement provider = XDocument.Load(Path.Combine(_site.Folder, "Web.config")).Descendants(section).Single().Descendants("add").Single();
            return provider.Attributes().Where(a => a.Name != "name" && a.Name != "type")
                .ToDictionary(a => a.Name.LocalName, a => a.Value.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Length);
        }

        private List<XElement> History()
        {
            // The JSON answer wraps its result in "d". The JSON reader maps it to XML elements, so
            // each child of d is one history point with Count, SubscriberCount and Roles.
            string json = _site.Call("/Services/UsersHistoryInformationService.svc/GetUsersHistoryInformation", "{}", "application/json");
            return XElement.Load(JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(json), XmlDictionaryReaderQuotas.Max)).Element("d").Elements().ToList();
        }

        [Fact]
        public void NewGadgetShowsTheDefaultSettings()
        {
            string index = _site.Call(string.Format(_gadget, "Index"));
            Assert.Contains("height: 300px", index);
            // With no stored settings, the role column shows the first role configured in
            // roleManager.
            Assert.Contains("<th>Total number of users</th><th>Total number of subscribers</th><th>" + Configured("roleManager").Keys.First() + "</th>", index);
            Assert.Contains("<option selected=\"selected\">" + Configured("roleManager").Keys.First() + "</option>", _site.Call(string.Format(_gadget, "Configure")));
        }

        [Fact]
        public void StoredConfigurationIsShownByIndexAndHiddenInformationStaysHidden()
        {
            string role = Configured("roleManager").Keys.Last();
            // ShowSubscriberInformation is posted twice, true then false, the way a checked box
            // and its hidden field post it; the expected header shows the subscriber column kept.
            _site.Call(string.Format(_gadget, "StoreConfiguration"), "Height=120&RoleToShow=" + role + "&ShowUserInformation=false&ShowSubscriberInformation=true&ShowSubscriberInformation=false");
            string index = _site.Call(string.Format(_gadget, "Index"));
            Assert.Contains("height: 120px", index);
            Assert.Contains("<th>Total number of subscribers</th><th>" + role + "</th>", index);
            Assert.DoesNotContain("Total number of users", index);
        }

        [Fact]
        public void GenerateDataFormReplacesTheHistoryWithNumDaysPoints()
        {
            // Running the job first adds a point, so a count of exactly 3 shows that
            // GenerateDataForm replaces the earlier history instead of adding to it.
            _site.Call("/ScheduledJobs.axd", "job=UsersGadget.Util.PlugIns.Sheduled.UsersStatistics");
            string index = _site.Call(string.Format(_gadget, "GenerateDataForm"), "NumDays=3");
            Assert.Equal(3, Regex.Matches(index, "class=\"point\"").Count);
            Assert.Equal(3, History().Count);
        }

        [Fact]
        public void ScheduledJobSavesAPointCountingTheConfiguredUsersSubscribersAndRoles()
        {
            int before = History().Count;
            Assert.Contains("Job finished", _site.Call("/ScheduledJobs.axd", "job=UsersGadget.Util.PlugIns.Sheduled.UsersStatistics"));
            List<XElement> history = History();
            Assert.Equal(before + 1, history.Count);
            XElement point = history.Last();
            Dictionary<string, int> users = Configured("membership");
            Assert.Equal(users.Count, (int)point.Element("Count"));
            // SubscriberCount is expected to equal the number of configured users with a non-empty
            // list, and Roles must map each configured role name to its list's count.
            Assert.Equal(users.Count(u => u.Value > 0), (int)point.Element("SubscriberCount"));
            Assert.Equal(Configured("roleManager"), point.Element("Roles").Elements().ToDictionary(r => (string)r.Element("Name"), r => (int)r.Element("Count")));
        }
    }
}
