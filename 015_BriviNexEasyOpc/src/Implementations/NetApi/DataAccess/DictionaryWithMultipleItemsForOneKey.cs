using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    /// <summary>
    /// Dictionary with List rather than the submitted value.
    /// </summary>
    /// <typeparam name="TKey">Type of key.</typeparam>
    /// <typeparam name="TValue">Type of value.</typeparam>
    /// <remarks>
    /// Can be null.
    /// </remarks>
    internal class DictionaryWithMultipleItemsForOneKey<TKey, TValue> : Dictionary<TKey, List<TValue>>
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryWithMultipleItemsForOneKey{TKey,TValue}"/> class.
        /// </summary>
        public DictionaryWithMultipleItemsForOneKey()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryWithMultipleItemsForOneKey{TKey,TValue}"/> class.
        /// </summary>
        public DictionaryWithMultipleItemsForOneKey([NotNull] IEqualityComparer<TKey> comparer)
            : base(comparer)
        {
            // The check runs after the base constructor, which already receives the comparer by
            // then.
            Contract.Requires<ArgumentNullException>(comparer != null, nameof(comparer));
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// If the key does not exist, instance of <see cref="List{TValue}"/> is created with value added.
        /// Otherwise the list is obtained and value is added to it.
        /// If the list for key was null, instance of <see cref="List{TValue}"/> is created with value added.
        /// If the value passed is null, it is not added to the instance of <see cref="List{TValue}"/>.
        /// </summary>
        /// <param name="key">Key of type <typeparamref name="TKey"/>.</param>
        /// <param name="value">Value of type <typeparamref name="TValue"/>.</param>
        public void Add([NotNull] TKey key, [CanBeNull] TValue value)
        {
            // A null key would fail in TryGetValue anyway; the contract only makes the failure
            // earlier and names the argument.
            Contract.Requires<ArgumentNullException>(key != null, nameof(key));

            List<TValue> list;
            // A key can map to a null list when one is stored through the indexer or through the
            // inherited Add; that case is repaired below rather than failing on list.Add.
            if (TryGetValue(key, out list))
            {
                // key present, no List<>
                if (list == null)
                {
                    list = new List<TValue>();
                    // The indexer overwrites the null entry in place; calling Add here would throw
                    // because the key already exists.
                    this[key] = list;
                }
            }
            else
            {
                // No key
                list = new List<TValue>();
                // This resolves to the base Add(TKey, List<TValue>), not a recursive call, because
                // the second argument is a list.
                Add(key, list);
            }
            // Value
            if (!Equals(value, null))
                list.Add(value);
        }

        /// <summary>
        /// Removes the specified value from dictionary, only one item is removed even if there is multiple items with same key.
        /// </summary>
        /// <param name="key">key to remove from.</param>
        /// <param name="value">Value of type <typeparamref name="TValue"/>.</param>
        public void Remove([NotNull] TKey key, [NotNull] TValue value)
        {
            Contract.Requires<ArgumentNullException>(key != null, nameof(key));
            // Nulls are never stored by Add, so a null value would have nothing to match and is
            // rejected up front.
            Contract.Requires<ArgumentNullException>(value != null, nameof(value));

            List<TValue> list;
            if (TryGetValue(key, out list))
            {
                // A missing key or a null list leaves the dictionary unchanged and raises no
                // error.
                if (list != null)
                {
                    // Only the first match is removed; with values [a, b, a], removing a leaves
                    // [b, a]. An emptied list stays under its key.
                    var index = list.IndexOf(value);
                    if (index >= 0)
                        list.RemoveAt(index);
                }
            }
        }

        #endregion
    }
}
