/*
 * Holds the Code Contracts conditions for _AEAttributeSetDictionary, which the contract tools
 * apply to each implementing class. Only two members carry conditions: the indexer must return a
 * non-null object array, and Add rejects a null item. The members left abstract carry no
 * conditions, and the bodies' own return values never reach callers.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contract class of <see cref="_AEAttributeSetDictionary" />.
    /// </summary>
    [ContractClassFor(typeof(_AEAttributeSetDictionary))]
    internal abstract class AEAttributeSetDictionaryContract : _AEAttributeSetDictionary
    {
        // _AEAttributeSetDictionary implementation
        public abstract int Count { get; }

        public abstract IEnumerator GetEnumerator();

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        public object[] this[int key]
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<object[]>();
                return null;
            }
        }

        public void Add(int key, object item)
        {
            // Only item is checked here; any int key, including a negative or duplicate one,
            // passes this contract.
            ContractUtils.RequiresNotNull(item, nameof(item));
        }

        public abstract void Clear();

        public abstract bool ContainsKey(int key);

        public abstract bool Remove(int key);

        public abstract bool TryGetValue(int key, out object value);
    }
}
