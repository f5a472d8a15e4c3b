// Launcher of the Silverlight stand-in: does the Silverlight plug-in's part for an application assembly. It
// creates the application, raises Startup, runs what the dispatcher was given, routes an exception that escapes
// a handler to UnhandledException, shows what the page is given to Eval, and prints RootVisual's tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Browser;

namespace SilverlightLauncher
{
    public static class Launcher
    {
        private static Application application;

        // SilverlightLauncher.exe <application assembly> <its Application class>
        public static void Main(string[] args)
        {
            Application app = Start(Assembly.LoadFrom(args[0]).GetType(args[1], true), Console.Out);
            Print(app.RootVisual, Console.Out);
            Run(new Action(app.OnExit));
        }

        public static Application Start(Type applicationType, TextWriter page)
        {
            HtmlPage.Window.Page = code => page.WriteLine("HtmlPage.Window.Eval: " + code);
            application = (Application)Activator.CreateInstance(applicationType);
            Run(new Action(application.OnStartup));
            return application;
        }

        // Runs a handler as the plug-in does: on the dispatcher, then all the work that it queues there; an
        // exception that escapes goes to UnhandledException and, unless a handler marks it handled, on out.
        public static void Run(Delegate handler, params object[] args)
        {
            Dispatcher dispatcher = Deployment.Current.Dispatcher;
            dispatcher.BeginInvoke(handler, args);
            while (dispatcher.Work.Count > 0)
            {
                KeyValuePair<Delegate, object[]> work = dispatcher.Work.Dequeue();
                try
                {
                    work.Key.DynamicInvoke(work.Value);
                }
                catch (TargetInvocationException e)
                {
                    if (!application.OnUnhandledException(e.InnerException))
                    {
                        throw;
                    }
                }
            }
        }

        // Prints each element with its type, x:Name and the values set on it (those that differ from their
        // defaults), then the elements it holds, indented.
        public static void Print(object element, TextWriter output, string indent = "")
        {
            List<object> children = new List<object>();
            output.Write(indent + element.GetType().FullName);
            foreach (PropertyInfo property in element.GetType().GetProperties())
            {
                object value = property.GetValue(element, null);
                if (value is string || value is ValueType)
                {
                    object unset = value is string ? "" : Activator.CreateInstance(value.GetType());
                    if (!Equals(value, unset) && !Equals(value, double.NaN))
                    {
                        output.Write(" " + (property.Name == "Name" ? "x:Name" : property.Name) + "=" + Convert.ToString(value, CultureInfo.InvariantCulture));
                    }
                }
                else if (value is IEnumerable items)
                {
                    foreach (object item in items)
                    {
                        children.Add(item);
                    }
                }
                else if (value != null)
                {
                    children.Add(value);
                }
            }
            output.WriteLine();
            foreach (object child in children)
            {
                Print(child, output, indent + "    ");
            }
        }
    }
}
