using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace FrontEnd.Tests
{
    public class SLVisifireWebTests
    {
        [Fact]
        public void GetResultAnswersEachRowOfTheCubeFileAsAChartItemInOrder()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "FrontEnd.slnx")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            string data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(data, "Adventure Works DW 2008"));
            File.WriteAllText(Path.Combine(data, "Adventure Works DW 2008", "Sales Targets.tsv"),
                "Category\tSales Amount Quota\tReseller Order Count\nClothing\t900\t17\nBikes\t5\t250\n");
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string host = Path.Combine(root, "stubs", "Xsp", "bin");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(host, "XspHost.exe") + "\" --address 127.0.0.1 --port "
                + port + " --root \"" + Path.Combine(root, "005_SLVisifireWeb", "src") + "\"");
            start.UseShellExecute = false;
            start.EnvironmentVariables["MONO_PATH"] = host;
            start.EnvironmentVariables["AdomdDataFolder"] = data;
            using (Process server = Process.Start(start))
            {
                try
                {
                    XDocument answer = null;
                    for (int i = 0; answer == null; i++)
                    {
                        try
                        {
                            WebClient client = new WebClient();
                            client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                            answer = XDocument.Parse(client.UploadString("http://127.0.0.1:" + port + "/WebService1.asmx/GetResult", ""));
                        }
                        catch (WebException) when (i < 100)
                        {
                            Thread.Sleep(300);
                        }
                    }
                    XNamespace ns = "http://tempuri.org/";
                    Assert.Equal(new[] { "Clothing 17", "Bikes 250" }, answer.Root.Elements(ns + "ChartItem")
                        .Select(item => item.Element(ns + "Title").Value + " " + item.Element(ns + "Value").Value));
                }
                finally
                {
                    server.Kill();
                    Directory.Delete(data, true);
                }
            }
        }
    }
}
