/*
 * Base view model for wizard dialogs. It holds the bindable title, step text, step image, current
 * panel and button-enable flags, and exposes the Cancel, Previous, Next and Finish commands.
 * Subclasses fill StepHandlers with one action per step. Previous and Next move CurrentStep within
 * the list's bounds and then always run the handler at the resulting index. Cancel and Finish set
 * DialogResult and raise CloseDialogEvent so that the view can close.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using EA;
using Toolbox.Core.Helpers;
using Toolbox.Core.Model;

namespace Toolbox.Core.Wizards.ViewModels
{
    public class WizardBaseViewModel : ObservableObject
    {
        private string _wizardTitle;
        private string _wizardStep;
        private string _wizardStepImage;

        private PanelBaseViewModel _panelViewModel;

        /// <summary>
        /// All buttons start enabled; step handlers change them.
        /// </summary>
        private bool _enablePrevious = true;
        private bool _enableNext = true;
        private bool _enableFinish = true;

        public Repository Repository { get; set; }

        public string WizardTitle
        {
            get => _wizardTitle;
            set
            {
                SetProperty(ref _wizardTitle, value);
            }
        }

        public string WizardStep
        {
            get => _wizardStep;
            set
            {
                SetProperty(ref _wizardStep, value);
            }
        }

        public string WizardStepImage
        {
            get => _wizardStepImage;
            set
            {
                SetProperty(ref _wizardStepImage, value);
            }
        }

        /// <summary>
        /// Defaults to Cancel, so a dialog closed without Finish reports Cancel.
        /// </summary>
        public DialogResult DialogResult { get; set; } = DialogResult.Cancel;

        protected int CurrentStep { get; set; }
        /// <summary>
        /// The list index is the step number. Both navigation commands index into this list
        /// directly.
        /// </summary>
        protected readonly List<Action> StepHandlers = new List<Action>();

        public bool EnablePrevious
        {
            get => _enablePrevious;
            set { SetProperty(ref _enablePrevious , value); }
        }
        public bool EnableNext
        {
            get => _enableNext;
            set { SetProperty(ref _enableNext , value); }
        }
        public bool EnableFinish
        {
            get => _enableFinish;
            set { SetProperty(ref _enableFinish , value); }
        }

        public TransformListItem CurrentSourceItem { get; set; }

        public PanelBaseViewModel PanelViewModel
        {
            get => _panelViewModel;
            set
            {
                SetProperty(ref _panelViewModel, value);
            }
        }

        public WizardBaseViewModel()
        {
            // Property initializers run only after the constructor, so Repository is still null
            // here and this placeholder panel gets no repository.
            PanelViewModel = new PanelBaseViewModel
            {
                Repository = Repository
            };
            CancelCommand = new DelegateCommand(OnCancel);
            PreviousCommand = new DelegateCommand(OnPrevious);
            NextCommand = new DelegateCommand(OnNext);
            FinishCommand = new DelegateCommand(OnFinish);
        }

        public virtual void InitWizard()
        {
            WizardTitle = "Wizard Base";
        }

        public event EventHandler CloseDialogEvent;

        /// <summary>
        /// The event arguments are passed through unchanged; both Cancel and Finish pass null.
        /// </summary>
        public virtual void RaiseCloseDialog(EventArgs e)
        {
            CloseDialogEvent?.Invoke(this, e);
        }

        #region Commands

        public ICommand CancelCommand { get; set; }
        public ICommand PreviousCommand { get; set; }
        public ICommand NextCommand { get; set; }
        public ICommand FinishCommand { get; set; }

        private void OnCancel(object obj)
        {
            DialogResult = DialogResult.Cancel;
            RaiseCloseDialog(null);
        }

        private void OnPrevious(object obj)
        {
            // The step moves back only from step 1 or later and only while Previous is enabled;
            // for example, step 2 becomes step 1. The handler at the current index runs either
            // way. With an empty StepHandlers list, the indexing throws
            // ArgumentOutOfRangeException.
            if (CurrentStep > 0 && EnablePrevious && StepHandlers.Count > CurrentStep)
            {
                CurrentStep--;
            }
            StepHandlers[CurrentStep]();
        }

        private void OnNext(object obj)
        {
            // With four handlers, step 3 stays at 3 and handler 3 runs again, so Next never moves
            // past the last step.
            if (CurrentStep < StepHandlers.Count - 1 && EnableNext && CurrentStep >=0)
            {
                CurrentStep++;
            }
            StepHandlers[CurrentStep]();
        }

        private void OnFinish(object obj)
        {
            // Finish marks the result OK before closing; this is the only place the result becomes
            // OK.
            DialogResult = DialogResult.OK;
            RaiseCloseDialog(null);
        }
        #endregion Commands
    }
}
