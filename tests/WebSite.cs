/*
 * The constructor writes a copy of the repository's nginx.conf into a temp folder with its two
 * fixed ports replaced by free ones. It then starts the FastCGI server and nginx and waits up to a
 * minute for the site to answer. Dispose kills both processes and removes the temp folder.
 * FreePort is also used by other tests to place their own servers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace FrontEnd.Tests
{
    // A site folder served on free ports of 127.0.0.1 as the README serves it: Mono's ASP.NET FastCGI
    // server behind nginx, with the given environment.
    public class WebSite : IDisposable
    {
        /// <summary>
        /// From an output folder such as tests/bin/Debug/&lt;framework&gt;/, the four ".." steps
        /// lead to the folder that holds tests, where nginx.conf and the site folders are found.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        /// <summary>
        /// temp holds the rewritten nginx.conf and, through -p, serves as nginx's prefix for
        /// relative paths.
        /// </summary>
        private readonly string temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Process[] servers;

        public WebSite(string folder, IDictionary<string, string> environment = null)
        {
            Folder = folder;
            int port = FreePort(), fastCgiPort = FreePort();
            Directory.CreateDirectory(temp);
            // 8080 becomes the public port and 9000 becomes the port nginx forwards FastCGI
            // requests to.
            File.WriteAllText(temp + "/nginx.conf", File.ReadAllText(Root + "/nginx.conf")
                .Replace("127.0.0.1:8080", "127.0.0.1:" + port).Replace("127.0.0.1:9000", "127.0.0.1:" + fastCgiPort));
            Url = "http://127.0.0.1:" + port;
            ProcessStartInfo fastCgi = new ProcessStartInfo("fastcgi-mono-server4", $"/applications=/:{folder} /socket=tcp:127.0.0.1:{fastCgiPort}");
            fastCgi.UseShellExecute = false;
            foreach (KeyValuePair<string, string> variable in environment ?? new Dictionary<string, string>())
                fastCgi.EnvironmentVariables[variable.Key] = variable.Value;
            servers = new[] { Process.Start(fastCgi), Process.Start("nginx", $"-p {temp} -c nginx.conf") };
            // Polls every 500 ms until Answers is true or a minute has passed.
            for (DateTime end = DateTime.Now.AddMinutes(1); !Answers(Url + "/") && DateTime.Now < end; )
                Thread.Sleep(500);
        }

        public string Folder { get; }

        public string Url { get; }

        public string Get(string path)
        {
            using (WebClient client = new WebClient())
                return client.DownloadString(Url + path);
        }

        /// <summary>
        /// Virtual so SharePointSite can delete its copied files after the servers stop;
        /// WaitForExit makes sure both processes are gone before the temp folder is deleted.
        /// </summary>
        public virtual void Dispose()
        {
            foreach (Process server in servers)
            {
                server.Kill();
                server.WaitForExit();
            }
            Directory.Delete(temp, true);
        }

        public static int FreePort()
        {
            // Port 0 lets the system choose a free port; the listener is stopped so a server can
            // bind that port afterwards.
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
                // A refused connection has no Response, which gives false; any other status, such
                // as 404 or 500, still counts as an answer.
                return e.Response is HttpWebResponse response && response.StatusCode != HttpStatusCode.BadGateway;
            }
        }
    }
}
