using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
/// <summary>
/// Extension(s) to the <see cref="HashSet{T}"/> class.
/// </summary>
public static class HashSetExtension
{
    /// <summary>
    /// Adds an item to the <see cref="HashSet{T}" />.
    /// Requires that the item does not exist in the hash set yet.
    /// </summary>
    /// <exception cref="System.ArgumentException">
    /// When the hash set already contains the specified item.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#")]
    [SuppressMessage("Microsoft.Performance", "CA1804:Remove unused locals", MessageId = "addedTemp")]
    public static void AddNew<T>([NotNull] this HashSet<T> hashSet, [NotNull] T item)
    {
        ContractUtils.RequiresNotNull(hashSet, "hashSet");
        ContractUtils.RequiresNotNull(item, "item");

        // HashSet.Add would silently return false on a duplicate. This precondition turns that
        // case into an ArgumentException.
        Contract.Requires<System.ArgumentException>(!hashSet.Contains(item), Resource1.HashSetExtension_ExistingItem);

        Contract.Ensures(hashSet.Contains(item));

        // The bool result is ignored since the precondition guarantees the item was absent.
        hashSet.Add(item);
    }

    /// <summary>
    /// Adds an item to the <see cref="HashSet{T}" />.
    /// </summary>
    /// <returns>
    /// true if the item was added to the hash set; false if the item already was contained in the hash set.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#")]
    public static bool AddWithContract<T>([NotNull] this HashSet<T> hashSet, [NotNull] T item)
    {
        ContractUtils.RequiresNotNull(hashSet, "hashSet");
        ContractUtils.RequiresNotNull(item, "item");

        Contract.Ensures(hashSet.Contains(item));

        // Returns false rather than throwing on a duplicate; the item is contained either way, so
        // the postcondition holds.
        return hashSet.Add(item);
    }

    /// <summary>
    /// Removes the item from the <see cref="HashSet&lt;T&gt;" />.
    /// Requires that the item exists in the hash set.
    /// </summary>
    /// <exception cref="System.ArgumentException">
    /// When the hash set does not contain the specified item.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#")]
    [SuppressMessage("Microsoft.Performance", "CA1804:Remove unused locals", MessageId = "removedTemp")]
    public static void RemoveExisting<T>([NotNull] this HashSet<T> hashSet, [NotNull] T item)
    {
        ContractUtils.RequiresNotNull(hashSet, "hashSet");
        ContractUtils.RequiresNotNull(item, "item");

        // Uses the set's own comparer, so "exists" means equal under that comparer, not reference
        // identity.
        Contract.Requires<System.ArgumentException>(hashSet.Contains(item), Resource1.HashSetExtension_NonExistingItem);

        Contract.Ensures(!hashSet.Contains(item));

        // The bool result is ignored because presence was already required.
        hashSet.Remove(item);
    }

    /// <summary>
    /// Removes the item from the <see cref="HashSet&lt;T&gt;" />.
    /// </summary>
    /// <returns>
    /// true if the item is found and successfully removed; otherwise, false.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#")]
    public static bool RemoveWithContract<T>([NotNull] this HashSet<T> hashSet, [NotNull] T item)
    {
        ContractUtils.RequiresNotNull(hashSet, "hashSet");
        ContractUtils.RequiresNotNull(item, "item");

        Contract.Ensures(!hashSet.Contains(item));

        // Removing an absent item returns false and is not an error.
        return hashSet.Remove(item);
    }

    /// <summary>
    /// Converts the <see cref="HashSet&lt;T&gt;" /> to a <see cref="System.Array" /> of <typeparamref name="T" />.
    /// </summary>
    [NotNull]
#pragma warning disable CA1002 // Do not expose generic lists
    public static T[] ToArray<T>([NotNull] this HashSet<T> hashSet)
#pragma warning restore CA1002 // Do not expose generic lists
    {
        ContractUtils.RequiresNotNull(hashSet, "hashSet");

        ContractUtils.EnsuresNotNullResult<T[]>();

        // Called in static form so it resolves to Enumerable.ToArray rather than to this extension
        // method itself. Element order follows the set's enumeration order, which is unspecified.
        return Enumerable.ToArray(hashSet);
    }
}
}
