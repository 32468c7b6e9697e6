/*
 * Builds a full generic store out of three caller-supplied delegates for set, remove and try-get,
 * with no storage of its own. Each interface method checks the key for null and forwards straight
 * to its delegate, returning any Exception the delegate returns rather than throwing it. TryGet
 * unpacks the delegate's tuple into its out parameters.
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
    public class FunctionDefinedGenericStore<TKey, TValue> : IGenericStore<TKey, TValue>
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
        /// Holds the try-get function.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Func<TKey, (Exception? exception, bool found, TValue value)> _tryGetFunction;


        /// <summary>
        /// Constructor.
        /// </summary>
        public FunctionDefinedGenericStore(
            [NotNull] Func<TKey, TValue, Exception?> setFunction,
            [NotNull] Func<TKey, Exception?> removeFunction,
            [NotNull] Func<TKey, (Exception? exception, bool found, TValue value)> tryGetFunction)
        {
            // All three delegates are required, so a store that cannot read or remove cannot be
            // built with this class.
            Always.RequiresNotNull(setFunction);
            Always.RequiresNotNull(removeFunction);
            Always.RequiresNotNull(tryGetFunction);

            // The fields are readonly, so the delegates stay fixed for the life of the store.
            _removeFunction = removeFunction;
            _setFunction = setFunction;
            _tryGetFunction = tryGetFunction;
        }

        #region Interface IGenericStore<TKey,TValue>

        /// <summary>
        /// Implements <see cref="IWriteOnlyGenericStore{TKey,TValue}.Remove"/>.
        /// </summary>
        public Exception? Remove(TKey key)
        {
            Always.RequiresNotNull(key);

            // Whether a missing key counts as an error is left to the delegate.
            return _removeFunction(key);
        }

        /// <summary>
        /// Implements <see cref="IWriteOnlyGenericStore{TKey,TValue}.TrySet"/>.
        /// </summary>
        public Exception? TrySet(TKey key, TValue value)
        {
            Always.RequiresNotNull(key);

            // The value is passed on unchecked; only the key is validated.
            return _setFunction(key, value);
        }

        /// <summary>
        /// Implements <see cref="IReadOnlyGenericStore{TKey,TValue}.TryGet"/>.
        /// </summary>
        public Exception? TryGet(TKey key, out bool found, out TValue value)
        {
            Always.RequiresNotNull(key);

            (Exception? exception, bool found_, TValue value_) = _tryGetFunction(key);
            // The out parameters are assigned from the tuple whatever the exception is. For
            // example, a tuple of (null, true, 5) gives found true, value 5 and a null return.
            found = found_;
            value = value_;
            return exception;
        }

        #endregion
    }
}
