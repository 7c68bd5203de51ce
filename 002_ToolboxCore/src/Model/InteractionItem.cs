/*
 * Describes one item a UI region can show (a button, text or panel) with display text, brushes, an
 * image, an ICommand and a command name plus parameter. IsActive, IsEnabled and IsVisible go
 * through SetProperty; the rest are plain auto-properties.
 */
using Toolbox.Core.Helpers;
using System;
using System.Windows.Input;
using System.Windows.Media;

namespace Toolbox.Core.Model
{
    public class InteractionItem : ObservableObject
    {
        private bool _isActive;
        /// <summary>
        /// A new item starts with IsEnabled and IsVisible false, because their fields start false.
        /// </summary>
        private bool _isEnabled;
        private bool _isVisible;

        public ItemTypes ItemType { get; set; }
        /// <summary>
        /// Nothing in this class calls IsEnabledHandler or IsVisibleHandler, so the flags change
        /// only when they are set directly.
        /// </summary>
        public Func<string, bool> IsEnabledHandler { get; set; }
        public bool IsActive
        {
            get { return _isActive; }
            set { SetProperty(ref _isActive, value); }
        }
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
        public int ItemIndex { get; set; }
        public string Content { get; set; }
        public string CommandString { get; set; } = "";
        public string CommandParam { get; set; } = "";
        public ICommand Command { get; set; }
        public Brush Background { get; set; }
        public Brush Foreground { get; set; }
        public Uri ImageUri { get; set; }
        
        public enum ItemTypes { Button, Text, Panel }
    }
}
