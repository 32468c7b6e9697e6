using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Runtime.CompilerServices
{
    /// <summary>
    /// Various support/utility methods for the <see cref="ConditionalWeakTable{TKey,TValue}"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class ConditionalWeakTableExtension
    {
        /// <summary>
        /// Provides an offline (not actually using this <see cref="ConditionalWeakTable{TKey,TValue}"/> instance) check
        /// if the table contains value with a given key.
        /// </summary>
        /// <param name="conditionalWeakTable">
        /// The <see cref="ConditionalWeakTable{TKey,TValue}"/> instance.
        /// </param>
        /// <param name="key">
        /// The key to be looked for.
        /// </param>
        /// <returns>
        /// <c>true</c> if the key is contained in the table, <c>false</c> otherwise.
        /// </returns>
        /// <remarks>
        /// This method does not use a thread lock (because the implementation is not suitable for that),
        /// and the result is just a loose prediction only. Use only if there is no alternative.
        /// </remarks>
        public static bool ContainsKey<TKey, TValue>([NotNull] this ConditionalWeakTable<TKey, TValue> conditionalWeakTable,
            [NotNull] TKey key)
            where TKey : class
            where TValue : class
        {
            // Null arguments are rejected up front because the table's TryGetValue cannot accept a
            // null key.
            conditionalWeakTable.RequiresNotNull(nameof(conditionalWeakTable));
            key.RequiresNotNull(nameof(key));

            // Nothing is locked here, so another thread may add or remove the key right after this
            // returns; the result is only a hint.
            return conditionalWeakTable.TryGetValue(key, out _);
        }

        /// <summary>
        /// Provides a locked get access to the table.
        /// </summary>
        /// <param name="conditionalWeakTable">
        /// The <see cref="ConditionalWeakTable{TKey,TValue}"/> instance.
        /// </param>
        /// <param name="key">
        /// The key to be looked for.
        /// </param>
        /// <param name="createValueCallback">
        /// Callback to create value if not present yet.
        /// </param>
        /// <returns>
        /// Value found in the table, or <c>null</c> if not found and no value has been created.
        /// </returns>
        [CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA1508:Avoid dead conditional code", Justification = "Falsely interprets 'key' and 'createValueCallback'")]
        public static TValue? SerializedGetValue<TKey, TValue>([NotNull] this ConditionalWeakTable<TKey, TValue> conditionalWeakTable,
            [NotNull] TKey key,
            [NotNull] ConditionalWeakTable<TKey, TValue>.CreateValueCallback createValueCallback)
            where TKey : class
            where TValue : class
        {
            // All three arguments are validated before the lock is taken, so a bad argument never
            // holds the table locked.
            conditionalWeakTable.RequiresNotNull(nameof(conditionalWeakTable));
            key.RequiresNotNull(nameof(key));
            createValueCallback.RequiresNotNull(nameof(createValueCallback));

            // Standard lock of the table object
            lock (conditionalWeakTable)
            {
                // Inside the lock, the lookup and the callback run as one step for callers that
                // also lock on the table, so the callback runs at most once per key among them.
                // The callback runs while the lock is held, so it must not wait on another thread
                // that locks this table.
                return conditionalWeakTable.GetValue(key, createValueCallback);
            }
        }
    }
}
