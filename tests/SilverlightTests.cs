/*
 * Starts Silverlight apps through Launcher, which writes what an app sends to its page into a
 * TextWriter. The tests check the printed visual tree, the script error reported for an unhandled
 * exception, and the text the Logger control builds.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using SilverlightLauncher;
using SLVisifireChartsXap;
using Xunit;

namespace FrontEnd.Tests
{
    // The launcher and the page it reports to are the plug-in's, one at a time.
    [Collection("Silverlight")]
    public class SilverlightTests
    {
        [Fact]
        public void CircularGaugeStartsWithItsPageHoldingTheGaugeAndNeedle()
        {
            StringWriter page = new StringWriter();
            Application app = Launcher.Start(typeof(CircularGauge.App), page);
            StringWriter tree = new StringWriter();
            // Print writes one element per line, indented four spaces per level, with selected
            // properties; the trailing "" in the expected text means the output ends with a
            // newline.
            Launcher.Print(app.RootVisual, tree);

            Assert.Equal(string.Join(Environment.NewLine,
                "CircularGauge.MainPage",
                "    System.Windows.Controls.Grid x:Name=LayoutRoot",
                "        Visifire.Gauges.Gauge Width=300 Height=300",
                "            Visifire.Gauges.NeedleIndicator Value=20", ""), tree.ToString());
            // Starting the gauge app sends nothing to the page.
            Assert.Equal("", page.ToString());
        }

        [Fact]
        public void AnExceptionThatEscapesAHandlerIsReportedToThePageAsAScriptError()
        {
            StringWriter page = new StringWriter();
            Launcher.Start(typeof(CircularGauge.App), page);
            // Run executes the action through the launcher, so the exception goes to the app's
            // handling of unhandled errors.
            Launcher.Run(new Action(() => throw new InvalidOperationException("bad \"value\"")));

            string report = page.ToString();
            // The double quotes in the message are reported as single quotes, so the only two
            // double quotes are those around the Error argument, which gives three parts when
            // split.
            Assert.StartsWith("HtmlPage.Window.Eval: throw new Error(\"Unhandled Error in Silverlight Application bad 'value'  at ", report);
            Assert.EndsWith("\");" + Environment.NewLine, report);
            Assert.Equal(3, report.Split('"').Length);
        }

        [Fact]
        public void LoggerNumbersLogLineEntriesAndLogAppendsAsItIs()
        {
            Logger log = new Logger();
            log.Log("start");
            log.LogLine("a");
            log.Log(" c");
            log.LogLine("b");

            // Log appends text as it is, and LogLine starts a new line numbered from 1: "start",
            // then "\n1) a", then " c", then "\n2) b".
            Assert.Equal("start\n1) a c\n2) b", ((TextBox)log.FindName("logger")).Text);
        }
    }
}
