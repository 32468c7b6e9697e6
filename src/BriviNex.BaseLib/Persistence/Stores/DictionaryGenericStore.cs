using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Persistence.Stores
{
    /// <summary>
    /// A generic store which is backed by a dictionary.
    /// </summary>
    [ComVisible(false)]
    public class DictionaryGenericStore<TKey, TValue> : IGenericStore<TKey, TValue>
    {
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="getDictionaryFunction">
        /// Function which returns a dictionary to use for the operations of the store.
        /// </param>
        public DictionaryGenericStore([NotNull] Func<IDictionary<TKey, TValue>> getDictionaryFunction)
        {
            Always.RequiresNotNull(getDictionaryFunction, nameof(getDictionaryFunction));

            // The function is called on every operation, so each call may act on a different
            // dictionary.
            _getDictionaryFunction = getDictionaryFunction;
        }

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="dictionary">
        /// The dictionary to use for the operations of the store.
        /// </param>
        public DictionaryGenericStore([NotNull] [ElementsCanBeNull] IDictionary<TKey, TValue> dictionary)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));

            // Captures the given dictionary, so the store shares it with the caller rather than
            // holding a copy.
            _getDictionaryFunction = () => dictionary;
        }

        #region IGenericStore<TKey,TValue> members

        /// <summary>
        /// Removes the value with the specified key.
        /// </summary>
        /// <param name="key">The key to remove.</param>
        /// <returns>A storage exception. Null if there was no error.</returns>
        public Exception Remove(TKey key)
        {
            Always.RequiresNotNull(key, nameof(key));

            // A missing key is not treated as an error. Null is returned either way.
            Dictionary.Remove(key);
            return null;
        }

        /// <summary>
        /// Writes a value with the specified key.
        /// </summary>
        /// <param name="key">The key to write the value for.</param>
        /// <param name="value">The value to set.</param>
        /// <returns>A storage exception. Null if there was no error.</returns>
        public Exception TrySet(TKey key, TValue value)
        {
            Always.RequiresNotNull(key, nameof(key));

            // The indexer adds a new key or overwrites an existing one.
            Dictionary[key] = value;
            return null;
        }

        /// <summary>
        /// Gets a value.
        /// </summary>
        /// <param name="key">The key to read the value for.</param>
        /// <param name="found">Indicates whether the given key is present in the dictionary.</param>
        /// <param name="value">When <see langword="true"/>, the value for the given key.</param>
        /// <returns>A storage exception. Null if there was no error.</returns>
        public Exception TryGet(TKey key, out bool found, out TValue value)
        {
            Always.RequiresNotNull(key, nameof(key));

            // When the key is not found, value holds the default of TValue.
            found = Dictionary.TryGetValue(key, out value);
            return null;
        }
        #endregion

        #region Private Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ElementsCanBeNull]
        private IDictionary<TKey, TValue> Dictionary => _getDictionaryFunction();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Func<IDictionary<TKey, TValue>> _getDictionaryFunction;
        #endregion
    }
}
