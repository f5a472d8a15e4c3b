// Stand-in for the ADOMD.NET client: no Analysis Services server can be had here, so a cube is a
// tab-separated file <data folder>/<catalog>/<cube>.tsv. Its header row names the measures after the
// caption column; each further row is a member's caption and its measure values.
using System;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;

namespace Microsoft.AnalysisServices.AdomdClient
{
    public class AdomdConnection : IDisposable
    {
        public string ConnectionString { get; set; }

        internal string CatalogFolder;

        // The data folder: the environment variable AdomdDataFolder, else the site's setting of that name.
        public void Open()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = ConnectionString;
            string folder = Environment.GetEnvironmentVariable("AdomdDataFolder")
                ?? ConfigurationManager.AppSettings["AdomdDataFolder"];
            CatalogFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder, (string)builder["Catalog"]);
        }

        // Closes the connection: a command needs it opened again.
        public void Dispose()
        {
            CatalogFolder = null;
        }
    }

    public class AdomdCommand
    {
        public AdomdConnection Connection { get; set; }

        public string CommandText { get; set; }

        // "select [Measures].[m] on 0, ... on 1 from [cube]": each row's caption and value of m.
        public AdomdDataReader ExecuteReader()
        {
            string measure = Regex.Match(CommandText, @"\[Measures\]\.\[([^\]]+)\]\s+on\s+0", RegexOptions.IgnoreCase).Groups[1].Value;
            string cube = Regex.Match(CommandText, @"\bfrom\s+\[([^\]]+)\]", RegexOptions.IgnoreCase).Groups[1].Value;
            string[] lines = File.ReadAllLines(Path.Combine(Connection.CatalogFolder, cube + ".tsv"));
            return new AdomdDataReader(lines, Array.IndexOf(lines[0].Split('\t'), measure));
        }
    }

    public class AdomdDataReader : IDisposable
    {
        private readonly string[] lines;
        private readonly int column;
        private int row;
        private object[] current;

        internal AdomdDataReader(string[] lines, int column)
        {
            this.lines = lines;
            this.column = column;
        }

        public bool Read()
        {
            if (++row >= lines.Length)
            {
                return false;
            }
            string[] cells = lines[row].Split('\t');
            current = new object[] { cells[0], cells[column] };
            return true;
        }

        public object this[int index]
        {
            get { return current[index]; }
        }

        // Closes the reader: no row is current after it.
        public void Dispose()
        {
            current = null;
        }
    }
}
