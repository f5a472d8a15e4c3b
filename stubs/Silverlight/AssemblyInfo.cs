// Stand-in for the Silverlight runtime's assembly attributes: the presentation XML namespace maps onto the
// stand-in's types, and the launcher, which does the plug-in's part, reaches what only the plug-in may touch.
using System.Runtime.CompilerServices;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows.Data")]
[assembly: InternalsVisibleTo("SilverlightLauncher")]
