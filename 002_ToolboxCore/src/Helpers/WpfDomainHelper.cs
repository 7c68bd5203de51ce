/*
 * Creates a WPF user control and its view model inside a new application domain. It returns a
 * local FrameworkElement that shows the control, plus a remoting proxy to the view model. The
 * domain's initializer builds both objects and leaves them in domain data under two fixed slot
 * keys, and the creating domain then reads them from there.
 */
namespace Toolbox.Core.Helpers
{
  using System;
  using System.AddIn.Contract;
  using System.AddIn.Pipeline;
  using System.Diagnostics.CodeAnalysis;
  using System.IO;
  using System.Reflection;
  using System.Windows;
  using System.Windows.Controls;

  /// <summary>
  /// Hosts a WPF user control created in a separate application domain.
  /// </summary>
  public static class WpfDomainHelper
  {
    #region Constants

    /// <summary>
    /// InitDomain writes through these keys and CreateControl reads through them, so the two must
    /// stay in step.
    /// </summary>
    private const string ControlSlot = "Slot.A2176857-8FDB-4DBF-8F49-1A03A3A96B2A";

    private const string ViewModelSlot = "Slot.E4197338-4CCE-4242-AD18-08C74714EC4B";

    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// The create control.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <typeparam name="TC">User Control</typeparam>
    /// <typeparam name="TV">View Model</typeparam>
    /// <returns>The <see cref="FrameworkElement"/>.</returns>
    public static FrameworkElement CreateControl<TC, TV>(out TV viewModel) where TC : UserControl where TV : MarshalByRefObject
    {
      Assembly currentAssembly = typeof(TC).Assembly;

      var assemblyPath = Path.GetDirectoryName(currentAssembly.Location);
      // The arguments are, in order, the control's assembly name, the control type and the
      // view-model type, which InitDomain reads as args[0] to args[2]; both types must therefore
      // live in the same assembly.
      var appSetup = new AppDomainSetup
      {
        ApplicationBase = assemblyPath,
        PrivateBinPath = assemblyPath,
        AppDomainInitializerArguments = new[] { currentAssembly.FullName, typeof(TC).FullName, typeof(TV).FullName },
        AppDomainInitializer = InitDomain
      };

      var domain = AppDomain.CreateDomain("WPFDomain", null, appSetup);
      // TV derives from MarshalByRefObject, so this yields a proxy into the new domain rather than
      // a copy.
      viewModel = (TV)domain.GetData(ViewModelSlot);
      return FrameworkElementAdapters.ContractToViewAdapter((INativeHandleContract)domain.GetData(ControlSlot));
    }

    #endregion

    #region Methods

    /// <summary>
    /// Initialize the remote domain.
    /// </summary>
    /// <param name="args">Arguments are passed from the appdomain setup</param>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "It should be implemented")]
    private static void InitDomain(string[] args)
    {
      // This runs inside the new domain while CreateDomain executes, so both objects live there.
      var userControl = (UserControl)AppDomain.CurrentDomain.CreateInstanceAndUnwrap(args[0], args[1]);
      var viewModel = AppDomain.CurrentDomain.CreateInstanceAndUnwrap(args[0], args[2]);

      userControl.DataContext = viewModel;
      AppDomain.CurrentDomain.SetData(ViewModelSlot, viewModel);

      // The native-handle contract lets the control cross the domain boundary; CreateControl turns
      // it back into a view.
      var adapter = FrameworkElementAdapters.ViewToContractAdapter(userControl);
      AppDomain.CurrentDomain.SetData(ControlSlot, adapter);
    }

    #endregion
  }
}
