/*
 * Observable base view model for wizard panels, holding a settable EA repository and an
 * overridable initialization hook.
 */
using System.Windows.Forms;
using Toolbox.Core.BaseGUI;
using Toolbox.Core.Helpers;
using Toolbox.Core.Interfaces;

namespace Toolbox.Core.Wizards.ViewModels
{
    public class PanelBaseViewModel : ObservableObject
    {
        public EA.Repository Repository { get; set; }

        /// <summary>
        /// Does nothing here; subclasses may override it to prepare their panel.
        /// </summary>
        public virtual void InitPanel()
        {
        }

    }
}
