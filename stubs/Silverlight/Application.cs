// Stand-in for Silverlight's System.Windows.Application: the events the plug-in raises (through the launcher)
// and LoadComponent, which loads a component's XAML onto it with Mono's System.Xaml.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xaml;

namespace System.Windows
{
    public class Application
    {
        public UIElement RootVisual { get; set; }

        public event StartupEventHandler Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void OnStartup()
        {
            Startup?.Invoke(this, new StartupEventArgs());
        }

        internal void OnExit()
        {
            Exit?.Invoke(this, EventArgs.Empty);
        }

        // Returns whether a handler marked the exception handled.
        internal bool OnUnhandledException(Exception exception)
        {
            ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs(exception, false);
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }

        // Loads "/<assembly>;component/<file>", an embedded resource of that assembly, onto component: event
        // attributes are hooked to component's methods, x:Name is registered for FindName, and members that
        // this stand-in does not have (layout, brushes, margins) are passed over.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name == parts[0]);
            NameScope names = new NameScope();
            using (Stream stream = assembly.GetManifestResourceStream(parts[1]))
            using (XamlXmlReader reader = new XamlXmlReader(stream))
            using (XamlObjectWriter writer = new XamlObjectWriter(reader.SchemaContext,
                new XamlObjectWriterSettings { RootObjectInstance = component, ExternalNameScope = names, RegisterNamesOnExternalNamescope = true }))
            {
                int skipped = 0;
                while (reader.Read())
                {
                    if (skipped > 0 || reader.NodeType == XamlNodeType.StartMember && reader.Member.IsUnknown)
                    {
                        skipped += reader.NodeType == XamlNodeType.StartMember ? 1 : reader.NodeType == XamlNodeType.EndMember ? -1 : 0;
                        continue;
                    }
                    writer.WriteNode(reader);
                }
            }
            if (component is FrameworkElement element)
            {
                element.Names = names;
            }
        }
    }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public sealed class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }
}
