/*
 * Starts StatisticsMap.App through the Launcher for each test instance and drives its page with
 * text commands naming a control, an action and any arguments. The tests then inspect the Map's
 * graphics layer, the info windows placed in LayoutRoot and the chart layer. AddPoint plays one
 * map click followed by typing three values and pressing a button. Because xUnit creates a new
 * instance per test, every test starts with a fresh app and page writer.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ESRI.ArcGIS.Client;
using ESRI.ArcGIS.Client.Toolkit;
using SilverlightLauncher;
using Visifire.Charts;
using Xunit;

namespace FrontEnd.Tests
{
    // 006's page as App starts it, given the user's clicks and typing through the launcher.
    [Collection("Silverlight")]
    public class StatisticsMapTests
    {
        /// <summary>
        /// page collects what the app writes to the page, such as the message box text the last
        /// test reads.
        /// </summary>
        readonly StringWriter page = new StringWriter();
        readonly FrameworkElement main;

        public StatisticsMapTests()
        {
            main = (FrameworkElement)Launcher.Start(typeof(StatisticsMap.App), page).RootVisual;
        }

        Map Map => (Map)main.FindName("Map");

        /// <summary>
        /// The graphics layer is found by its name; index 0 is the first point added.
        /// </summary>
        List<Graphic> Points => ((GraphicsLayer)Map.Layers["网格划分点"]).Graphics;

        /// <summary>
        /// The tests use the last InfoWindow child of LayoutRoot as the window the app placed most
        /// recently.
        /// </summary>
        InfoWindow LatestInfoWindow => ((Grid)main.FindName("LayoutRoot")).Children.OfType<InfoWindow>().Last();

        /// <summary>
        /// at is an "x y" map position; a, b and c are typed into the A, B and C boxes before the
        /// button is pressed, with OK as the default.
        /// </summary>
        void AddPoint(string at, string a, string b, string c, string button = "OKButton")
        {
            Launcher.Input("Map Click " + at);
            Launcher.Input("AddPollutionATextBox Type " + a);
            Launcher.Input("AddPollutionBTextBox Type " + b);
            Launcher.Input("AddPollutionCTextBox Type " + c);
            Launcher.Input(button + " Press");
        }

        [Fact]
        public void AClickAndOkAddAGraphicWithTheValuesAndOpenItsInfoWindowAndCancelAddsNone()
        {
            AddPoint("3 4", "1.5", "2", "3");
            AddPoint("5 6", "7", "8", "9", "CancelButton");

            Graphic graphic = Assert.Single(Points);
            // Going by this expected dictionary, box A's text is stored as RealPConcentration and
            // PolutionC, and box C's as PolutionA; for example, a=1.5 and c=3 give PolutionC "1.5"
            // and PolutionA "3". The first point has LocationNum 0, and CancelButton adds no
            // second graphic.
            Assert.Equal(new Dictionary<string, object> { ["RealPConcentration"] = "1.5", ["Location"] = "x=3, y=4",
                ["PolutionC"] = "1.5", ["PolutionB"] = "2", ["PolutionA"] = "3", ["LocationNum"] = 0 }, graphic.Attributes);
            Assert.Same(((Grid)main.FindName("LayoutRoot")).Resources["MarkerSymbol"], graphic.Symbol);
            InfoWindow window = LatestInfoWindow;
            Assert.True(window.IsOpen);
            Assert.Equal((3.0, 4.0), (window.Anchor.X, window.Anchor.Y));
            Assert.Same(graphic.Attributes, window.Content);
        }

        [Fact]
        public void AClickOnAGraphicMovesTheLatestInfoWindowOntoItAndTogglesIt()
        {
            AddPoint("3 4", "1", "2", "3");
            AddPoint("5 6", "4", "5", "6");
            // A click at 3 4 hits the first graphic, which was added there.
            Launcher.Input("Map Click 3 4");

            InfoWindow window = LatestInfoWindow;
            // The window that was open after the second add closes and moves its anchor and
            // content to the clicked graphic; the next click on it opens it again.
            Assert.False(window.IsOpen);
            Assert.Equal((3.0, 4.0), (window.Anchor.X, window.Anchor.Y));
            Assert.Same(Points[0].Attributes, window.Content);
            Launcher.Input("Map Click 3 4");
            Assert.True(window.IsOpen);
        }

        [Fact]
        public void AClickOnAnOpenInfoWindowClosesIt()
        {
            AddPoint("3 4", "1", "2", "3");
            InfoWindow window = LatestInfoWindow;
            Assert.True(window.IsOpen);
            Launcher.Input("InfoWindow Click");
            Assert.False(window.IsOpen);
        }

        [Fact]
        public void StatisticsPutsOnePieChartPerPointOnOneLayerEachPress()
        {
            AddPoint("3 4", "1.5", "2", "3");
            AddPoint("5 6", "4", "5", "6");
            Launcher.Input("StatisticsButton Press");
            Launcher.Input("StatisticsButton Press");

            // Two presses still leave one ElementLayer, because the layer is reused rather than
            // added again.
            ElementLayer layer = Assert.Single(Map.Layers.OfType<ElementLayer>());
            Assert.Equal("统计图层", layer.ID);
            Assert.All(layer.Children, chart => Assert.Equal("污染物浓度统计图", Assert.Single(((Chart)chart).Titles).Text));
            // The data points come in point order, each chart's series listing A, B, C, with the
            // typed texts read as numbers.
            Assert.Equal(new[] { ("污染物A", 1.5), ("污染物B", 2), ("污染物C", 3), ("污染物A", 4), ("污染物B", 5), ("污染物C", 6.0) },
                layer.Children.SelectMany(chart => Assert.Single(((Chart)chart).Series).DataPoints).Select(p => (p.AxisXLabel, p.YValue)));
        }

        [Fact]
        public void AValueThatIsNotANumberEndsInTheMessageBoxAndAddsNoChartLayer()
        {
            AddPoint("3 4", "high", "2", "3");
            Launcher.Input("StatisticsButton Press");

            // Parsing "high" throws a FormatException, which ends in the message box, and no chart
            // layer is created, so looking the layer up by name gives null.
            Assert.StartsWith("MessageBox: System.FormatException: ", page.ToString());
            Assert.Null(Map.Layers["统计图层"]);
        }
    }
}
