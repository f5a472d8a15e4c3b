// Launcher of the Silverlight stand-in: does the Silverlight plug-in's part for an application assembly. It
// creates the application, raises Startup, runs what the dispatcher was given, routes an exception that escapes
// a handler to UnhandledException, shows what the page is given to Eval and MessageBox, gives the user's input,
// and prints RootVisual's tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;

namespace SilverlightLauncher
{
    public static class Launcher
    {
        private static Application application;

        // SilverlightLauncher.exe <application assembly> <its Application class> ["<input>" ...]
        public static void Main(string[] args)
        {
            Application app = Start(Assembly.LoadFrom(args[0]).GetType(args[1], true), Console.Out);
            foreach (string input in args.Skip(2))
            {
                Input(input);
            }
            Print(app.RootVisual, Console.Out);
            Run(new Action(app.OnExit));
        }

        public static Application Start(Type applicationType, TextWriter page)
        {
            HtmlPage.Window.Page = code => page.WriteLine("HtmlPage.Window.Eval: " + code);
            MessageBox.Page = text => page.WriteLine("MessageBox: " + text);
            ChildWindow.Opened.Clear();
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

        // Gives the user's input "<x:Name> <Click|Press|Type> [values]" to the named element of the latest open
        // child window, else of the page, else to the latest open element of the page whose type has that name,
        // as the plug-in would: "Map Click 3 4" clicks a map at map point (3, 4), "InfoWindow Click" clicks an
        // info window, "OKButton Press" presses a button, "AddPollutionATextBox Type 12" types 12 into a text box.
        public static void Input(string input)
        {
            string[] words = input.Split(' ');
            object element = ChildWindow.Opened.Select(window => window.FindName(words[0])).LastOrDefault(found => found != null)
                ?? ((FrameworkElement)application.RootVisual).FindName(words[0])
                ?? Elements(application.RootVisual).LastOrDefault(found => found.GetType().Name == words[0]
                    && !Equals(found.GetType().GetProperty("IsOpen")?.GetValue(found, null), false));
            MethodInfo method = element.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .First(m => string.Equals(m.Name, words[1], StringComparison.OrdinalIgnoreCase) && m.GetParameters().Length == words.Length - 2);
            Type[] types = method.GetParameters().Select(parameter => parameter.ParameterType).ToArray();
            Run(Delegate.CreateDelegate(Expression.GetDelegateType(types.Concat(new[] { typeof(void) }).ToArray()), element, method),
                types.Select((type, i) => Convert.ChangeType(words[i + 2], type, CultureInfo.InvariantCulture)).ToArray());
        }

        // The element and those it holds, in the page's order.
        private static IEnumerable<UIElement> Elements(UIElement element)
        {
            IEnumerable<UIElement> children = (IEnumerable<UIElement>)(element as Panel)?.Children ?? new[] { (element as UserControl)?.Content };
            return new[] { element }.Concat(children.Where(child => child != null).SelectMany(Elements));
        }

        public static void Print(object element, TextWriter output)
        {
            Print(element, output, "", new HashSet<object>());
        }

        // Prints each element with its type, x:Name and the values set on it (those that differ from their
        // defaults) and a dictionary's entries as [key], then, unless it was printed above, the elements it
        // holds, indented.
        private static void Print(object element, TextWriter output, string indent, HashSet<object> printed)
        {
            List<KeyValuePair<string, object>> children = new List<KeyValuePair<string, object>>();
            output.Write(indent + element.GetType());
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
                else if (value is IDictionary entries)
                {
                    foreach (DictionaryEntry entry in entries)
                    {
                        if (entry.Value is string || entry.Value is ValueType)
                        {
                            output.Write(" [" + entry.Key + "]=" + Convert.ToString(entry.Value, CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            children.Add(new KeyValuePair<string, object>("[" + entry.Key + "] ", entry.Value));
                        }
                    }
                }
                else if (value is IEnumerable items)
                {
                    foreach (object item in items)
                    {
                        children.Add(new KeyValuePair<string, object>("", item));
                    }
                }
                else if (value != null)
                {
                    children.Add(new KeyValuePair<string, object>("", value));
                }
            }
            output.WriteLine();
            if (printed.Add(element))
            {
                foreach (KeyValuePair<string, object> child in children)
                {
                    Print(child.Value, output, indent + "    " + child.Key, printed);
                }
            }
        }
    }
}
