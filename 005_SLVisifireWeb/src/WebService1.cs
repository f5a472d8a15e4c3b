/*
 * Runs one MDX query against an Analysis Services catalog and returns each result row as a
 * ChartItem title/value pair from a SOAP web method. GetResult opens a connection, executes the
 * command, and copies rows into a list that the web service serializes as its response.
 */
using System.Collections.Generic;
using Microsoft.AnalysisServices.AdomdClient;
using System.Web;
using System.ComponentModel;
using System.Web.Services;

namespace SLVisifire.Web
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class WebService1 : System.Web.Services.WebService
    {
        [WebMethod]
        public List<ChartItem> GetResult()
        {
            List<ChartItem> list = new List<ChartItem>();
            using AdomdConnection conn = new AdomdConnection();
            // Integrated Security=SSPI authenticates with the Windows identity the service process
            // runs under.
            conn.ConnectionString = "provider=msolap ;Integrated Security =SSPI ;Data Source= localhost ;Catalog = Adventure Works DW 2008 ;";
            conn.Open();
            AdomdCommand cmd = new AdomdCommand();
            cmd.Connection = conn;
            // Categories land on the row axis, so each reader row has the category caption in
            // column 0 and the order count in column 1.
            cmd.CommandText = "select [Measures].[Reseller Order Count] on 0,[Product].[Category].[Category].members on 1 from [Sales Targets]";

            using AdomdDataReader rdr = cmd.ExecuteReader();
            while (rdr.Read())
            {
                ChartItem item = new ChartItem();
                item.Title = rdr[0].ToString();
                // Parsing uses the server's current culture and throws a FormatException if the
                // cell text is not a number.
                item.Value = double.Parse(rdr[1].ToString());
                list.Add(item);
            }
            return list;
        }
    }
    /// <summary>
    /// Public get/set properties let the XML serializer include both fields in the response.
    /// </summary>
    public class ChartItem
    {
        private string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private double value;

        public double Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
    }
}
