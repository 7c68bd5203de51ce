using System.Windows.Controls;

namespace Toolbox.Core.Wizards.Views
{
    /// <summary>
    /// Wizard view; its DataContext is the wizard's view model.
    /// </summary>
    public partial class WizardView : UserControl
    {
        public WizardView()
        {
            InitializeComponent();
        }
    }
}
