/*
 * Declares the COM-visible, IUnknown-based interface for a set of strings, with membership calls
 * and set algebra. The single-element calls take a nullable string and return a bool. The set
 * operations and comparisons instead take a non-null object argument, which matches the
 * AllowWiderInputs setting on the interface kind.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Collections.Specialized.ComTypes
{

/// <summary>
/// Member order and the Guid fix the COM vtable layout of this IUnknown-based interface, so
/// changing either breaks COM clients already compiled against it.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Represents a set of string values.")]
[Guid("17102801-9710-47F5-AB5B-B58238F791D0")]
[Set(typeof(string))]
[InterfaceKind(ComInterfaceKind.Set, AllowWiderInputs = true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _StringSet
{
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [Description("Gets the Type of the current instance.")]
    [CanBeNull, ThrowsNothing]
    Type GetType();

    /// <summary>
    /// DispId(0) gives this property the COM default-member id, so late-bound clients that use the
    /// object as a value read this string. ImplementedThrough ties it to Object.ToString rather
    /// than to a member of its own.
    /// </summary>
    [Description("The display string for the current object.")]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    [CanBeNull]
    string DisplayString { get; }

    [Description("Gets the number of elements that are contained in a set.")]
    int Count { get; }

    /// <summary>
    /// Elements may be null, as the CanBeNull marks on Add, Contains and Remove allow.
    /// </summary>
    [Description("Adds the specified element to a set.")]
    bool Add([CanBeNull] string item);

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
        Justification = "Mirrors the System.Collections.IEnumerable interface.")]
    [Description("Returns an enumerator that iterates through a set.")]
    [NotNull]
    IEnumerator GetEnumerator();

    [Description("Removes all elements from a set.")]
    void Clear();

    [Description("Determines whether a set contains the specified element.")]
    bool Contains([CanBeNull] string item);

    [Description("Removes the specified element from a set.")]
    bool Remove([CanBeNull] string item);

    /// <summary>
    /// The in-place set operations from here down accept any non-null object as the other operand,
    /// not only a typed set.
    /// </summary>
    [Description("Modifies the current set to contain all elements that are present in itself, the specified set, or both.")]
    void UnionWith([NotNull] object other);

    [Description("Modifies the current set to contain only elements that are present in that object and in the specified set.")]
    void IntersectWith([NotNull] object other);

    [Description("Removes all elements in the specified set from the current set.")]
    void ExceptWith([NotNull] object other);

    [Description("Modifies the current set to contain only elements that are present either in that set or in the specified set, but not both.")]
    void SymmetricExceptWith([NotNull] object other);

    [Description("Determines whether a set is a subset of the specified set.")]
    bool IsSubsetOf([NotNull] object other);

    [Description("Determines whether a set is a superset of the specified set.")]
    bool IsSupersetOf([NotNull] object other);

    /// <summary>
    /// The proper variants also require the two sets to differ. For example, {a, b} is a superset
    /// of {a, b} but not a proper superset of it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
    [Description("Determines whether a set is a proper superset of the specified set.")]
    bool IsProperSupersetOf([NotNull] object other);

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
    [Description("Determines whether a set is a proper subset of the specified set.")]
    bool IsProperSubsetOf([NotNull] object other);

    [Description("Determines whether the current set and a specified set share common elements.")]
    bool Overlaps([NotNull] object other);

    [Description("Determines whether a set and the specified set contain the same elements.")]
    bool SetEquals([NotNull] object other);

    [Description("Sets the capacity of a StringSet object to the actual number of elements it contains, rounded up to a nearby, implementation-specific value.")]
    void TrimExcess();
}

}
