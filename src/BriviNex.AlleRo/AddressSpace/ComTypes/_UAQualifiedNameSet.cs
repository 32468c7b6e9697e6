using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes;

/// <summary>
/// Represents a set of OPC-UA qualified names.
/// </summary>
#pragma warning disable CS3009 // Base type is not CLS-compliant
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Represents a set of OPC-UA qualified names.")]
#pragma warning restore CS3009 // Base type is not CLS-compliant
[Guid("D97A1F7A-7BA0-46E8-BE95-C685AE94F3C5")]
[InterfaceKind(ComInterfaceKind.MutableSetInterface, AllowWiderInputs = true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Set(typeof(UAQualifiedName))]
public interface _UAQualifiedNameSet
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();


    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([JetBrains.Annotations.CanBeNull] object obj);


    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();


    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new Type GetType();


    /// <summary>
    /// Gets the number of elements that are contained in a set.
    /// </summary>
    int Count { [Description("Gets the number of elements that are contained in a set.")] get; }


    /// <summary>
    /// Adds the specified element to a set.
    /// </summary>
    [Description("Adds the specified element to a set.")]
    bool Add([JetBrains.Annotations.NotNull] object item);


    /// <summary>
    /// Returns an enumerator that iterates through a set.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [Description("Returns an enumerator that iterates through a set.")]
    IEnumerator GetEnumerator();


    /// <summary>
    /// Removes all elements from a set.
    /// </summary>
    [Description("Removes all elements from a set.")]
    void Clear();


    /// <summary>
    /// Determines whether a set contains the specified element.
    /// </summary>
    /// <param name="item">The element to locate in the set.</param>
    /// <returns>True if a set contains the specified element; otherwise, false.</returns>
    [Description("Determines whether a set contains the specified element.")]
    bool Contains([JetBrains.Annotations.NotNull] object item);


    /// <summary>
    /// Removes the specified element from a set.
    /// </summary>
    /// <param name="item">The element to remove.</param>
    [Description("Removes the specified element from a set.")]
    bool Remove([JetBrains.Annotations.NotNull] object item);


    /// <summary>
    /// Modifies the current set to contain all elements that are present in itself, the specified set, or both.
    /// </summary>
    /// <param name="other">The set to compare to the current set.</param>
    [Description("Modifies the current set to contain all elements that are present in itself, the specified set, or both.")]
    void UnionWith([JetBrains.Annotations.NotNull] object other);


    /// <summary>
    /// Modifies the current set to contain only elements that are present in that object and in the specified set.
    /// </summary>
    /// <param name="other">The other object to compare to the current set.</param>
    [Description("Modifies the current set to contain only elements that are present in that object and in the specified set.")]
    void IntersectWith([JetBrains.Annotations.NotNull] object other);


    /// <summary>
    /// Removes all elements in the specified set from the current set.
    /// </summary>
    /// <param name="other">The set to compare to the current set.</param>
    [Description("Removes all elements in the specified set from the current set.")]
    void ExceptWith([JetBrains.Annotations.NotNull] object other);


    /// <summary>
    /// Modifies the current set to contain only elements that are present either in that set or in the specified set,
    /// but not both.
    /// </summary>
    /// <param name="other">The other object to compare to the current set.</param>
    [Description("Modifies the current set to contain only elements that are present either in that set or in the specified set, but not both.")]
    void SymmetricExceptWith([JetBrains.Annotations.NotNull] object other);


    /// <summary>
    /// Determines whether a set is a subset of the specified set.
    /// </summary>
    /// <param name="other">The set to compare to the current set.</param>
    /// <returns>True if the current set is a subset of other; otherwise, false.</returns>
    [Description("Determines whether a set is a subset of the specified set.")]
    bool IsSubsetOf([JetBrains.Annotations.NotNull] object other);


    /// <summary>
    /// Determines whether a set is a superset of the specified set.
    /// </summary>
    /// <param name="other">The set to compare to the current set.</param>
    /// <returns>True if the current set is a superset of other; otherwise, false.</returns>
    [Description("Determines whether a set is a superset of the specified set.")]
    bool IsSupersetOf([JetBrains.Annotations.NotNull] object other);


    /// <summary>
    /// Determines whether a set is a proper superset of the specified set.
    /// </summary>
    /// <param name="other">The set to compare to the current set.</param>
    /// <returns>True if the UAQualifiedNameSet object is a proper superset of other; otherwise, false.</returns>
    [Description("Determines whether a set is a proper superset of the specified set.")]
    bool IsProperSupersetOf([JetBrains.Annotations.NotNull] object other);


    /// <summary>
    /// Determines whether a set is a proper subset of the specified set.
    /// </summary>
    /// <param name="other">The set to compare to the current set.</param>
    /// <returns>True if the UAQualifiedNameSet set is a proper subset of other; otherwise, false.</returns>
    [Description("Determines whether a set is a proper subset of the specified set.")]
    bool IsProperSubsetOf([JetBrains.Annotations.NotNull] object other);


    /// <summary>
    /// Determines whether the current set and a specified set share common elements.
    /// </summary>
    /// <param name="other">The set to compare to the current set.</param>
    /// <returns>True if the UAQualifiedNameSet object and other share at least one common element; otherwise, false.
    /// </returns>
    [Description("Determines whether the current set and a specified set share common elements.")]
    bool Overlaps([JetBrains.Annotations.NotNull] object other);


    /// <summary>
    /// Determines whether a set and the specified set contain the same elements.
    /// </summary>
    /// <param name="other">The set to compare to the current set.</param>
    /// <returns>True if the UAQualifiedNameSet object is equal to other; otherwise, false.</returns>
    [Description("Determines whether a set and the specified set contain the same elements.")]
    bool SetEquals([JetBrains.Annotations.NotNull] object other);


    /// <summary>
    /// Sets the capacity of a UAQualifiedNameSet object to the actual number of elements it contains,
    /// rounded up to a nearby, implementation-specific value.
    /// </summary>
    [Description("Sets the capacity of a UAQualifiedNameSet object to the actual number of elements it contains, rounded up to a nearby, implementation-specific value.")]
    void TrimExcess();


    /// <summary>
    /// Searches the set for a given value and returns the equal value it finds, if any.
    /// </summary>
    /// <param name="equalValue">The value to search for.</param>
    /// <param name="actualValue">When this method returns, the value in the set (if any)that equals the given value,
    ///  or the passed-in value if none found.</param>
    /// <returns>A value indicating whether an element equal to <paramref name="equalValue"/>
    /// was found in a UAQualifiedNameSet object.</returns>
    [Description("Searches the set for a given value and returns the equal value it finds, if any.")]
    bool TryGetValue([JetBrains.Annotations.NotNull] object equalValue, [JetBrains.Annotations.CanBeNull] out object actualValue);
}
