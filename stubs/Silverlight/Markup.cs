// Stand-in for Silverlight's {Binding} and {StaticResource} markup. The stand-in resolves neither: no code
// reads a bound or looked-up value, so the member stays unset. Mono's System.Xaml passes the positional value
// to the constructor through the property marked [ConstructorArgument]. Binding is named BindingExtension, which
// {Binding} finds as well: Mono's System.Xaml fails on a markup extension whose name is shorter than "Extension".
using System.Windows.Markup;

namespace System.Windows
{
    public class StaticResourceExtension : MarkupExtension
    {
        public StaticResourceExtension(object resourceKey)
        {
            ResourceKey = resourceKey;
        }

        [ConstructorArgument("resourceKey")]
        public object ResourceKey { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return null;
        }
    }
}

namespace System.Windows.Data
{
    public class BindingExtension : MarkupExtension
    {
        public BindingExtension()
        {
        }

        public BindingExtension(string path)
        {
            Path = path;
        }

        [ConstructorArgument("path")]
        public string Path { get; set; }

        public string ElementName { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return null;
        }
    }
}
