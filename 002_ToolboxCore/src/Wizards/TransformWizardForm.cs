/*
 * Picks the wizard's view model: FesWizardViewModel for TransformationWizards.FAS and
 * WizardBaseViewModel for any other value. It gives that view model the repository and source
 * item, runs InitWizard, and shows a WizardView bound to it inside a WinForms dialog through an
 * ElementHost.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using EA;
using Toolbox.Core.Model;
using Toolbox.Core.Wizards.ViewModels;
using Toolbox.Core.Wizards.ViewModels.Fes;
using Toolbox.Core.Wizards.Views;

namespace Toolbox.Core.Wizards
{
    /// <summary>
    /// Dialog hosting the wizard view of a transformation wizard, started from the given source
    /// item; it closes with the wizard's DialogResult.
    /// </summary>
    public class TransformWizardForm : Form
    {
        private readonly WizardBaseViewModel _viewModel;

        public TransformWizardForm(Repository repository, TransformationWizards wizard, TransformListItem sourceItem)
        {
            _viewModel = wizard == TransformationWizards.FAS ? new FesWizardViewModel() : new WizardBaseViewModel();
            _viewModel.Repository = repository;
            _viewModel.CurrentSourceItem = sourceItem;
            _viewModel.InitWizard();
            _viewModel.CloseDialogEvent += (sender, args) =>
            {
                // The view model's DialogResult is copied before Close so that ShowDialog returns
                // it.
                DialogResult = _viewModel.DialogResult;
                Close();
            };
            // The caption is read once, after InitWizard has run, and is not updated if
            // WizardTitle changes later.
            Text = _viewModel.WizardTitle;
            ClientSize = new Size(800, 560);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = new WizardView { DataContext = _viewModel } });
        }
    }
}
