/*
 * Modal dialog where the user enters three pollution values. Confirming closes it and raises
 * OnAddPollutionValue, so the map page can read its text boxes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ESRI.ArcGIS.Client.Geometry;

namespace StatisticsMap
{
    public partial class PointsPollutionC : ChildWindow
    {
        public PointsPollutionC()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            // 传递添加的污染参数
            OnAddPollutionValue(this, new EventArgs());
        }
        public event EventHandler OnAddPollutionValue;

        /// <summary>
        /// Cancel closes the dialog without raising the event, so no point is added.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;

        }
    }
}
