/*
 * Lets a user click the map to drop pollution sample points, then draws a pie chart beside each
 * one. A click stores the map coordinates and opens a PointsPollutionC dialog. When that dialog
 * raises OnAddPollutionValue, the handler reads its three text boxes into a new graphic's
 * attributes, adds the graphic to the points layer and opens an info window. The statistics button
 * later walks every graphic in that layer and builds one chart from those same attribute keys, so
 * the add handler and CreateChart must agree on key names.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ESRI.ArcGIS.Client.Geometry;
using ESRI.ArcGIS.Client;
using ESRI.ArcGIS.Client.Symbols;
using ESRI.ArcGIS.Client.Toolkit;

using Visifire.Charts;
using ESRI.ArcGIS.Client.Tasks;

namespace StatisticsMap
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Dialog from the most recent map click; the add handler reads the entered values back
        /// from this field, so it must still refer to the dialog that raised the event.
        /// </summary>
        private PointsPollutionC pollutionValue;
        private FeatureSet feature = new FeatureSet();
        /// <summary>
        /// Points layer looked up by name in the constructor; it holds every added sample and is
        /// the input to CreateChart.
        /// </summary>
        private GraphicsLayer gplayer;
        private double PositionX;
        private double PositionY;
        private MapPoint mappoint;
        /// <summary>
        /// Only the latest info window is kept here; earlier ones stay in LayoutRoot but are no
        /// longer reachable from this field.
        /// </summary>
        private InfoWindow infoWindow;
        List<MutiPointsLocation> MutiPoints = new List<MutiPointsLocation>();

        public class MutiPointsLocation
        {
            public string LocationNum { get; set; }
            public string LocationX { get; set; }
            public string LocationY { get; set; }
            public string PolutionC { get; set; }
            public MutiPointsLocation(string locationNum,string locationx, string locationy, string pollutionC)
            {
                this.LocationNum = locationNum;
                this.LocationX = locationx;
                this.LocationY = locationy;
                this.PolutionC = pollutionC;
            }
        }

        #region 监测点横纵坐标

        /// <summary>
        /// Appends to the shared MutiPoints list and returns that same list instance, not a copy.
        /// </summary>
        public List<MutiPointsLocation> AddPoints(string locationN,string locationX, string locationY, string pollutionC)
        {
            MutiPointsLocation mulitPoints = new MutiPointsLocation(locationN,locationX, locationY, pollutionC);
            MutiPoints.Add(mulitPoints);
            return MutiPoints;
        }

        #endregion

        /// <summary>
        /// Sequence number stored on each new graphic; it is incremented only after being written,
        /// so the first point gets 0 and the second gets 1.
        /// </summary>
        private int locationNum = 0;
        public MainPage()
        {
            InitializeComponent();

            // The cast gives null if the named layer is missing or is not a GraphicsLayer.
            gplayer = Map.Layers["网格划分点"] as GraphicsLayer;
        }

        private void Map_Progress(object sender, ESRI.ArcGIS.Client.ProgressEventArgs e)
        {
            // Shows the progress overlay while loading is under 100 percent and collapses it once
            // the map reports 100.
            if (e.Progress < 100)
            {
                progressGrid.Visibility = Visibility.Visible;
                MyProgressBar.Value = e.Progress;
                ProgressValueTextBlock.Text = string.Format("{0}%", e.Progress);
            }
            else
            {
                progressGrid.Visibility = Visibility.Collapsed;
            }
        }

        private void Map_MouseMove(object sender, MouseEventArgs e)
        {
            // Only active if map has extent
            if (Map.Extent != null)
            {
                // Get current mouse position
                Point mousePosition = e.GetPosition(Map);

                // Convert to map units
                MapPoint mapPoint = Map.ScreenToMap(mousePosition);

                // Normalize x value if crossing Central Meridian
                if (Map.WrapAroundIsActive) mapPoint = ESRI.ArcGIS.Client.Geometry.Geometry.NormalizeCentralMeridian(mapPoint) as MapPoint;
            }
        }

        private void Map_MouseClick(object sender, ESRI.ArcGIS.Client.Map.MouseEventArgs e)
        {
            // The coordinates are kept in fields because the graphic is built later, when the
            // dialog is confirmed, not in this handler.
            PositionX = e.MapPoint.X;
            PositionY = e.MapPoint.Y;
            pollutionValue = new PointsPollutionC();
            // Each click creates a fresh dialog and subscribes to it, so the add handler runs once
            // per confirmed dialog.
            pollutionValue.OnAddPollutionValue += new EventHandler(pollutionValue_OnAddPollutionValue);
            pollutionValue.Show();

            mappoint = e.MapPoint;
        }

        private void pollutionValue_OnAddPollutionValue(object sender, EventArgs e)
        {

            //该方法中创建新的graphic，并向graphiclayer中添加graphic
            Graphic graphic = new Graphic()
            {
                Geometry = new MapPoint(PositionX, PositionY),
                Symbol = this.LayoutRoot.Resources["MarkerSymbol"] as Symbol
            };

            #region 获取用户录入的所有信息并创建属性字典表

            // 用RealPConcentration来保存设置的Pollution值保存下来
            graphic.Attributes.Add("RealPConcentration", pollutionValue.AddPollutionATextBox.Text);
            // Keys do not follow the text box names: PolutionC holds the A box and PolutionA holds
            // the C box. CreateChart reads them crosswise, so each slice label still matches its
            // box.
            graphic.Attributes.Add("Location", string.Format("x={0}, y={1}", PositionX, PositionY));
            graphic.Attributes.Add("PolutionC", pollutionValue.AddPollutionATextBox.Text);
            graphic.Attributes.Add("PolutionB", pollutionValue.AddPollutionBTextBox.Text);
            graphic.Attributes.Add("PolutionA", pollutionValue.AddPollutionCTextBox.Text);
            graphic.Attributes.Add("LocationNum", locationNum);

            #endregion

            gplayer.Graphics.Add(graphic);

            // The window is anchored at the clicked MapPoint and bound to the attribute
            // dictionary, so the XAML template shows the values just entered.
            infoWindow = new InfoWindow()
            {
                Anchor = mappoint,
                IsOpen = true,
                Map = Map,
                ContentTemplate = this.LayoutRoot.Resources["MyFeatureLayerInfoWindowTemplate"] as DataTemplate,
                Content = graphic.Attributes
            };
            infoWindow.MouseLeftButtonDown += MyInfoWindow_MouseLeftButtonUp;
            locationNum++;
            LayoutRoot.Children.Add(infoWindow);
        }

        private void MyInfoWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            InfoWindow infowindow = sender as InfoWindow;
            infowindow.IsOpen = false;
        }

        private void GraphicsLayer_MouseLeftButtonDown(object sender, GraphicMouseButtonEventArgs e)
        {
            // Reuses the most recent info window, moving it to the clicked graphic and toggling
            // it, so a second click on the same graphic closes it.
            infoWindow.Anchor = e.Graphic.Geometry as MapPoint;
            infoWindow.Content = e.Graphic.Attributes;
            infoWindow.IsOpen = !infoWindow.IsOpen;
        }
        #region 生成点图层的统计图表，每个点附近都有一个图表
        //根据传入的GraphicsLayer，生成图表图层
        public void CreateChart(GraphicsLayer graphicslayer)
        {
            try
            {
                //添加图层，存放Chart
                ElementLayer cLayer = new ElementLayer();
                // The fixed ID lets the next run find and remove this layer, so repeated button
                // clicks replace the charts rather than stacking them.
                cLayer.ID = "统计图层";
                cLayer.Opacity = 0.7;
                // 首先检查是否已存在统计图层
                if (Map.Layers["统计图层"] != null)
                {
                    // 需要在关联的现有图层中删除 
                    Map.Layers.Remove(Map.Layers["统计图层"]);
                }
                // The old layer is already removed before this loop. If any conversion throws, the
                // catch shows the error and no chart layer remains on the map.
                foreach (var graphic in graphicslayer.Graphics)
                {
                    Chart chart = new Chart();
                    chart.Background = null;
                    chart.BorderBrush = null;
                    chart.IndicatorEnabled = false;
                    chart.LightingEnabled = false;
                    chart.Height = 300;
                    chart.Width = 400;
                    Title title = new Title()
                    {
                        Text = "污染物浓度统计图"
                    };
                    chart.Titles.Add(title);

                    DataSeries dataSeries = new DataSeries();
                    dataSeries.RenderAs = RenderAs.Pie;

                    // Builds three slices in the order A, B, C; the switch picks which attribute
                    // and label each slice gets.
                    for (int i = 0; i < 3; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DataPoint DP1 = new DataPoint();
                                DP1.Exploded = true;
                                DP1.AxisXLabel = "污染物A";
                                DP1.YValue = Convert.ToDouble(graphic.Attributes["PolutionC"]);
                                dataSeries.DataPoints.Add(DP1);
                                break;
                            case 1:
                                DataPoint DP2 = new DataPoint();
                                DP2.Exploded = true;
                                DP2.AxisXLabel = "污染物B";
                                DP2.YValue = Convert.ToDouble(graphic.Attributes["PolutionB"]);
                                dataSeries.DataPoints.Add(DP2);
                                break;
                            case 2:
                                DataPoint DP3 = new DataPoint();
                                DP3.AxisXLabel = "污染物C";
                                DP3.Exploded = true;
                                DP3.YValue = Convert.ToDouble(graphic.Attributes["PolutionA"]);
                                dataSeries.DataPoints.Add(DP3);
                                break;
                            default:
                                break;
                        }
                    }

                    chart.Series.Add(dataSeries);

                    // 对每个x,y 显示的chart创建Envelope，将该Envelope作为图表图层的范围，放置在地图上
                    MapPoint mapPoint = graphic.Geometry as MapPoint;
                    // A zero-size envelope at the point places the chart at that map location.
                    Envelope mapPointEnevelope = new Envelope(mapPoint.X, mapPoint.Y, mapPoint.X, mapPoint.Y);
                    ElementLayer.SetEnvelope(chart, mapPointEnevelope);
                    cLayer.Children.Add(chart);
                }
                Map.Layers.Add(cLayer);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        #endregion
        private void StatisticsButton_Click(object sender, RoutedEventArgs e)
        {
            #region 生成点图层的统计图表
            // 由于需要图表显示，所以这里采用图层方式，先实现图层的渲染
            CreateChart(gplayer);
            #endregion
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
