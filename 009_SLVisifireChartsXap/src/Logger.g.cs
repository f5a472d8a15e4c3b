namespace SLVisifireChartsXap {
    
    
    public partial class Logger : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBox logger;
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/SLVisifireChartsXap;component/Logger.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.logger = ((System.Windows.Controls.TextBox)(this.FindName("logger")));
        }
    }
}
