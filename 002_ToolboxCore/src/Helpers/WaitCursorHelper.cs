namespace Toolbox.Core.Helpers
{
  using System;
  using System.Windows.Input;

  /// <summary>
  /// Wait cursor helper controls the mouse cursor.
  /// </summary>
  internal class WaitCursorHelper : IDisposable
  {
    private Cursor _previousCursor;
    /// <summary>
    /// Restores whatever override was active before, so nested helpers unwind correctly when
    /// disposed in reverse order.
    /// </summary>
    public WaitCursorHelper()
    {
      _previousCursor = Mouse.OverrideCursor;

      Mouse.OverrideCursor = Cursors.Wait;
    }

    public void Dispose()
    {
      Mouse.OverrideCursor = _previousCursor;
    }
  }
}
