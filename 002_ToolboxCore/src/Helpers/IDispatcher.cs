/*
 * Lets callers run an Action through Invoke, or through BeginInvoke, which returns a trackable WPF
 * DispatcherOperation.
 */
using System;
using System.Windows.Threading;

namespace Toolbox.Core.Helpers
{
    public interface IDispatcher
    {
        void Invoke(Action action);
        DispatcherOperation BeginInvoke(Action action);
    }
}
