// Stand-in for Silverlight's {Binding} and {StaticResource} markup: it resolves neither, as no code reads the
// value. Mono's System.Xaml needs [ConstructorArgument] for a positional value, and fails on a markup extension
// named shorter than "Extension", so {Binding} finds BindingExtension.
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
