/*
 * Appends messages to the logger text element, either as-is or as numbered lines starting at one.
 */
using System.Windows.Controls;

namespace SLVisifireChartsXap
{
    public partial class Logger : UserControl
    {
        public Logger()
        {
            InitializeComponent();
            lineNumber = 1;
        }

        public void LogLine(string message)
        {
            // Post-increment prints the current number before advancing it, so the first call
            // shows "1)" on a fresh line.
            logger.Text += "\n" + lineNumber++ + ") " + message;
        }

        public void Log(string message)
        {
            logger.Text += message;
        }

        private int lineNumber { get; set; }
    }
}
