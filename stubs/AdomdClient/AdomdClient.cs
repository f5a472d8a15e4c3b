// Stand-in for the ADOMD.NET client (Microsoft.AnalysisServices.AdomdClient): no Analysis Services
// server can be had here, so cubes are tab-separated files in a data folder, one folder per catalog
// and one file per cube. A file's header row names the measures after the row caption column; each
// further row is a member's caption and its measure values.
using System;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;

namespace Microsoft.AnalysisServices.AdomdClient
{
    public class AdomdConnection
    {
        public string ConnectionString { get; set; }

        internal string CatalogFolder { get; private set; }

        // The data folder is the site's AdomdDataFolder setting (relative to the site), or the
        // environment variable of that name.
        public void Open()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = ConnectionString;
            string folder = Environment.GetEnvironmentVariable("AdomdDataFolder")
                ?? ConfigurationManager.AppSettings["AdomdDataFolder"];
            CatalogFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder, (string)builder["Catalog"]);
        }
    }

    public class AdomdCommand
    {
        public AdomdConnection Connection { get; set; }

        public string CommandText { get; set; }

        // Reads "select [Measures].[m] on 0, ... on 1 from [cube]": rows of the cube's file, with the
        // caption and the value of measure m.
        public AdomdDataReader ExecuteReader()
        {
            string measure = Regex.Match(CommandText, @"\[Measures\]\.\[([^\]]+)\]\s+on\s+(0|columns)\b", RegexOptions.IgnoreCase).Groups[1].Value;
            string cube = Regex.Match(CommandText, @"\bfrom\s+\[([^\]]+)\]", RegexOptions.IgnoreCase).Groups[1].Value;
            string[] lines = File.ReadAllLines(Path.Combine(Connection.CatalogFolder, cube + ".tsv"));
            int column = Array.IndexOf(lines[0].Split('\t'), measure);
            if (column < 1)
            {
                throw new InvalidOperationException("No measure " + measure + " in cube " + cube);
            }
            return new AdomdDataReader(lines, column);
        }
    }

    public class AdomdDataReader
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
    }
}
