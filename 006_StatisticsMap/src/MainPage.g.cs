namespace StatisticsMap {
    
    
    public partial class MainPage : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal ESRI.ArcGIS.Client.Map Map;
        
        internal ESRI.ArcGIS.Client.Toolkit.InfoWindow MyInfoWindow;
        
        internal ESRI.ArcGIS.Client.Toolkit.ScaleLine scaleBar;
        
        internal ESRI.ArcGIS.Client.Toolkit.Navigation nav;
        
        internal System.Windows.Controls.Grid progressGrid;
        
        internal System.Windows.Controls.ProgressBar MyProgressBar;
        
        internal System.Windows.Controls.TextBlock ProgressValueTextBlock;
        
        internal System.Windows.Controls.Button StatisticsButton;
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/StatisticsMap;component/MainPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.Map = ((ESRI.ArcGIS.Client.Map)(this.FindName("Map")));
            this.MyInfoWindow = ((ESRI.ArcGIS.Client.Toolkit.InfoWindow)(this.FindName("MyInfoWindow")));
            this.scaleBar = ((ESRI.ArcGIS.Client.Toolkit.ScaleLine)(this.FindName("scaleBar")));
            this.nav = ((ESRI.ArcGIS.Client.Toolkit.Navigation)(this.FindName("nav")));
            this.progressGrid = ((System.Windows.Controls.Grid)(this.FindName("progressGrid")));
            this.MyProgressBar = ((System.Windows.Controls.ProgressBar)(this.FindName("MyProgressBar")));
            this.ProgressValueTextBlock = ((System.Windows.Controls.TextBlock)(this.FindName("ProgressValueTextBlock")));
            this.StatisticsButton = ((System.Windows.Controls.Button)(this.FindName("StatisticsButton")));
        }
    }
}
