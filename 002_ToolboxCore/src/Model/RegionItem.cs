/*
 * Describes one layout region: its interaction items, orientation, position index, name, border,
 * image and whether it stretches.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Toolbox.Core.Model
{
    public class RegionItem
    {
        public List<InteractionItem> InteractionItems { get; set; } = new List<InteractionItem>();
        public string Orientation { get; set; }
        public int ItemIndex { get; set; }
        public string Name { get; set; }
        public string Border { get; set; }
        public System.Uri ImageUri { get; set; }
        public bool Stretch { get; set; }
    }
}
