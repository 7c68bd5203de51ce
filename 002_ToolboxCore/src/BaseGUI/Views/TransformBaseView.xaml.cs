using System.Windows.Controls;

namespace Toolbox.Core.BaseGUI.Views
{
    /// <summary>
    /// Transform view; its DataContext is the TransformBaseViewModel.
    /// </summary>
    public partial class TransformBaseView : UserControl
    {
        public TransformBaseView()
        {
            InitializeComponent();
        }
    }
}
