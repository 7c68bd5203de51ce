/*
 * Wraps a model element for display in a TransformList, exposing a type label and a name and
 * holding links to items of the other list in ConnectedItems. The item does not keep its flags
 * current by itself. Update recomputes them from the owning list, the connected list and the
 * transactions, and TransformList calls it after each selection or connection change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Linq;

using EA;

using Toolbox.Core.Model;
using Toolbox.Core.Helpers;

namespace Toolbox.Core.Model
{
    public class TransformListItem : ObservableObject
    {
        // Elements
        public IDualElement Element { get; set; } = null;
        public string Type
        {
            get
            {
                // For example, type Class with stereotype Block gives "«Block» Class". No
                // stereotype gives the type alone, and a null type or a missing Element gives "".
                string type = "";
                if (Element != null)
                {
                    type = string.IsNullOrEmpty(Element.Stereotype)
                            ? Element.Type ?? ""
                            : $"«{Element.Stereotype}» {Element.Type}";
                }
                return type;
            }
        }
        private string _name;
        public string Name
        {
            // While Element is set, the name comes from the element, so a value assigned to Name
            // only shows once Element is null.
            get => Element == null ? _name : Element.Name;
            set => SetProperty(ref _name, value);
        }
        /// <summary>
        /// TransformList fills and empties this from both sides, and Update reads the connected
        /// list's copies of it to set the collection flags.
        /// </summary>
        public ObservableCollection<TransformListItem> ConnectedItems = new ObservableCollection<TransformListItem>();

        // Navigation
        private bool _isFocused = false;
        public bool IsFocused
        {
            get => _isFocused;
            set => SetProperty(ref _isFocused, value);
        }
        // Silently unfocus without raising events
        public void SilentUnfocus()
        {
            _isFocused = false;
        }

        private bool _isPartofActiveCollection = false;
        public bool IsPartOfActiveCollection
        {
            get => _isPartofActiveCollection;
            set => SetProperty(ref _isPartofActiveCollection, value);
        }

        private bool _isPartofAnyCollection = false;
        public bool IsPartOfAnyCollection
        {
            get => _isPartofAnyCollection;
            set => SetProperty(ref _isPartofAnyCollection, value);
        }

        private bool _hasTransactions = false;
        public bool HasTransactions
        {
            get => _hasTransactions;
            set => SetProperty(ref _hasTransactions, value);
        }

        // Updates the item in the context of the provided list
        public void Update(TransformList parentList)
        {
            // Without a connected list nothing is recomputed, and the flags keep their previous
            // values.
            TransformList list = parentList.ConnectedList;
            if (list == null)
            {
                return;
            }

            HasTransactions = parentList.Transactions.HasTransactions(this);
            // True when any item of the connected list links to this one, whether or not that item
            // is selected.
            IsPartOfAnyCollection = list.Any(s => s.ConnectedItems.Contains(this));
            // Reset first so that a connected list with no current item leaves the flag false.
            IsPartOfActiveCollection = false;

            if (list.CurrentItem != null)
            {
                IsPartOfActiveCollection = list.CurrentItem.ConnectedItems.Contains(this);
            }
        }
    }
}
