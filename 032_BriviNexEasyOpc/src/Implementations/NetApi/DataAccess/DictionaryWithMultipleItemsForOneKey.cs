using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Dictionary where one key can map to multiple items of the value. Not thread-safe.
    /// </summary>
    internal class DictionaryWithMultipleItemsForOneKey<TKey, TValue> : Dictionary<TKey, List<TValue>>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryWithMultipleItemsForOneKey&lt;TKey, TValue&gt;"/> class.
        /// </summary>
        public DictionaryWithMultipleItemsForOneKey()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryWithMultipleItemsForOneKey&lt;TKey, TValue&gt;"/> class that is empty,
        /// has the default initial capacity, and uses the specified <see cref="T:System.Collections.Generic.IEqualityComparer`1"/>.
        /// </summary>
        /// <param name="comparer">
        /// The <see cref="T:System.Collections.Generic.IEqualityComparer`1"/> implementation to use when
        /// comparing keys, or null to use the default <see cref="T:System.Collections.Generic.EqualityComparer`1"/>
        /// for the type of the key.
        /// </param>
        public DictionaryWithMultipleItemsForOneKey([NotNull] IEqualityComparer<TKey> comparer)
            : base(comparer)
        {
            // Null is rejected here, although the base Dictionary constructor would accept null
            // and use the default comparer. The base runs first.
            ContractUtils.RequiresNotNull(comparer, "comparer");
        }

        /// <summary>
        /// Adds the specified key and value to the dictionary.
        /// </summary>
        /// <param name="key">
        /// The key of the element to add.
        /// </param>
        /// <param name="value">
        /// The value of the element to add. The value can be null for reference types.
        /// </param>
        public void Add([NotNull] TKey key, [CanBeNull] TValue value)
        {
            // Keys must be non-null, as with the base Dictionary. Values may be null, so a key's
            // list can hold null entries.
            ContractUtils.RequiresNotNull(key, "key");
        }

        /// <summary>
        /// Removes the specified key and value from the dictionary.
        /// </summary>
        /// <param name="key">
        /// The key of the element to remove.
        /// </param>
        /// <param name="value">
        /// The value of the element to remove.
        /// </param>
        public void Remove([NotNull] TKey key, [NotNull] TValue value)
        {
            // Unlike Add, this overload requires a non-null value, so a null stored through Add
            // cannot be removed with it.
            ContractUtils.RequiresNotNull(key, "key");
            ContractUtils.RequiresNotNull(value, "value");
        }
    }
}
