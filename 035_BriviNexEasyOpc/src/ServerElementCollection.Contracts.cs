/*
 * Holds the code contract for the _ServerElementCollection interface, and only Add carries a
 * condition: item must be non-null. Every other interface member is abstract here, so it adds no
 * contract beyond its signature.
 */
using System.Collections;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc
{
    #region ServerElementCollectionContract

    /// <summary>
    ///   Code contracts of the <see cref="_ServerElementCollection"/> interface.
    /// </summary>
// ReSharper disable InconsistentNaming
    [ContractClassFor(typeof(_ServerElementCollection))]
    internal abstract class ServerElementCollectionContract : _ServerElementCollection
    {
        #region Public Methods

        /// <summary>
        /// This null check is the whole contract for Add; callers must not pass null.
        /// </summary>
        public void Add(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
        }

        #endregion

        #region _ServerElementCollection Members

        public abstract bool Contains(string key);

        public abstract bool Remove(string key);

        #endregion

        #region ICollection, IEnumerable Members

        public abstract ServerElement this[string key]
        {
            get;
        }

        public abstract int Count
        {
            get;
        }

        public abstract IEnumerator GetEnumerator();

        #endregion

        public abstract void Clear();
    }

    #endregion
}
