/*
 * Hosts the WPF transform view in a WinForms dialog through an ElementHost. WpfDomainHelper
 * creates the view together with its view model, which is exposed as TransformBaseViewModel.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Toolbox.Core.BaseGUI.ViewModels;
using Toolbox.Core.BaseGUI.Views;
using Toolbox.Core.Helpers;

namespace Toolbox.Core.BaseGUI
{
    /// <summary>
    /// Dialog hosting the transform view; it closes with the view model's DialogResult.
    /// </summary>
    public class TransformBaseForm : Form
    {
        public TransformBaseForm()
        {
            var view = WpfDomainHelper.CreateControl<TransformBaseView, TransformBaseViewModel>(out var viewModel);
            TransformBaseViewModel = viewModel;
            viewModel.CloseDialogEvent += (sender, args) =>
            {
                // When the view model raises CloseDialogEvent, its DialogResult is copied before
                // Close so that ShowDialog returns that result.
                DialogResult = TransformBaseViewModel.DialogResult;
                Close();
            };
            Text = "Transform";
            ClientSize = new Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = view });
        }

        public TransformBaseViewModel TransformBaseViewModel { get; }
    }
}
