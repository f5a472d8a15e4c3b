/*
 * Checks the database updater from two sides. The theory starts the SqlServer program from the
 * test tree on a free port with a given version string. It writes a portal's web.config aimed at
 * that port and a post script whose first batch fails, then runs the updater exe unattended under
 * mono and reads back the ServicePack table of each catalog. The Facts instead create the Main
 * form in process and invoke its private methods by reflection, so they depend on those method
 * names and on the txtStatus and Label1 control names.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CyvoFen.DatabaseUpdater;
using Xunit;

namespace FrontEnd.Tests
{
    public class CyvoFenDatabaseUpdaterTests
    {
        /// <summary>
        /// Bin is the test output folder: the updater exe is found here, and the name of its parent
        /// folder is taken as the build configuration.
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// UseShellExecute is off because standard output can only be redirected without the shell;
        /// the theory reads that output to wait for the server.
        /// </summary>
        static Process Start(string file, string arguments, string folder)
        {
            return Process.Start(new ProcessStartInfo(file, arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true });
        }

        /// <summary>
        /// Returns the Script column of every ServicePack row in one catalog, joined by single
        /// spaces; for example, rows "Portal.Enterprise.sql" and "post.sql" give
        /// "Portal.Enterprise.sql post.sql". Pooling=false means the connection is really closed
        /// when the using block ends.
        /// </summary>
        static string Scripts(int port, string catalog)
        {
            using (SqlConnection connection = new SqlConnection($"Data Source=127.0.0.1,{port};Initial Catalog={catalog};User ID=test;Password=test;Pooling=false"))
            {
                connection.Open();
                using (SqlDataReader reader = new SqlCommand("SELECT Script FROM ServicePack", connection).ExecuteReader())
                {
                    string scripts = "";
                    while (reader.Read())
                    {
                        scripts += reader.GetString(0) + " ";
                    }
                    return scripts.Trim();
                }
            }
        }

        /// <summary>
        /// Each case gives the portal folder, the version the server reports, the space-separated
        /// catalogs to read, and the expected script lists per catalog joined by "|". In the
        /// expected lists, the 8.00.2039 version leads to the SQL2000 scripts.
        /// </summary>
        [Theory]
        [InlineData("Enterprise", "15.0.2000.5", "NSPortal CyvoFen", "Portal.Enterprise.sql post.sql|CyvoFen.Enterprise.sql post.sql")]
        [InlineData("Enterprise", "8.00.2039", "NSPortal CyvoFen", "Portal.EnterpriseSQL2000.sql post.sql|CyvoFen.EnterpriseSQL2000.sql post.sql")]
        [InlineData("Recipe", "15.0.2000.5", "Recipe.Portal Recipe.System", "Portal.Recipe.sql post.sql|CyvoFen.Recipe.sql post.sql")]
        [InlineData("LiveScoreboard", "15.0.2000.5", "CyvoFenLive", "CyvoFen.Live_Scoreboard.sql post.sql")]
        public void UnattendedUpdateRunsEachDatabasesScriptAndThePostScriptPastAFailedBatch(string portal, string version, string catalogs, string expected)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            int port = WebSite.FreePort();
            // For a Bin of .../bin/Release/<framework>/, trimming the slash and taking the
            // parent's name gives "Release", which picks the matching SqlServer build.
            string configuration = Path.GetFileName(Path.GetDirectoryName(Bin.TrimEnd('/')));
            string standIn = Path.Combine(WebSite.Root, "stubs/SqlServer/bin", configuration, "net10.0/SqlServer.dll");
            // The server gets the port, a data folder relative to the temp working folder, and the
            // version string.
            using (Process server = Start("dotnet", $"\"{standIn}\" {port} data {version}", folder))
            {
                try
                {
                    // Blocks until the server writes its first line, before anything connects to
                    // it.
                    server.StandardOutput.ReadLine();
                    // The portal's web.config is copied with ",1433;" in its connection strings
                    // replaced by the free port.
                    File.WriteAllText(Path.Combine(folder, "web.config"), File.ReadAllText(Path.Combine(WebSite.Root, "stubs/SqlServer", portal, "web.config")).Replace(",1433;", $",{port};"));
                    // The script has two batches split by GO. The first inserts into a table
                    // Missing, which the test expects to fail. The second records "post.sql", so
                    // its presence in every expected list shows that the updater carried on past
                    // the failed batch.
                    File.WriteAllText(Path.Combine(folder, "post.sql"), "INSERT INTO Missing VALUES (1)\r\nGO\r\nINSERT INTO ServicePack (Script) VALUES ('post.sql')");
                    using (Process updater = Start("mono", $"\"{Path.Combine(Bin, "CyvoFen.DatabaseUpdater.exe")}\" /unattended /webconfig web.config /postscript post.sql", folder))
                    {
                        // Waits at most 60 seconds; the exit code is not checked, only the scripts
                        // the catalogs recorded.
                        Assert.True(updater.WaitForExit(60000));
                    }
                    // For example, for the Recipe case the catalogs "Recipe.Portal Recipe.System"
                    // give two lists, joined as "Portal.Recipe.sql post.sql|CyvoFen.Recipe.sql
                    // post.sql".
                    Assert.Equal(expected, string.Join("|", catalogs.Split(' ').Select(catalog => Scripts(port, catalog))));
                }
                finally
                {
                    // Runs even when an assertion fails, so the server process and the temp folder
                    // are always removed.
                    server.Kill();
                    Directory.Delete(folder, true);
                }
            }
        }

        /// <summary>
        /// Invokes a non-public instance method by name; any exception the method throws arrives
        /// wrapped in a TargetInvocationException.
        /// </summary>
        static object Call(Main main, string method, params object[] arguments)
        {
            return typeof(Main).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, arguments);
        }

        [Fact]
        public void AnUpdateThatCannotConnectIsReportedFailed()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string webConfig = Path.Combine(folder, "web.config");
            // The port comes from FreePort and nothing listens on it, and Connect Timeout=1 makes
            // the connection attempt fail after about a second.
            File.WriteAllText(webConfig, File.ReadAllText(Path.Combine(WebSite.Root, "stubs/SqlServer/Enterprise/web.config")).Replace(",1433;", $",{WebSite.FreePort()};Connect Timeout=1;"));
            using (Main main = new Main())
            {
                // The worker reports to the form's thread, which the loop below keeps pumping.
                Assert.NotEqual(IntPtr.Zero, main.Handle);
                System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                Call(main, "Main_Load", null, EventArgs.Empty);
                Call(main, "DoUpdate", webConfig);
                Stopwatch time = Stopwatch.StartNew();
                // Pumps messages until the status text shows the "=====" line or 60 seconds pass;
                // the assertion below then decides the result.
                while (!main.Controls["txtStatus"].Text.Contains("=====") && time.Elapsed.TotalSeconds < 60)
                {
                    Application.DoEvents();
                }
                Assert.Contains("UPDATE FAILED: ", main.Controls["txtStatus"].Text);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void HelpSwitchShowsTheHelpText()
        {
            using (Main main = new Main())
            {
                Call(main, "Main_Load", null, EventArgs.Empty);
                // The string array is wrapped in an object array so it reaches the method as its
                // single argument instead of being spread as the params list; its first element
                // stands where the program name goes.
                Call(main, "RunWithCommandArgs", new object[] { new[] { "CyvoFen.DatabaseUpdater.exe", "/help" } });
                using (StreamReader help = new StreamReader(typeof(Main).Assembly.GetManifestResourceStream("CyvoFen.DatabaseUpdater.Help.txt")))
                {
                    // The status text must equal the embedded Help.txt resource exactly.
                    Assert.Equal(help.ReadToEnd(), main.Controls["txtStatus"].Text);
                }
                Assert.Equal("CyvoFen Database Updater Help", main.Controls["Label1"].Text);
            }
        }
    }
}
