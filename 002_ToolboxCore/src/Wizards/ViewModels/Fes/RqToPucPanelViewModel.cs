/*
 * Panel for the wizard's first step. InitPanel copies the current requirement's name and appends
 * the elements that CoreElementLogic returns for it with the arguments "UseCase" and "Primary Use
 * Case". Repository and CurrentRequirement must be set before InitPanel is called.
 */
using Toolbox.Core.Helpers;
using Toolbox.Core.Logic;
using EA;

namespace Toolbox.Core.Wizards.ViewModels.Fes
{
    /// <summary>
    /// view model for wizard panel (Req to Use Case)
    /// </summary>
    public class RqToPucPanelViewModel : PanelBaseViewModel
    {
        #region Fields

        private string _requirementName;
        #endregion Fields

        #region Properties

        public string RequirementName
        {
            get => _requirementName;
            set
            {
                SetProperty(ref _requirementName, value);
            }
        }

        public IDualElement CurrentRequirement { get; set; }
        #endregion Properties

        public override void InitPanel()
        {
            // With no requirement, the method returns before base.InitPanel as well, and UseCases
            // stays empty.
            if (CurrentRequirement == null)
            {
                return;
            }

            RequirementName = CurrentRequirement.Name;
            // AddRange appends rather than replaces, so calling InitPanel again would add the same
            // use cases a second time.
            UseCases.AddRange(CoreElementLogic.FetchConnectedElementsByType(Repository, CurrentRequirement, "UseCase", "Primary Use Case"));
            base.InitPanel();
        }

        public RangeEnabledObservableCollection<IDualElement> UseCases { get; set; } = new RangeEnabledObservableCollection<IDualElement>();
    }
}
