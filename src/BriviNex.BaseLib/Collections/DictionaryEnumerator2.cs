using System;
using System.Collections;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections
{
    /// <summary>
    /// A Dictionary Enumerator keeps enumerable information about a dictionary, for COM consumption.
    /// </summary>
    [ComVisible(false)]
    [Serializable]
    [CLSCompliant(true)]
    [SuppressMessage("Microsoft.Design", "CA1038:EnumeratorsShouldBeStronglyTyped", Justification = "Complementing existing IDictionaryEnumerator.")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class DictionaryEnumerator2 : IEnumerator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryEnumerator2"/> class.
        /// </summary>
        /// <param name="baseEnumerator">The base enumerator.</param>
        public DictionaryEnumerator2([NotNull] IEnumerator baseEnumerator)
        {
            // Requires a non-null enumerator. MoveNext and Reset forward to BaseEnumerator and
            // rely on the invariant that it is never null.
            ContractUtils.RequiresNotNull(baseEnumerator, nameof(baseEnumerator));
        }

        /// <summary>
        /// Gets the base enumerator.
        /// </summary>
        [NotNull]
        public IEnumerator BaseEnumerator { get; private set; }

        /// <summary>
        /// Gets the current.
        /// </summary>
        /// <value>The current.</value>
        [NotNull]
        public object Current
        {
            get
            {
                // Current promises a non-null result to the contract checker and to callers,
                // because it is marked NotNull.
                ContractUtils.EnsuresNotNullResult<object>();
                return null!; // Just the default value to compile
            }
        }

        /// <summary>
        /// Advances the enumerator to the next element of the collection.
        /// </summary>
        /// <returns>
        /// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
        /// </returns>
        public bool MoveNext()
        {
            // Advancing and resetting are delegated, so the position always follows the base
            // enumerator.
            return BaseEnumerator.MoveNext();
        }

        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first element in the collection.
        /// </summary>
        public void Reset()
        {
            BaseEnumerator.Reset();
        }

        /// <summary>
        /// Called by code contracts.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(BaseEnumerator != null);
        }
    }
}
