/*
 * Sets up the Silverlight application. The constructor attaches startup, exit and
 * unhandled-exception handlers, records the instance in a static list of weak references, and
 * loads App.xaml. On startup a new MainPage becomes the root visual. When no debugger is attached,
 * an unhandled exception is marked handled and its message and stack trace are rethrown as a
 * JavaScript error in the hosting page.
 */
namespace CircularGauge {
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class App : System.Windows.Application {
        
        private bool _contentLoaded;

        private static System.Collections.Generic.List<System.WeakReference> __ENCList = new System.Collections.Generic.List<System.WeakReference>();

        [System.Diagnostics.DebuggerNonUserCode()]
        private static void __ENCAddToList(object value) {
            int index;
            int i;
            bool lockTaken = false;
            try {
                // lockTaken lets the finally block release only a lock that was actually acquired.
                System.Threading.Monitor.Enter(__ENCList, ref lockTaken);
                if ((__ENCList.Count == __ENCList.Capacity)) {
                    index = 0;
                    int last = (__ENCList.Count - 1);
                    i = 0;
                    while ((i <= last)) {
                        System.WeakReference item = __ENCList[i];
                        if (item.IsAlive) {
                            if ((i != index)) {
                                __ENCList[index] = __ENCList[i];
                            }
                            index++;
                        }
                        i++;
                    }
                    __ENCList.RemoveRange(index, (__ENCList.Count - index));
                    __ENCList.Capacity = __ENCList.Count;
                }
                __ENCList.Add(new System.WeakReference(value));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(__ENCList);
                }
            }
        }

        public App() {
            this.UnhandledException += new System.EventHandler<System.Windows.ApplicationUnhandledExceptionEventArgs>(this.Application_UnhandledException);
            this.Startup += new System.Windows.StartupEventHandler(this.Application_Startup);
            this.Exit += new System.EventHandler(this.Application_Exit);
            __ENCAddToList(this);
            this.InitializeComponent();
        }
        private void Application_Startup(object o, System.Windows.StartupEventArgs e) {
            this.RootVisual = new MainPage();
        }
        
        private void Application_Exit(object o, System.EventArgs e) {
        }
        
        private void Application_UnhandledException(object sender, System.Windows.ApplicationUnhandledExceptionEventArgs e) {
            // With a debugger attached, Handled stays false and the exception is left unhandled.
            if (!System.Diagnostics.Debugger.IsAttached) {
                e.Handled = true;
                // The report is queued on the dispatcher rather than run inside the handler.
                System.Windows.Deployment.Current.Dispatcher.BeginInvoke(new System.Action<System.Windows.ApplicationUnhandledExceptionEventArgs>(this.ReportErrorToDOM), e);
            }
        }
        
        private void ReportErrorToDOM(System.Windows.ApplicationUnhandledExceptionEventArgs e) {
            // Any exception while building or evaluating the script is caught and discarded.
            try {
                string errorMsg = (e.ExceptionObject.Message + e.ExceptionObject.StackTrace);
                // Double quotes become single quotes and CRLF pairs become a literal backslash-n,
                // keeping the text inside one double-quoted JavaScript string on one line.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");
                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// _contentLoaded turns repeat calls into no-ops, so App.xaml loads at most once per
        /// instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/CircularGauge;component/App.xaml", System.UriKind.Relative));
        }
    }
}
