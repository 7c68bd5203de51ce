using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Toolbox.Core.BaseGUI.ViewModels;
using Toolbox.Core.BaseGUI.Views;
using Toolbox.Core.Helpers;
using Toolbox.Core.Interfaces;

namespace Toolbox.Core.BaseGUI
{
    /// <summary>
    /// The docked window EA creates for the Step-Through: it hosts the WPF step-through view, whose
    /// view model is handed out as DockableInterface.
    /// </summary>
    [ComVisible(true)]
    public class StepThroughDockable : UserControl
    {
        public StepThroughDockable()
        {
            var view = WpfDomainHelper.CreateControl<StepThroughView, StepThroughViewModel>(out var viewModel);
            DockableInterface = viewModel;
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = view });
        }

        public IStepThroughDockable DockableInterface { get; }
    }
}
