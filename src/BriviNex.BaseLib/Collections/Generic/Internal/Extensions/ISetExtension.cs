using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections.Generic.Internal.Extensions
{
/// <summary>
/// Provides extension methods for <see cref='T:System.Collections.Generic.ISet`1' />.
/// </summary>
[ComVisible(false)]
public static class ISetExtension
{
#region Public Methods at SetT<T>

    /// <summary>
    /// Adds an item into a set; with no effect in release build if the item already exists.
    /// </summary>
    /// <typeparam name="T">Type of <paramref name="set"/> elements.</typeparam>
    /// <param name="set">The set.</param>
    /// <param name="item">The item.</param>
    /// <example>
    /// <para>The following code example shows
    /// use the <see cref="AddNew{T}(ISet{T},T)"/> with a <i>HashSet</i>.</para>
    /// <para language="cs">
    /// <b> C#: </b>
    /// <code escaped="true">
    /// <para/>HashSet +
    /// <para/>HashSet<string> stringSet = new HashSet<string>();
    /// <para/>
    /// <para/>stringSet.AddNew("Dracula");
    /// <para/>stringSet.AddNew("Monster");
    /// <para/>stringSet.AddNew("Vampire");
    /// <para/>
    /// <para/>stringSet.AddNew("Vampire"); // Bug. It would have NOT been detected in the release build.
    /// <para/>-HashSet
    /// </code>
    /// </para>
    /// </example>
    /// <seealso cref="AddWithCheck{T}(ISet{T},T)"/>
    /// <seealso cref="ISet{T}.Add"/>
    public static void AddNew<T>([NotNull] [ItemNotNull] this ISet<T> set, [CanBeNull] T item)
    {
        // Argument validation
        Always.RequiresAllNotNull(set, nameof(set));

        // In a release build this check is expected to vanish, so a duplicate then falls through
        // to AddWithCheck and is ignored by the set.
        Always.Requires(!PureContains(set, item), "Attempt to add existing item into a set.");

        // The bool result is dropped on purpose; a duplicate was already reported by the check
        // above.
        AddWithCheck(set, item);
    }

    /// <summary>
    /// Adds an item into a set, and return a value indicating whether the item has been inserted.
    /// </summary>
    /// <typeparam name="T">Type of <paramref name="set"/> elements.</typeparam>
    /// <param name="set">The set.</param>
    /// <param name="item">The item.</param>
    /// <returns>If the item has been inserted.</returns>
    /// <example>
    /// <para>The following code example shows
    /// use the <see cref="AddWithCheck{T}(ISet{T},T)"/> with a <i>HashSet</i>.</para>
    /// <para language="cs">
    /// <b> C#: </b>
    /// <code escaped="true">
    /// <para/>HashSet +
    /// <para/>HashSet<string> stringSet = new HashSet<string>();
    /// <para/>
    /// <para/>stringSet.AddWithCheck("Dracula");
    /// <para/>stringSet.AddWithCheck("Monster");
    /// <para/>stringSet.AddWithCheck("Vampire");
    /// <para/>
    /// <para/>// Reports the error, but does not throw an exception.
    /// <para/>if (!stringSet.AddWithCheck("Vampire"))
    /// <para/>{
    /// <para/>    Report("Attempt to add a duplicate item, which indicates a bug elsewhere in the code...");
    /// <para/>}
    /// <para/>-HashSet
    /// </code>
    /// </para>
    /// </example>
    /// <seealso cref="AddNew{T}(ISet{T},T)"/>
    /// <seealso cref="ISet{T}.Add"/>
    public static bool AddWithCheck<T>([NotNull] [ItemNotNull] this ISet<T> set, [CanBeNull] T item)
    {
        // Argument validation
        Always.RequiresAllNotNull(set, nameof(set));

        // Returns false for an existing item and leaves the set unchanged, so callers can report a
        // duplicate without an exception.
        return set.Add(item);
    }

    /// <summary>
    /// Returns a value indicating whether a set contains a specified value; without a check for null set.
    /// <para/>DEVIATION: This is not a deviation from BCL at all. There are all BCL methods that do the presence check.
    /// <para/>It is here by analogy only.
    /// </summary>
    /// <typeparam name="T">Type of <paramref name="set"/> elements.</typeparam>
    /// <param name="set">The set.</param>
    /// <param name="item">The item.</param>
    /// <returns>A value indicating whether <paramref name="set"/> contains <paramref name="item"/>.</returns>
    /// <seealso cref="ISet{T}.Contains"/>
    [Pure]
    [MustUseReturnValue]
    public static bool PureContains<T>([NotNull] [ItemNotNull] this ISet<T> set, [CanBeNull] T item)
    {
        // Argument validation
        Always.RequiresAllNotNull(set, nameof(set));

        // Equality follows the set's own comparer, not necessarily Equals on the item.
        return set.Contains(item);
    }

    /// <summary>
    /// Removes from a set an item that exists in the set; no operation in release in release build if the item does not exist.
    /// </summary>
    /// <typeparam name="T">Type of <paramref name="set"/> elements.</typeparam>
    /// <param name="set">The set.</param>
    /// <param name="item">The item.</param>
    /// <remarks>
    /// <para>Descendant interface <see cref='T:System.Collections.Generic.ICollection`1' /> also exposes
    /// a <see cref="M:System.Collections.Generic.ICollection`1.Remove"/> with a same signature.
    /// As we explicitly provide a method that exists in a ICollection here,
    /// call of a method "Remove" on a <see cref='T:System.Collections.Generic.ISet`1' /> will never use one of these methods
    /// from this extension class.</para>
    /// </remarks>
    /// <seealso cref="RemoveWithCheck{T}(ISet{T},T)"/>
    /// <seealso cref="ISet{T}.Remove"/>
    /// <seealso cref="M:System.Collections.Generic.ICollection`1.Remove"/>
    public static void RemoveExisting<T>([NotNull] [ItemNotNull] this ISet<T> set, [NotNull] T item)
    {
        // Argument validation
        Always.RequiresAllNotNull(set, nameof(set));
        // Unlike the add methods, removal rejects a null item even where the set could hold one.
        Always.RequiresNotNull(item, nameof(item));

        // Checked before removing so a missing item is reported; in a release build this is
        // expected to be skipped and the removal below then simply returns false.
        Always.Requires(PureContains(set, item), "Attempt to remove non-existing item from a set.");

        // The result is ignored because the presence check above already covered the missing-item
        // case.
        RemoveWithCheck(set, item);
    }

    /// <summary>
    /// Removes from a set an item that exists in it, and returns a value indicating whether the item has been removed.
    /// </summary>
    /// <typeparam name="T">Type of <paramref name="set"/> elements.</typeparam>
    /// <param name="set">The set.</param>
    /// <param name="item">The item.</param>
    /// <returns>If the item has been removed.</returns>
    /// <seealso cref="RemoveExisting{T}(ISet{T},T)"/>
    /// <seealso cref="ISet{T}.Remove"/>
    public static bool RemoveWithCheck<T>([NotNull] [ItemNotNull] this ISet<T> set, [NotNull] T item)
    {
        // Argument validation
        Always.RequiresAllNotNull(set, nameof(set));
        Always.RequiresNotNull(item, nameof(item));

        // Returns false when the item was absent; the set is then left unchanged.
        return set.Remove(item);
    }

#endregion

#region Public Methods at ISetT<T>

    /// <summary>
    /// Returns an array containing shallow copies of references to the elements of the set.
    /// </summary>
    /// <typeparam name="T">Type of <paramref name="set"/> elements.</typeparam>
    /// <param name="set">The set.</param>
    /// <returns>An array containing shallow copies of references to the elements of the set.</returns>
    /// <remarks>
    /// <para>Although "ToArray" method is declared in <see cref="T:System.Linq.Enumerable" /> class,
    /// the Intellisense prioritizes the showing of this method, probably because it shows it on the first
    /// position even for <see cref='T:System.Collections.Generic.List`1' />, which is "the
    /// right place" for this method.</para>
    /// </remarks>
    /// <example>
    /// <para>The following code example shows
    /// how to use the <see cref="ToArray{T}(ISet{T})"/> extension method to dump values
    /// of a set into a <b>Console.dump</b> function.</para>
    /// <para language="cs">
    /// <b> C#: </b>
    /// <code escaped="true">
    /// <para/>// Let's assume that "dump" is an existing function in a debugging library.
    /// <para/>static void dump(object[] value);
    /// <para/>
    /// <para/>// The set we want to dump.
    /// <para/>set<string> set = new set<string>{"Popeye", "the", "Sailorman"};
    /// <para/>
    /// <para/>// Dump all values to the debugger.
    /// <para/>dump(set.ToArray());
    /// </code>
    /// </para>
    /// </example>
    [ItemCanBeNull, NotNull]
    public static T[] ToArray<T>([NotNull] [ItemNotNull] this ISet<T> set)
    {
        // Argument validation
        Always.RequiresAllNotNull(set, nameof(set));

        // Calls Enumerable.ToArray explicitly, because an unqualified ToArray on the set would
        // resolve back to this extension and recurse.
        return Enumerable.ToArray(set);
    }

#endregion
}
}
