// Stand-in for Silverlight's element classes: they render nothing and hold what the code and XAML set.
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Markup;

namespace System.Windows
{
    public class UIElement
    {
        public Visibility Visibility { get; set; }

        public event MouseButtonEventHandler MouseLeftButtonDown;

        public event MouseButtonEventHandler MouseLeftButtonUp;

        public event MouseEventHandler MouseMove;

        // A click on the element, as the launcher gives it.
        internal void Click()
        {
            MouseLeftButtonDown?.Invoke(this, new MouseButtonEventArgs());
            MouseLeftButtonUp?.Invoke(this, new MouseButtonEventArgs());
        }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class FrameworkElement : UIElement
    {
        // The names of the XAML that LoadComponent loaded onto this element.
        internal NameScope Names;

        public string Name { get; set; }

        public double Width { get; set; } = double.NaN;

        public double Height { get; set; } = double.NaN;

        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

        public object FindName(string name)
        {
            return Names?.FindName(name);
        }
    }

    // Settable and Dictionary-derived, so that Mono's System.Xaml adds the keyed items of a Resources element.
    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    [ContentProperty("Content")]
    public class DataTemplate
    {
        public object Content { get; set; }
    }

    public struct Point
    {
        public double X { get; set; }

        public double Y { get; set; }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    // A message box shows its text on the hosting page, which the launcher shows.
    public static class MessageBox
    {
        internal static Action<string> Page;

        public static void Show(string messageBoxText)
        {
            Page?.Invoke(messageBoxText);
        }
    }

    internal sealed class NameScope : Dictionary<string, object>, INameScope
    {
        public object FindName(string name)
        {
            return TryGetValue(name, out object value) ? value : null;
        }

        // x:Name is also the element's Name.
        public void RegisterName(string name, object scopedElement)
        {
            this[name] = scopedElement;
            if (scopedElement is FrameworkElement element)
            {
                element.Name = name;
            }
        }

        public void UnregisterName(string name)
        {
            Remove(name);
        }
    }
}

namespace System.Windows.Controls
{
    [ContentProperty("Content")]
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    // Mono's System.Xaml reads no more than one element inside a member that the type lacks, so a Grid holds
    // its row and column definitions; it lays nothing out.
    public class Grid : Panel
    {
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();

        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
    }

    public class RowDefinition
    {
    }

    public class ColumnDefinition
    {
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";

        // Typing into the box, as the launcher gives it.
        internal void Type(string text)
        {
            Text += text;
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class StackPanel : Panel
    {
    }

    public class ProgressBar : FrameworkElement
    {
        public double Value { get; set; }
    }

    [ContentProperty("Content")]
    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class Button : ContentControl
    {
        public new event RoutedEventHandler Click;

        // A press of the button, as the launcher gives it.
        internal void Press()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    // A shown child window is open, and the launcher gives input to its elements, until DialogResult closes it.
    public class ChildWindow : ContentControl
    {
        internal static readonly List<ChildWindow> Opened = new List<ChildWindow>();

        private bool? dialogResult;

        public bool? DialogResult
        {
            get { return dialogResult; }
            set
            {
                dialogResult = value;
                Opened.Remove(this);
            }
        }

        public void Show()
        {
            Opened.Add(this);
        }
    }
}

namespace System.Windows.Input
{
    public class MouseEventArgs : RoutedEventArgs
    {
        // Where the mouse is, set by whoever raises the event.
        internal Point Position;

        public Point GetPosition(UIElement relativeTo)
        {
            return Position;
        }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public class MouseButtonEventArgs : MouseEventArgs
    {
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}

namespace System.Windows.Media
{
    public class Brush
    {
    }
}
