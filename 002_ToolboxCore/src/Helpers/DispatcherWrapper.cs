/*
 * Routes actions to a WPF Dispatcher through IDispatcher, with one lazily created shared instance.
 */
namespace Toolbox.Core.Helpers
{
  using System;
  using System.Windows;
  using System.Windows.Threading;

  public class DispatcherWrapper : IDispatcher
  {
    private static readonly object SyncLock = new object();

    private static DispatcherWrapper _instance;

    private readonly Dispatcher _dispatcher;

    public static IDispatcher Instance
    {
      get
      {
        // The lock lets only one thread create the shared instance, and that first caller's
        // context decides which dispatcher it holds.
        lock (SyncLock)
        {
          if (_instance == null)
          {
            _instance = new DispatcherWrapper();
          }
        }

        return _instance;
      }
    }

    public DispatcherWrapper()
    {
      // Without a running Application this takes the calling thread's dispatcher, creating one for
      // that thread if none exists.
      _dispatcher = Application.Current != null ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher;
    }

    public void Invoke(Action action)
    {
      _dispatcher.Invoke(action);
    }

    public DispatcherOperation BeginInvoke(Action action)
    {
      return _dispatcher.BeginInvoke(action);
    }
  }
}
