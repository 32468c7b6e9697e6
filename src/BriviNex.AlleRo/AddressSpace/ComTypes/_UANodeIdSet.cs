using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes;

/// <exclude/>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Represents a set of OPC-UA node IDs.")]
[Guid("6AAF2015-1F72-43F4-A301-7590BF3FA4A1")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Set, AllowWiderInputs = true)]
[Set(typeof(BriviNex.EasyOpc.UA.AddressSpace.UANodeId))]
public interface _UANodeIdSet
{
    /// <summary>Returns a string that represents the current object.</summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    /// <summary>Determines whether the specified object is equal to the current object.</summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>Returns a hash code for the current object.</summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>Gets the Type of the current instance.</summary>
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    new Type GetType();

    /// <summary>
    /// Gets the number of elements that are contained in a set.
    /// </summary>
    /// <value>
    /// The number of elements that are contained in a set.
    /// </value>
    int Count
    {
        // Because this is a set, adding a node Id that is already present does not raise Count;
        // the Boolean returned by Add reports whether the element was new. TrimExcess only
        // releases spare capacity and never changes Count.
        [Description("Gets the number of elements that are contained in a set.")]
        get;
    }

    /// <summary>Adds the specified element to a set.</summary>
    [Description("Adds the specified element to a set.")]
    bool Add([NotNull] object item);

    /// <summary>Returns an enumerator that iterates through a set.</summary>
    [NotNull]
    [Description("Returns an enumerator that iterates through a set.")]
    IEnumerator GetEnumerator();

    /// <summary>Removes all elements from a set.</summary>
    [Description("Removes all elements from a set.")]
    void Clear();

    /// <summary>Determines whether a set contains the specified element.</summary>
    [Description("Determines whether a set contains the specified element.")]
    bool Contains([NotNull] object item);

    /// <summary>Removes the specified element from a set.</summary>
    [Description("Removes the specified element from a set.")]
    bool Remove([NotNull] object item);

    /// <summary>Modifies the current set to contain all elements that are present in itself, the specified set, or both.</summary>
    [Description("Modifies the current set to contain all elements that are present in itself, the specified set, or both.")]
    void UnionWith([NotNull] object other);

    /// <summary>Modifies the current set to contain only elements that are present in that object and in the specified set.</summary>
    [Description("Modifies the current set to contain only elements that are present in that object and in the specified set.")]
    void IntersectWith([NotNull] object other);

    /// <summary>Removes all elements in the specified set from the current set.</summary>
    [Description("Removes all elements in the specified set from the current set.")]
    void ExceptWith([NotNull] object other);

    /// <summary>Modifies the current set to contain only elements that are present either in that set or in the specified set, but not both.</summary>
    [Description("Modifies the current set to contain only elements that are present either in that set or in the specified set, but not both.")]
    void SymmetricExceptWith([NotNull] object other);

    /// <summary>Determines whether a set is a subset of the specified set.</summary>
    [Description("Determines whether a set is a subset of the specified set.")]
    bool IsSubsetOf([NotNull] object other);

    /// <summary>Determines whether a set is a superset of the specified set.</summary>
    [Description("Determines whether a set is a superset of the specified set.")]
    bool IsSupersetOf([NotNull] object other);

    /// <summary>Determines whether a set is a proper superset of the specified set.</summary>
    [Description("Determines whether a set is a proper superset of the specified set.")]
    bool IsProperSupersetOf([NotNull] object other);

    /// <summary>Determines whether a set is a proper subset of the specified set.</summary>
    [Description("Determines whether a set is a proper subset of the specified set.")]
    bool IsProperSubsetOf([NotNull] object other);

    /// <summary>Determines whether the current set and a specified set share common elements.</summary>
    [Description("Determines whether the current set and a specified set share common elements.")]
    bool Overlaps([NotNull] object other);

    /// <summary>Determines whether a set and the specified set contain the same elements.</summary>
    [Description("Determines whether a set and the specified set contain the same elements.")]
    bool SetEquals([NotNull] object other);

    /// <summary>Sets the capacity of a UANodeIdSet object to the actual number of elements it contains, rounded up to a nearby, implementation-specific value.</summary>
    [Description("Sets the capacity of a UANodeIdSet object to the actual number of elements it contains, rounded up to a nearby, implementation-specific value.")]
    void TrimExcess();

    /// <summary>Searches the set for a given value and returns the equal value it finds, if any.</summary>
    [Description("Searches the set for a given value and returns the equal value it finds, if any.")]
    bool TryGetValue([NotNull] object equalValue, [CanBeNull] out object actualValue);
}
