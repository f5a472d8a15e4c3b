/*
 * Serves the chart web service with AdomdDataFolder set to a temp folder that holds one
 * tab-separated cube file under a catalog folder, then posts to GetResult and parses the XML
 * answer. The expected pairs show that each data row becomes a ChartItem in file order, with the
 * first column as Title and the third column as Value, while the second column is unused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Xunit;

namespace FrontEnd.Tests
{
    public class SLVisifireWebTests
    {
        [Fact]
        public void GetResultAnswersEachRowOfTheCubeFileAsAChartItemInOrder()
        {
            string data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The layout is data folder, then catalog name, then a cube-named .tsv file.
            Directory.CreateDirectory(Path.Combine(data, "Adventure Works DW 2008"));
            File.WriteAllText(Path.Combine(data, "Adventure Works DW 2008", "Sales Targets.tsv"),
                "Category\tSales Amount Quota\tReseller Order Count\nClothing\t900\t17\nBikes\t5\t250\n");
            using (WebSite site = new WebSite(WebSite.Root + "/005_SLVisifireWeb/src", new Dictionary<string, string> { { "AdomdDataFolder", data } }))
            {
                try
                {
                    WebClient client = new WebClient();
                    // An empty form post gets the answer as XML in the tempuri.org namespace.
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    XDocument answer = XDocument.Parse(client.UploadString(site.Url + "/WebService1.asmx/GetResult", ""));
                    XNamespace ns = "http://tempuri.org/";
                    Assert.Equal(new[] { "Clothing 17", "Bikes 250" }, answer.Root.Elements(ns + "ChartItem")
                        .Select(item => item.Element(ns + "Title").Value + " " + item.Element(ns + "Value").Value));
                }
                finally
                {
                    // The data folder is deleted even when an assertion fails; the site itself
                    // stops when the using block disposes it.
                    Directory.Delete(data, true);
                }
            }
        }
    }
}
