/*
 * Declares code contracts for _EasyUAMonitoredItemArgumentsDictionary, an int-keyed dictionary of
 * monitored item arguments. Add is the only member that has a body, and it requires a non-null
 * item. The indexer, Count, Clear, enumeration, ContainsKey, Remove and TryGetValue are abstract
 * and state nothing.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    using System.Diagnostics.Contracts;
    using System.Collections;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Contains code contracts for <see cref="_EasyUAMonitoredItemArgumentsDictionary"/>.
    /// </summary>
    [ContractClassFor(typeof(_EasyUAMonitoredItemArgumentsDictionary))]
    internal abstract class _EasyUAMonitoredItemArgumentsDictionaryContract : _EasyUAMonitoredItemArgumentsDictionary
    {
        #region _EasyUAMonitoredItemArgumentsDictionary Members

        /// <summary>
        /// Only the item is checked. The int key is unconstrained, so zero, negative or already
        /// present keys all pass this contract.
        /// </summary>
        public void Add(int key, object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
        }
        
        /// <summary>
        /// Being abstract, the indexer gives no non-null guarantee for the arguments it returns.
        /// </summary>
        public abstract EasyUAMonitoredItemArguments this[int key]
        {
            get;
        }

        #endregion
        #region _EasyUAMonitoredItemArgumentsDictionary Members

        public abstract int Count { get; }

        #endregion

        #region _EasyUAMonitoredItemArgumentsDictionary Members

        public abstract void Clear();

        #endregion

        #region _EasyUAMonitoredItemArgumentsDictionary Members

        public abstract IEnumerator GetEnumerator();

        #endregion

        #region _EasyUAMonitoredItemArgumentsDictionary Members

        public abstract bool ContainsKey(int key);

        #endregion

        #region _EasyUAMonitoredItemArgumentsDictionary Members

        public abstract bool Remove(int key);

        #endregion

        #region _EasyUAMonitoredItemArgumentsDictionary Members

        public abstract bool TryGetValue(int key, out object value);

        #endregion
    }
}
