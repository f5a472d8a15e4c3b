// Stand-in for Silverlight's Deployment and its UI thread's Dispatcher: BeginInvoke queues the work, which the
// launcher runs as the plug-in would.
using System.Collections.Generic;

namespace System.Windows
{
    public sealed class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public sealed class Dispatcher
    {
        internal readonly Queue<KeyValuePair<Delegate, object[]>> Work = new Queue<KeyValuePair<Delegate, object[]>>();

        public void BeginInvoke(Delegate d, params object[] args)
        {
            Work.Enqueue(new KeyValuePair<Delegate, object[]>(d, args));
        }

        public void BeginInvoke(Action a)
        {
            BeginInvoke(a, new object[0]);
        }
    }
}
