using System.Windows;
using System.Collections.Generic;
using EA;
using Toolbox.Core.Helpers;

namespace Toolbox.Core.Model
{
    /// <summary>
    /// Pending connection changes, keyed by the item they start from and then by the connected
    /// item, each with the change type recorded for that pair.
    /// </summary>
    public class Transactions : ObservableObject
    {
        public Dictionary<TransformListItem, Dictionary<TransformListItem, TransactionTypes>> Items { get; set; } =
                new Dictionary<TransformListItem, Dictionary<TransformListItem, TransactionTypes>>();

        /// <summary>
        /// False both when the item has no entry and when its entry has been emptied by cancelled
        /// changes.
        /// </summary>
        public bool HasTransactions(TransformListItem item)
        {
            return Items.TryGetValue(item, out Dictionary<TransformListItem, TransactionTypes> list) && list.Count > 0;
        }

        // Adds a transaction to the list
        // Element can be both transformItem or connectedItem, depending on which list is use (RollUpList or DetailList)
        public bool ProcessTransaction(TransformListItem transformItem, TransactionTypes type,
                TransformListItem connectedItem, Transactions counterTrans = null)
        {
            // Returns false and records nothing when either item is null.
            if (transformItem == null || connectedItem == null)
            {
                return false;
            }

            bool raiseEvent = false;

            // Check for an item
            if (!Items.TryGetValue(transformItem, out Dictionary<TransformListItem, TransactionTypes> currentList))
            {
                currentList = new Dictionary<TransformListItem, TransactionTypes>()
                {
                    { connectedItem, type }
                };
                Items.Add(transformItem, currentList);
                raiseEvent = true;
            }

            // Current list exists
            if (!raiseEvent)
            {
                // Check for the existing element in the present list (in the RollUpList or DetailList)
                if (!currentList.TryGetValue(connectedItem, out TransactionTypes existingType))
                {
                    // No existing connection for the type, so add it
                    currentList.Add(connectedItem, type);
                    // A repeat of the same type for a pair already recorded leaves raiseEvent
                    // false, so the call returns false and raises no event.
                    raiseEvent = true;
                }
                // Connection present for the connectedItem, but the type is opposite of the current one
                if (!raiseEvent && existingType != type)
                {
                    // Remove the transaction from the list and return false
                    // This transaction will NOT be commited to the repository when in edit mode
                    currentList.Remove(connectedItem);
                    RaisePropertyChangedEvent("Items");
                    return false;
                }
            }

            // Check whether there is a reverse transaction in the other list
            if (counterTrans == null)
            {
                // With no counter list there is nothing to cancel against, so the result is just
                // whether an entry was added.
                return RaiseIfTrue(raiseEvent);
            }

            // Check whether there is a transaction for the transformItem
            if (!counterTrans.Items.TryGetValue(connectedItem, out Dictionary<TransformListItem, TransactionTypes> otherList))
            {
                return RaiseIfTrue(raiseEvent);
            }

            // Check whether there is a transaction for the connectedItem
            if (!otherList.TryGetValue(transformItem, out TransactionTypes otherElemType))
            {
                return RaiseIfTrue(raiseEvent);
            }

            // Remove for current transaction list
            currentList.Remove(connectedItem);
            // Remove for transaction list
            if (type != otherElemType)
            {
                // The counter entry is removed only when its type differs; an entry of the same
                // type stays in the other list while the one here is dropped.
                otherList.Remove(transformItem);
            }

            // Reaching this point means the new change met a counterpart in the other list, so the
            // entry here is cancelled and false is returned.
            RaisePropertyChangedEvent("Items");
            return false;
        }

        private bool RaiseIfTrue(bool result)
        {
            if (result)
            {
                RaisePropertyChangedEvent("Items");
            }
            return result;
        }
    }
}
