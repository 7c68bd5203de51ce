/*
 * Describes one menu entry with a header, a command name or ICommand, a tooltip, an image and
 * child entries. IsEnabled and IsVisible go through SetProperty and start false until set.
 */
using Toolbox.Core.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Toolbox.Core.Model
{
    public class MenuItemData : ObservableObject
    {
        private bool _isEnabled;
        private bool _isVisible;

        public string Header { get; set; }
        public string CommandString { get; set; } = "";
        public ICommand Command { get; set; }
        public Func<string, bool> IsEnabledHandler { get; set; }
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty(ref _isEnabled, value); }
        }
        public Func<string, bool> IsVisibleHandler { get; set; }
        public bool IsVisible
        {
            get { return _isVisible; }
            set { SetProperty(ref _isVisible, value); }
        }
        public string ToolTip { get; set; }
        /// <summary>
        /// Items holds child MenuItemData entries of the same shape, so entries can nest to any
        /// depth.
        /// </summary>
        public ObservableCollection<MenuItemData> Items { get; set; } = new ObservableCollection<MenuItemData>();
        public Uri ImageUri { get; set; }
    }
}
