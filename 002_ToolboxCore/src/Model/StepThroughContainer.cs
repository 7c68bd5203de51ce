/*
 * Holds the data for a step-through view: a tree of menu items, region items and description items
 * with their interaction items, four layout strings and three delegates. BuildFromInstance
 * replaces all of this with a copy of another container. It clears this one, copies the strings
 * and delegates, builds new item objects level by level, and then recomputes the enabled and
 * visible flags through the handlers. RefreshItemStates passes each item's command string to
 * IsEnabledHandler and IsVisibleHandler, so both handlers must be set before it runs.
 */
using System;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Windows.Media;

using EA;
using Toolbox.Core.Helpers;

namespace Toolbox.Core.Model
{
    public class StepThroughContainer : ObservableObject
    {
        /// <summary>
        /// MenuItems is a tree, since each MenuItemData holds child Items. The build, clear and
        /// refresh methods therefore walk it recursively.
        /// </summary>
        public ObservableCollection<MenuItemData> MenuItems { get; set; } =
                new ObservableCollection<MenuItemData>();
        public ObservableCollection<RegionItem> RegionItems { get; set; } =
                new ObservableCollection<RegionItem>();
        public ObservableCollection<DescriptionItem> DescriptionItems { get; set; } =
                new ObservableCollection<DescriptionItem>();

        /// <summary>
        /// The layout values are only stored, copied and reset to null in this class; nothing here
        /// parses them.
        /// </summary>
        private string _regionMinHeight;
        public string RegionMinHeight
        {
            get { return _regionMinHeight; }
            set { SetProperty(ref _regionMinHeight, value); }
        }

        private string _regionMaxHeight;
        public string RegionMaxHeight
        {
            get { return _regionMaxHeight; }
            set { SetProperty(ref _regionMaxHeight, value); }
        }

        private string _stretchRegions;
        public string StretchRegions
        {
            get { return _stretchRegions; }
            set { SetProperty(ref _stretchRegions, value); }
        }

        private string _descriptionShowMode;
        public string DescriptionShowMode
        {
            get { return _descriptionShowMode; }
            set { SetProperty(ref _descriptionShowMode, value); }
        }

        /// <summary>
        /// ProxyAction is copied and cleared here but not invoked inside this class.
        /// </summary>
        private Action<object> _proxyAction;
        public Action<object> ProxyAction
        {
            get => _proxyAction;
            set => SetProperty(ref _proxyAction, value);
        }

        /// <summary>
        /// Called with an item's CommandString, and its result becomes that item's IsEnabled in
        /// RefreshItemStates. It is null until assigned, and the refresh invokes it without a
        /// check.
        /// </summary>
        private Func<string, bool> _isEnabledHandler;
        public Func<string, bool> IsEnabledHandler
        {
            get { return _isEnabledHandler; }
            set { SetProperty(ref _isEnabledHandler, value); }
        }

        private Func<string, bool> _isVisibleHandler;
        public Func<string, bool> IsVisibleHandler
        {
            get { return _isVisibleHandler; }
            set { SetProperty(ref _isVisibleHandler, value); }
        }

        public void BuildFromInstance(StepThroughContainer container)
        {
            // Clear runs first so the copy replaces the current content instead of appending to
            // it.
            Clear();

            // The delegate properties receive the source's delegate references, so both containers
            // then call the same handlers.
            ProxyAction = container.ProxyAction;
            IsEnabledHandler = container.IsEnabledHandler;
            IsVisibleHandler = container.IsVisibleHandler;

            RegionMaxHeight = container.RegionMaxHeight;
            RegionMinHeight = container.RegionMinHeight;
            StretchRegions = container.StretchRegions;
            DescriptionShowMode = container.DescriptionShowMode;

            BuildMenuItemsFromInstance(MenuItems, container.MenuItems);
            BuildRegionItemsFromInstance(container.RegionItems);
            BuildDescriptionItemsFromInstance(container.DescriptionItems);
            // This runs last, so the IsEnabled and IsVisible values just copied for menu items and
            // description interactions are overwritten by the handlers' answers. It needs the
            // copied handlers to be non-null.
            RefreshItemStates();
        }

        /// <summary>
        /// Recursive copy: each source menu gets a new MenuItemData with the same values. Its child
        /// list is filled by recursing on srcMenu.Items before it is added, so the copy has the
        /// same depth as the source. destMenuItems is appended to, not cleared.
        /// </summary>
        private void BuildMenuItemsFromInstance(ObservableCollection<MenuItemData> destMenuItems,
                ObservableCollection<MenuItemData> srcMenuItems)
        {
            foreach (var srcMenu in srcMenuItems)
            {
                MenuItemData destMenu = new MenuItemData()
                {
                    IsEnabledHandler = srcMenu.IsEnabledHandler,
                    IsVisibleHandler = srcMenu.IsVisibleHandler,

                    Command = srcMenu.Command,
                    CommandString = srcMenu.CommandString,
                    Header = srcMenu.Header,
                    ImageUri = srcMenu.ImageUri,
                    IsEnabled = srcMenu.IsEnabled,
                    IsVisible = srcMenu.IsVisible,
                    ToolTip = srcMenu.ToolTip
                };
                BuildMenuItemsFromInstance(destMenu.Items, srcMenu.Items);
                destMenuItems.Add(destMenu);
            }
        }

