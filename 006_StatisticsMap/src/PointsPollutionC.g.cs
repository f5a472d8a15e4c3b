namespace StatisticsMap {
    
    
    public partial class PointsPollutionC : System.Windows.Controls.ChildWindow {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBlock label1;
        
        internal System.Windows.Controls.TextBox AddPollutionATextBox;
        
        internal System.Windows.Controls.TextBlock label2;
        
        internal System.Windows.Controls.TextBox AddPollutionBTextBox;
        
        internal System.Windows.Controls.TextBlock label3;
        
        internal System.Windows.Controls.TextBox AddPollutionCTextBox;
        
        internal System.Windows.Controls.Button CancelButton;
        
        internal System.Windows.Controls.Button OKButton;
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/StatisticsMap;component/PointsPollutionC.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.label1 = ((System.Windows.Controls.TextBlock)(this.FindName("label1")));
            this.AddPollutionATextBox = ((System.Windows.Controls.TextBox)(this.FindName("AddPollutionATextBox")));
            this.label2 = ((System.Windows.Controls.TextBlock)(this.FindName("label2")));
            this.AddPollutionBTextBox = ((System.Windows.Controls.TextBox)(this.FindName("AddPollutionBTextBox")));
            this.label3 = ((System.Windows.Controls.TextBlock)(this.FindName("label3")));
            this.AddPollutionCTextBox = ((System.Windows.Controls.TextBox)(this.FindName("AddPollutionCTextBox")));
            this.CancelButton = ((System.Windows.Controls.Button)(this.FindName("CancelButton")));
            this.OKButton = ((System.Windows.Controls.Button)(this.FindName("OKButton")));
        }
    }
}
