/*
 * Adapts an IWriteOnlyDictionary to the IWriteOnlyGenericStore interface. Remove and TrySet check
 * the key for null, write to the dictionary, and return null. Errors are never reported through
 * the returned Exception.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Persistence.Stores
{
    /// <summary>
    /// Write-only generic store backed by a write-only dictionary.
    /// </summary>
    [ComVisible(false)]
    public class WriteOnlyDictionaryWriteOnlyGenericStore<TKey, TValue> : IWriteOnlyGenericStore<TKey, TValue>
    {
        /// <summary>
        /// Holds the write-only dictionary.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IWriteOnlyDictionary<TKey, TValue> _writeOnlyDictionary;


        /// <summary>
        /// Constructor.
        /// </summary>
        public WriteOnlyDictionaryWriteOnlyGenericStore([NotNull] IWriteOnlyDictionary<TKey, TValue> writeOnlyDictionary)
        {
            Always.RequiresNotNull(writeOnlyDictionary);

            _writeOnlyDictionary = writeOnlyDictionary;
        }

        #region Interface IWriteOnlyGenericStore<TKey,TValue>

        /// <summary>
        /// Implements <see cref="IWriteOnlyGenericStore{TKey,TValue}.Remove"/>.
        /// </summary>
        public Exception? Remove(TKey key)
        {
            Always.RequiresNotNull(key);

            // Null is returned once Remove completes; whatever the dictionary does with a missing
            // key is not turned into a returned Exception.
            _writeOnlyDictionary.Remove(key);
            return null;
        }

        /// <summary>
        /// Implements <see cref="IWriteOnlyGenericStore{TKey,TValue}.TrySet"/>.
        /// </summary>
        public Exception? TrySet(TKey key, TValue value)
        {
            Always.RequiresNotNull(key);

            // Writes through the dictionary indexer. The returned null tells callers the set
            // succeeded.
            _writeOnlyDictionary[key] = value;
            return null;
        }

        #endregion
    }
}
