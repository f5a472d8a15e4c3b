// Stand-in for Silverlight's HTML bridge: the hosting page's window. Eval hands the script to the page, which
// the launcher shows.
namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public sealed class HtmlWindow
    {
        internal System.Action<string> Page;

        public object Eval(string code)
        {
            Page?.Invoke(code);
            return null;
        }
    }
}
