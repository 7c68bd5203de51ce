/*
 * Sets up a four-step wizard on top of WizardBaseViewModel. The constructor registers one handler
 * per step, in step order, so that the base Next and Previous commands can call the handler at
 * index CurrentStep. InitWizard takes the requirement from the selected source item, creates and
 * initializes the two panel view models, and then runs step 0. Each step handler sets the step
 * text, the image, and which navigation buttons are enabled. Only steps 0 and 1 assign a panel, so
 * steps 2 and 3 keep showing the panel that was current before them.
 */
using EA;
using Toolbox.Core.Logic;
using Toolbox.Core.Model;

namespace Toolbox.Core.Wizards.ViewModels.Fes
{
    public class FesWizardViewModel : WizardBaseViewModel
    {
        private RqToPucPanelViewModel _rqToPucPanelViewModel;
        private PucToScenarioPanelViewModel _pucToScenarioPanelViewModel;
        private IDualElement _currentRequirement;

        public FesWizardViewModel()
        {
            // The order of these calls fixes the mapping: index 0 is InitStep0, index 3 is
            // InitStep3.
            StepHandlers.Add(InitStep0);
            StepHandlers.Add(InitStep1);
            StepHandlers.Add(InitStep2);
            StepHandlers.Add(InitStep3);
        }

        public override void InitWizard()
        {
            WizardTitle = "FES Wizard";
            // Without a source item or element, _currentRequirement stays unchanged (null on first
            // use). In that case the first panel's InitPanel returns early and the second panel
            // receives a null name.
            if (CurrentSourceItem?.Element!=null)
            {
                _currentRequirement = CurrentSourceItem.Element;
            }

            // Repository must already be set before InitWizard runs, because both panels copy it
            // here.
            _rqToPucPanelViewModel = new RqToPucPanelViewModel
            {
                Repository = this.Repository,
                CurrentRequirement = _currentRequirement
            };

            _pucToScenarioPanelViewModel = new PucToScenarioPanelViewModel
            {
                Repository = this.Repository,
                CurrentRequirement = _currentRequirement?.Name
            };
            _rqToPucPanelViewModel.InitPanel();
            _pucToScenarioPanelViewModel.InitPanel();

            CurrentStep = 0;
            StepHandlers[CurrentStep]();
        }

        public void InitStep0()
        {
            CurrentStep = 0;
            WizardStep = "Refine Requirements with Use Cases";
            WizardStepImage = "/Toolbox.Core;component/Wizards/Resources/fas_step1.png";
            PanelViewModel = _rqToPucPanelViewModel;
            // This is the first step, so Previous is disabled; OnPrevious would otherwise just
            // rerun this same step.
            EnablePrevious = false;
            EnableNext = true;
            EnableFinish = false;
        }

        public void InitStep1()
        {
            CurrentStep = 1;
            WizardStep = "Define Use Case Scenarios";
            WizardStepImage = "/Toolbox.Core;component/Wizards/Resources/fas_step2.png";
            PanelViewModel = _pucToScenarioPanelViewModel;
            EnablePrevious = true;
            EnableNext = true;
            EnableFinish = false;
        }

        /// <summary>
        /// PanelViewModel is not assigned here, so the use-case scenario panel from step 1 stays
        /// displayed.
        /// </summary>
        public void InitStep2()
        {
            CurrentStep = 2;
            WizardStep = "Aggregate Functional Groups";
            WizardStepImage = "/Toolbox.Core;component/Wizards/Resources/fas_step3.png";
            EnablePrevious = true;
            EnableNext = true;
            EnableFinish = false;
        }

        public void InitStep3()
        {
            CurrentStep = 3;
            WizardStep = "Create Functional Elements";
            WizardStepImage = "/Toolbox.Core;component/Wizards/Resources/fas_step4.png";
            EnablePrevious = true;
            // This is the last handler index, so Next is turned off and Finish is turned on.
            EnableNext = false;
            EnableFinish = true;
        }
    }
}
