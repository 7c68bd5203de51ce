/*
 * Holds a list of use-case items and shows the connected items of whichever item gains focus. The
 * constructor fills PucList with two fixed sample items, each with two connected items, and
 * subscribes to their change events. When an item reports that IsFocused became true,
 * CurrPucScenario is set to that item's ConnectedItems, and SetProperty notifies bound views.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Toolbox.Core.Logic;
using Toolbox.Core.Model;

namespace Toolbox.Core.Wizards.ViewModels.Fes
{
    /// <summary>
    /// view model for wizard panel (UC to Scenario)
    /// </summary>
    public class PucToScenarioPanelViewModel : PanelBaseViewModel
    {
        #region Fields

        private string _currentRequirement;
        private ObservableCollection<TransformListItem> _currPucScenario;

        #endregion Fields

        #region Properties

        public string CurrentRequirement
        {
            get => _currentRequirement;
            set
            {
                SetProperty(ref _currentRequirement, value);
            }
        }

        public TransformList PucList { get; set; } = new TransformList();

        public ObservableCollection<TransformListItem> CurrPucScenario
        {
            get => _currPucScenario;
            set
            {
                SetProperty(ref _currPucScenario, value);
            }
        }

        #endregion Properties
        public PucToScenarioPanelViewModel()
        {
            var item = new TransformListItem
            {
                Name = "Test1",
                ConnectedItems =
                {
                    new TransformListItem{Name="Connected1"},
                    new TransformListItem{Name="Connected2"}
                }
            };
            // The handler is attached only to items added here. Items added to PucList later do
            // not update CurrPucScenario.
            item.PropertyChanged += Item_PropertyChanged;
            PucList.Add(item);
            item = new TransformListItem
            {
                Name = "Test2",
                ConnectedItems =
                {
                    new TransformListItem{Name="Connected3"},
                    new TransformListItem{Name="Connected4"}
                }
            };
            item.PropertyChanged += Item_PropertyChanged;
            PucList.Add(item);
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events from senders that are not TransformListItem are ignored.
            var item = sender as TransformListItem;
            if (item == null)
            {
                return;
            }
            // Only gaining focus changes the selection. When focus is lost, CurrPucScenario keeps
            // the last focused item's collection.
            if (e.PropertyName == nameof(TransformListItem.IsFocused) && item.IsFocused)
            {
                CurrPucScenario = item.ConnectedItems;
            }
        }
    }
}
