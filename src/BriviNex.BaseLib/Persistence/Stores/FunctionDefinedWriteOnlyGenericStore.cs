/*
 * Builds a write-only generic store out of two caller-supplied delegates, one for set and one for
 * remove. Each method checks the key for null and returns the delegate's Exception result
 * unchanged. It is the same idea as FunctionDefinedGenericStore without the read side.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Persistence.Stores
{
    /// <summary>
    /// Generic store backed by a function.
    /// </summary>
    [ComVisible(false)]
    public class FunctionDefinedWriteOnlyGenericStore<TKey, TValue> : IWriteOnlyGenericStore<TKey, TValue>
    {
        /// <summary>
        /// Holds the remove function.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Func<TKey, Exception?> _removeFunction;

        /// <summary>
        /// Holds the set function.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Func<TKey, TValue, Exception?> _setFunction;


        /// <summary>
        /// Constructor.
        /// </summary>
        public FunctionDefinedWriteOnlyGenericStore(
            [NotNull] Func<TKey, TValue, Exception?> setFunction,
            [NotNull] Func<TKey, Exception?> removeFunction)
        {
            // Both delegates must be given; there is no read delegate at all.
            Always.RequiresNotNull(setFunction);
            Always.RequiresNotNull(removeFunction);

            _removeFunction = removeFunction;
            _setFunction = setFunction;
        }

        #region Interface IWriteOnlyGenericStore<TKey,TValue>

        /// <summary>
        /// Implements <see cref="IWriteOnlyGenericStore{TKey,TValue}.Remove"/>.
        /// </summary>
        public Exception? Remove(TKey key)
        {
            Always.RequiresNotNull(key);

            // The result is passed through, so a null return means the delegate reported success.
            return _removeFunction(key);
        }

        /// <summary>
        /// Implements <see cref="IWriteOnlyGenericStore{TKey,TValue}.TrySet"/>.
        /// </summary>
        public Exception? TrySet(TKey key, TValue value)
        {
            Always.RequiresNotNull(key);

            // Only the key is checked; a null value reaches the delegate as is.
            return _setFunction(key, value);
        }

        #endregion
    }
}
