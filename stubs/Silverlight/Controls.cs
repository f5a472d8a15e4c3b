// Stand-in for Silverlight's element classes: they render nothing and hold what the code and XAML set.
using System.Collections.Generic;
using System.Windows.Markup;

namespace System.Windows
{
    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        // The names of the XAML that LoadComponent loaded onto this element.
        internal NameScope Names;

        public string Name { get; set; }

        public double Width { get; set; } = double.NaN;

        public double Height { get; set; } = double.NaN;

        public object FindName(string name)
        {
            return Names?.FindName(name);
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

    public class Grid : Panel
    {
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";
    }
}
