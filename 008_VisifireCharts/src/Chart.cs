using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Visifire.Charts
{
    /// <summary>
    /// Visifire.Charts.Chart class: a chart that shows its titles and data series.
    /// </summary>
    public class Chart : FrameworkElement
    {
        /// <summary>
        /// Background of the chart.
        /// </summary>
        public Brush Background { get; set; }

        /// <summary>
        /// Brush of the chart's border.
        /// </summary>
        public Brush BorderBrush { get; set; }

        /// <summary>
        /// Whether the chart shows the indicator of the data point under the mouse.
        /// </summary>
        public Boolean IndicatorEnabled { get; set; }

        /// <summary>
        /// Whether the chart is drawn with a lighting effect.
        /// </summary>
        public Boolean LightingEnabled { get; set; }

        /// <summary>
        /// Titles shown on the chart.
        /// </summary>
        public List<Title> Titles { get; } = new List<Title>();

        /// <summary>
        /// Data series shown on the chart.
        /// </summary>
        public List<DataSeries> Series { get; } = new List<DataSeries>();
    }

    /// <summary>
    /// Visifire.Charts.Title class: a title of a chart.
    /// </summary>
    public class Title
    {
        /// <summary>
        /// Text of the title.
        /// </summary>
        public String Text { get; set; }
    }

    /// <summary>
    /// Visifire.Charts.DataSeries class: a series of data points, drawn as RenderAs says.
    /// </summary>
    public class DataSeries
    {
        /// <summary>
        /// How the series is drawn.
        /// </summary>
        public RenderAs RenderAs { get; set; }

        /// <summary>
        /// Data points of the series.
        /// </summary>
        public List<DataPoint> DataPoints { get; } = new List<DataPoint>();
    }

    /// <summary>
    /// Visifire.Charts.DataPoint class: a value of a data series with its label.
    /// </summary>
    public class DataPoint
    {
        /// <summary>
        /// Whether the point's slice is drawn apart from the pie.
        /// </summary>
        public Boolean Exploded { get; set; }

        /// <summary>
        /// Label of the point on the X axis, or of its slice.
        /// </summary>
        public String AxisXLabel { get; set; }

        /// <summary>
        /// Value of the point.
        /// </summary>
        public Double YValue { get; set; }
    }
}
