using System.Windows.Controls;

namespace Toolbox.Core.BaseGUI.Views
{
    /// <summary>
    /// Step-Through view; its DataContext is the StepThroughViewModel.
    /// </summary>
    public partial class StepThroughView : UserControl
    {
        public StepThroughView()
        {
            InitializeComponent();
        }
    }
}
