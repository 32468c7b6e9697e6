/*
 * Provides RemoveExisting, an ICollection<T> extension expressed through contracts: the collection
 * and item must be non-null, the item must already be in the collection (otherwise
 * ArgumentException with a localized Resource1 message), and it must be absent on exit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Collections.ObjectModel.Extensions
{
/// <summary>
/// Contains extension methods on the the <see cref="ICollection&lt;T&gt;"/> type.
/// </summary>
[ComVisible(false)]
public static class ICollectionExtension
{
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
    public static void RemoveExisting<T>([NotNull] this ICollection<T> collection, [NotNull] T item) {
        // Code contracts
        ContractUtils.RequiresNotNull(collection, "collection");
        // Null checks come first, so Contains never runs on a null collection.
        ContractUtils.RequiresNotNull(item, "item");

        // ReSharper disable PossiblyMistakenUseOfParamsMethod
        Contract.Requires<ArgumentException>(collection.Contains(item), Resource1.ICollectionExtension_NonExistingItem);
        Contract.Ensures(!collection.Contains(item));
        // ReSharper restore PossiblyMistakenUseOfParamsMethod
    }
}
}
