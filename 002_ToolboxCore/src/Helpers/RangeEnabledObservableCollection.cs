namespace Toolbox.Core.Helpers
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Observable collection that supports adding and removing items in bulk.
    /// </summary>
    /// <typeparam name="T">The type parameter</typeparam>
    public class RangeEnabledObservableCollection<T> : ObservableCollection<T>
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeEnabledObservableCollection{T}"/> class.
        /// </summary>
        public RangeEnabledObservableCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeEnabledObservableCollection{T}"/> class.
        /// </summary>
        /// <param name="collection"> The collection.</param>
        public RangeEnabledObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeEnabledObservableCollection{T}"/> class.
        /// </summary>
        /// <param name="list"> The list.</param>
        public RangeEnabledObservableCollection(List<T> list)
            : base(list)
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The add range.
        /// </summary>
        /// <param name="items"> The items.</param>
        public virtual void AddRange(IEnumerable<T> items)
        {
            // Null or empty input raises no events at all.
            if (items != null && items.Any())
            {
                // Items are changed through the inner list so that no per-item events fire, and
                // one Reset is raised at the end instead.
                this.CheckReentrancy();
                foreach (var item in items)
                {
                    this.Items.Add(item);
                }

                // Reset is raised because the changes may not be contiguous. Bound views rebuild
                // completely.
                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                this.OnPropertyChanged(new PropertyChangedEventArgs("Items[]"));
            }
        }

        /// <summary>
        /// The remove range.
        /// </summary>
        /// <param name="items"> The items.</param>
        public virtual void RemoveRange(IEnumerable<T> items)
        {
            if (items != null && items.Any())
            {
                this.CheckReentrancy();
                foreach (var item in items)
                {
                    // Remove deletes only the first equal occurrence of each item, and missing
                    // items are ignored.
                    this.Items.Remove(item);
                }

                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                this.OnPropertyChanged(new PropertyChangedEventArgs("Items[]"));
            }
        }

        #endregion
    }
}
