using System;
using System.Windows.Controls;
using SLVisifireChartsXap;

namespace LoggerExample
{
    // Logs two numbered lines and one plain message, then prints the logger's text box.
    public static class Program
    {
        public static void Main()
        {
            Logger log = new Logger();
            log.LogLine("chart loaded");
            log.LogLine("series added");
            log.Log(" (3 points)");
            Console.WriteLine(((TextBox)log.FindName("logger")).Text);
        }
    }
}
