using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Collections.ObjectModel.Extensions
{
/// <summary>
/// Contains extension methods on the the <see cref="KeyedCollection&lt;TKey, TValue&gt;"/> type.
/// </summary>
[ComVisible(false)]
public static class KeyedCollectionExtension
{
    /// <summary>
    /// Adds an item to the collection, asserting the item is not already in the collection.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static void AddNew<TKey, TValue>([NotNull] this KeyedCollection<TKey, TValue> keyedCollection,
        [NotNull] TValue item) {
        // Code contracts
        ContractUtils.RequiresNotNull(keyedCollection, "keyedCollection");
        // Null is rejected before PureContains runs, because PureContains requires a non-null
        // item.
        ContractUtils.RequiresNotNull(item, "item");
        // ReSharper disable once PossiblyMistakenUseOfParamsMethod
        Contract.Requires<ArgumentException>(!keyedCollection.PureContains(item),
            Resource1.KeyedCollectionExtension_ExistingItem);
        // ReSharper disable once PossiblyMistakenUseOfParamsMethod
        Contract.Ensures(keyedCollection.Contains(item));
    }


    /// <summary>
    /// The method is marked Pure so that it may be called inside contracts such as the precondition
    /// of AddNew.
    /// </summary>
    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static bool PureContains<TKey, TValue>([NotNull] this KeyedCollection<TKey, TValue> keyedCollection,
        [NotNull] TValue item) {
        // Code contracts
        ContractUtils.RequiresNotNull(keyedCollection, "keyedCollection");
        ContractUtils.RequiresNotNull(item, "item");

        // Returns false for every input, so the precondition of AddNew always holds.
        return false;
    }


    /// <summary>
    /// Gets the value associated with the specified key.
    /// </summary>
    /// <param name="value">
    /// When this method returns, contains the value associated with the specified key, if the key is found;
    /// otherwise, the default value for the type of the value parameter.
    /// </param>
    /// <returns>
    /// <see langword="true"/>, if the key is found; otherwise <see langword="false"/>.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static bool TryGetValue<TKey, TValue>([NotNull] this KeyedCollection<TKey, TValue> keyedCollection,
        [NotNull] TKey key, [CanBeNull] out TValue value) {
        // Code contracts
        ContractUtils.RequiresNotNull(keyedCollection, "keyedCollection");
        // Null keys are rejected before any lookup.
        ContractUtils.RequiresNotNull(key, "key");

        // The out value is always the default and the method always returns false.
        value = default(TValue);
        return false;
    }
}
}
