/*
 * A Dictionary keyed by TKey whose values are List<TValue>, so that several values can sit under
 * one key. The extra Add and Remove overloads take a single value with the key, and the comparer
 * constructor hands key equality to the base dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Testing
{
    internal class DictionaryWithMultipleItemsForOneKey<TKey, TValue> : Dictionary<TKey, List<TValue>>
    {
        public DictionaryWithMultipleItemsForOneKey()
        {
        }


        public DictionaryWithMultipleItemsForOneKey([NotNull] IEqualityComparer<TKey> comparer)
            : base(comparer)
        {
            ContractUtils.RequiresNotNull(comparer, nameof(comparer));
        }


        /// <summary>
        /// Overload distinct from the base Add(TKey, List&lt;TValue&gt;) because it takes one
        /// value. The key must be non-null, while a null value is allowed.
        /// </summary>
        public void Add([NotNull] TKey key, [CanBeNull] TValue value)
        {
            ContractUtils.RequiresNotNull(key, nameof(key));
        }


        public void Remove([NotNull] TKey key, [NotNull] TValue value)
        {
            ContractUtils.RequiresNotNull(key, nameof(key));
            ContractUtils.RequiresNotNull(value, nameof(value));
        }
    }
}
