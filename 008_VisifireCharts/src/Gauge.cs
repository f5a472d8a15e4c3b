using System;
using System.Collections.Generic;
using System.Windows;

namespace Visifire.Gauges
{
    /// <summary>
    /// Visifire.Gauges.Gauge class: a gauge that shows its indicators.
    /// </summary>
    public class Gauge : FrameworkElement
    {
        /// <summary>
        /// Indicators shown by the gauge.
        /// </summary>
        public List<NeedleIndicator> Indicators { get; } = new List<NeedleIndicator>();
    }

    /// <summary>
    /// Visifire.Gauges.NeedleIndicator class: a needle that points at its value on the gauge.
    /// </summary>
    public class NeedleIndicator
    {
        /// <summary>
        /// Value the needle points at.
        /// </summary>
        public Double Value { get; set; }
    }
}