        /// <summary>
        /// Builds new RegionItem objects into RegionItems. Each interaction is cloned through
        /// CloneInteractionItem, so the new region's InteractionItems holds new objects rather than
        /// the source's.
        /// </summary>
        private void BuildRegionItemsFromInstance(ObservableCollection<RegionItem> srcRegionItems)
        {
            foreach (var srcRegion in srcRegionItems)
            {
                RegionItem destRegion = new RegionItem()
                {
                    Orientation = srcRegion.Orientation,
                    Border = srcRegion.Border,
                    ImageUri = srcRegion.ImageUri,
                    ItemIndex = srcRegion.ItemIndex,
                    Name = srcRegion.Name,
                    Stretch = srcRegion.Stretch
                };
                foreach (var srcInteraction in srcRegion.InteractionItems)
                {
                    InteractionItem destInteraction = CloneInteractionItem(srcInteraction);
                    destRegion.InteractionItems.Add(destInteraction);
                }
                RegionItems.Add(destRegion);
            }
        }

        /// <summary>
        /// Same pattern as the region copy: a new DescriptionItem per source item, with cloned
        /// interaction items, appended to DescriptionItems.
        /// </summary>
        private void BuildDescriptionItemsFromInstance(ObservableCollection<DescriptionItem> srcDescriptionItems)
        {
            foreach (var srcDescription in srcDescriptionItems)
            {
                DescriptionItem destDescription = new DescriptionItem()
                {
                    MoreUrl = srcDescription.MoreUrl,
                    Header = srcDescription.Header,
                    IsExpanded = srcDescription.IsExpanded,
                    MoreCommand = srcDescription.MoreCommand,
                    Tag = srcDescription.Tag,
                    Text = srcDescription.Text
                };
                foreach (var srcInteraction in srcDescription.InteractionItems)
                {
                    InteractionItem destInteraction = CloneInteractionItem(srcInteraction);
                    destDescription.InteractionItems.Add(destInteraction);
                }
                DescriptionItems.Add(destDescription);
            }
        }

        /// <summary>
        /// Each listed property is assigned from the source. Reference-typed values such as the
        /// handler delegates are assigned as references, not deep-copied.
        /// </summary>
        private InteractionItem CloneInteractionItem(InteractionItem srcInteractionItem)
        {
            return new InteractionItem()
            {
                ImageUri = srcInteractionItem.ImageUri,
                IsVisibleHandler = srcInteractionItem.IsVisibleHandler,
                IsVisible = srcInteractionItem.IsVisible,
                IsEnabledHandler = srcInteractionItem.IsEnabledHandler,
                IsEnabled = srcInteractionItem.IsEnabled,
                CommandString = srcInteractionItem.CommandString,
                CommandParam = srcInteractionItem.CommandParam,
                Command = srcInteractionItem.Command,
                ItemIndex = srcInteractionItem.ItemIndex,
                Background = srcInteractionItem.Background,
                Foreground = srcInteractionItem.Foreground,
                Content = srcInteractionItem.Content,
                ItemType = srcInteractionItem.ItemType
            };
        }

        /// <summary>
        /// Resets every scalar and delegate property to null and empties the three item
        /// collections. After this, RefreshItemStates can only run once handlers are assigned
        /// again.
        /// </summary>
        public void Clear()
        {
            ProxyAction = null;
            IsEnabledHandler = null;
            IsVisibleHandler = null;
            RegionMaxHeight = null;
            RegionMinHeight = null;
            StretchRegions = null;
            DescriptionShowMode = null;
            ClearMenuItems();
            ClearRegionItems();
            ClearDescriptionItems();
        }

        public void ClearMenuItems()
        {
            ClearMenusRecursively(MenuItems);
        }

        /// <summary>
        /// Each region's interaction list is emptied before RegionItems itself, so region objects
        /// still held elsewhere no longer carry their interactions.
        /// </summary>
        public void ClearRegionItems()
        {
            foreach (RegionItem regionItem in RegionItems)
            {
                regionItem.InteractionItems.Clear();
            }

            RegionItems.Clear();
        }

        public void ClearDescriptionItems()
        {
            foreach (DescriptionItem descriptionItem in DescriptionItems)
            {
                descriptionItem.InteractionItems.Clear();
            }

            DescriptionItems.Clear();
        }

        /// <summary>
        /// Depth-first: child menus are cleared before their parent list, so every level of the
        /// tree ends empty. Clear is called after the foreach ends, so no collection is modified
        /// while it is being enumerated.
        /// </summary>
        private void ClearMenusRecursively(ObservableCollection<MenuItemData> menuItems)
        {
            foreach (MenuItemData menuItem in menuItems)
            {
                ClearMenusRecursively(menuItem.Items);
            }

            menuItems.Clear();
        }

        /// <summary>
        /// Menu tree first, then the interaction items of descriptions. Interaction items under
        /// RegionItems are not visited here.
        /// </summary>
        public void RefreshItemStates()
        {
            RefreshMenuItems(MenuItems);
            RefreshInteractionItems();
        }

        /// <summary>
        /// Every menu item at every depth gets both flags from the handlers, called with its
        /// CommandString. Both handlers must be non-null, since invoking a null delegate throws
        /// NullReferenceException.
        /// </summary>
        private void RefreshMenuItems(ObservableCollection<MenuItemData> menuItems)
        {
            foreach (MenuItemData menuItem in menuItems)
            {
                menuItem.IsEnabled = IsEnabledHandler.Invoke(menuItem.CommandString);
                menuItem.IsVisible = IsVisibleHandler.Invoke(menuItem.CommandString);

                RefreshMenuItems(menuItem.Items);
            }
        }

        /// <summary>
        /// Goes one level deep: the interaction items directly under each description item, each
        /// deciding both flags from its CommandString.
        /// </summary>
        private void RefreshInteractionItems()
        {
            foreach (var description in DescriptionItems)
            {
                foreach (var interactionItem in description.InteractionItems)
                {
                    interactionItem.IsEnabled = IsEnabledHandler.Invoke(interactionItem.CommandString);
                    interactionItem.IsVisible = IsVisibleHandler.Invoke(interactionItem.CommandString);
                }
            }
        }
    }
}
