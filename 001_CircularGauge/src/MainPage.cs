/*
 * Loads the page from MainPage.xaml, then adds in code a 300 by 300 Visifire gauge with one needle
 * indicator set to 20 to the LayoutRoot grid. InitializeComponent must run before CreateGauge,
 * because it assigns LayoutRoot through FindName; until then the grid field is null.
 */
namespace CircularGauge {
    
    
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class MainPage : System.Windows.Controls.UserControl {
        
        [System.Runtime.CompilerServices.AccessedThroughProperty("LayoutRoot")]
        private System.Windows.Controls.Grid _LayoutRoot;
        
        private bool _contentLoaded;
        
        public MainPage() {
            this.InitializeComponent();
            this.CreateGauge();
        }
        
        private void CreateGauge() {
            Visifire.Gauges.Gauge gauge = new Visifire.Gauges.Gauge();
            gauge.Width = 300;
            gauge.Height = 300;
            Visifire.Gauges.NeedleIndicator indicator = new Visifire.Gauges.NeedleIndicator();
            indicator.Value = 20;
            gauge.Indicators.Add(indicator);
            this.LayoutRoot.Children.Add(gauge);
        }
        
        internal virtual System.Windows.Controls.Grid LayoutRoot {
            [System.Diagnostics.DebuggerNonUserCode()]
            get {
                return this._LayoutRoot;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                this._LayoutRoot = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/CircularGauge;component/MainPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
        }
    }
}
