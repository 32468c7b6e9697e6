using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
/// <summary>
/// Extension(s) to the <see cref="List{T}"/> class.
/// </summary>
public static class ListExtension
{
    /// <summary>
    /// Adds an item into the <see cref="List{T}"/>.
    /// Requires that the item does not exist in the list yet.
    /// </summary>
    /// <exception cref="ArgumentException">
    /// When the list already contains the specified item.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#", Justification = "Contract verifies.")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Contract verifies.")]
    public static void AddNew<T>([NotNull] this List<T> list, [NotNull] T item)
    {
        ContractUtils.RequiresNotNull(list, "list");
        ContractUtils.RequiresNotNull(item, "item");

        // List.Contains is a linear scan using default equality, so each AddNew costs O(n) on top
        // of Add.
        Contract.Requires<System.ArgumentException>(!list.Contains(item), Resource1.ListExtension_ExistingItem);

        // Checked at exit. Items whose Equals is not reflexive could fail this check even after a
        // successful Add.
        Contract.Ensures(list.Contains(item));

        list.Add(item);
    }

    /// <summary>
    /// Adds an item into the <see cref="List{T}"/>.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#", Justification = "Contract verifies.")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Contract verifies.")]
    public static void AddWithContract<T>([NotNull] this List<T> list, [NotNull] T item)
    {
        ContractUtils.RequiresNotNull(list, "list");
        ContractUtils.RequiresNotNull(item, "item");

        Contract.Ensures(list.Contains(item));

        // Duplicates are permitted here; the item is appended even if an equal one exists.
        list.Add(item);
    }
}
}
