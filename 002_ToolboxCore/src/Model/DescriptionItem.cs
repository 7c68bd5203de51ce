/*
 * Holds one collapsible description entry: a header, a tag, body text, an optional "more" link and
 * command, and its interaction items. Only IsExpanded goes through SetProperty; the other
 * properties are plain auto-properties.
 */
using Toolbox.Core.Helpers;
using System.Collections.Generic;
using System.Windows.Input;

namespace Toolbox.Core.Model
{
    public class DescriptionItem : ObservableObject
    {
        private bool _isExpanded;

        public string Header { get; set; }
        public string Tag { get; set; }
        public string MoreUrl { get; set; } = "";
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { SetProperty(ref _isExpanded, value); }
        }
        public string Text { get; set; }
        public List<InteractionItem> InteractionItems { get; set; } = new List<InteractionItem>();
        public ICommand MoreCommand { get; set; }
    }
}
