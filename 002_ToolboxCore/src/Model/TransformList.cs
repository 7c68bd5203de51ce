/*
 * A list of TransformListItem that pairs with a second list through ConnectedList and records
 * connection changes in Transactions. Items must be added through the Add method here so that
 * their focus changes reach Item_PropertyChanged. Outside edit mode, focusing an item makes it
 * CurrentItem and refreshes both lists' flags. In edit mode, a focus change toggles the item's
 * connection to the connected list's current item and logs the change as a transaction.
 */
using System;
using System.Windows;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;

using EA;

using Toolbox.Core.Model;
using Toolbox.Core.Helpers;

namespace Toolbox.Core.Model
{
    public class TransformList : ObservableCollection<TransformListItem>
    {
        public Transactions Transactions { get; set; } = new Transactions();
        public TransformList ConnectedList { get; set; } = null;
        public bool IsEditing { get; set; } = false;

        private TransformListItem _currentItem = null;
        public TransformListItem CurrentItem
        {
            get => _currentItem;
            set
            {
                if (_currentItem == value)
                {
                    return;
                }

                _currentItem = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CurrentItem"));
            }
        }

        public void UpdateItems()
        {
            foreach (var item in Items)
            {
                item.Update(this);
            }
        }

        /// <summary>
        /// This hides the base Add rather than overriding it. Items added through a Collection or
        /// IList reference skip the handler subscription. Null items are dropped without error.
        /// </summary>
        public new void Add(TransformListItem item)
        {
            if (item == null)
            {
                return;
            }

            // Register eventhandler
            item.PropertyChanged += Item_PropertyChanged;

            // Call base functionality
            base.Add(item);
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Check for the command being issued from an item
            if (!(sender is TransformListItem item) || e.PropertyName != "IsFocused")
            {
                return;
            }

            // Edit mode means changes must be commited to the connection list
            if (IsEditing && item.Element != null)
            {
                // The toggle path needs an element on both this item and the other list's current
                // item; otherwise control falls through to normal selection.
                if (ConnectedList?.CurrentItem?.Element != null)
                {
                    // An item already connected to the other list's current item is disconnected;
                    // any other item is connected.
                    TransactionTypes transactionType = item.IsPartOfActiveCollection ?
                            TransactionTypes.RemoveConnection : TransactionTypes.AddConnection;

                    // Push the change to the connected list
                    if (transactionType == TransactionTypes.AddConnection)
                    {
                        // The Contains checks keep both ConnectedItems lists free of duplicates
                        // and keep the link symmetric.
                        if (!item.ConnectedItems.Contains(ConnectedList.CurrentItem))
                        {
                            item.ConnectedItems.Add(ConnectedList.CurrentItem);
                        }
                        if (!ConnectedList.CurrentItem.ConnectedItems.Contains(item))
                        {
                            ConnectedList.CurrentItem.ConnectedItems.Add(item);
                        }
                    }
                    else if (transactionType == TransactionTypes.RemoveConnection)
                    {
                        item.ConnectedItems.Remove(ConnectedList.CurrentItem);
                        ConnectedList.CurrentItem.ConnectedItems.Remove(item);
                    }

                    // Add a transaction to the transaction list
                    ConnectedList.Transactions.ProcessTransaction(ConnectedList.CurrentItem, transactionType, item, Transactions);

                    // Clearing focus without raising a change stops this handler from running
                    // again for the same item, which in edit mode would toggle the connection
                    // back.
                    item.SilentUnfocus();
                    // Both sides recompute their flags from the updated connections and
                    // transactions.
                    item.Update(this);
                    ConnectedList.CurrentItem.Update(ConnectedList);

                    return;
                }
            }

            // Check the current item
            if (item.IsFocused)
            {
                // CurrentItem is set before the updates because, when the two lists point at each
                // other, items of the connected list compute IsPartOfActiveCollection from this
                // list's current item.
                CurrentItem = item;
                ConnectedList?.UnselectItems();
                ConnectedList?.UpdateItems();
                UpdateItems();
            }
        }

        /// <summary>
        /// Focus is cleared through the property so bindings see it, and then CurrentItem is
        /// dropped.
        /// </summary>
        public void UnselectItems()
        {
            foreach (var listItem in Items.Where(listItem => listItem.IsFocused))
            {
                listItem.IsFocused = false;
            }

            CurrentItem = null;
        }
    }
}
