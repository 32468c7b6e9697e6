using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.ObjectModel
{
/// <summary>
/// Represents a dynamic collection of elements that provides notifications when items get added, removed,
/// or refreshed, and allows adding, removing and refreshing multiple items at once.
/// </summary> 
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[CLSCompliant(true)]
[ComVisible(false)]
public class ObservableRangeCollection<T> : ObservableCollection<T> {

    /// <summary>
    /// Initializes a new instance of the <see cref="ObservableRangeCollection&lt;T&gt;" /> class.
    /// </summary>
    public ObservableRangeCollection() {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ObservableRangeCollection&lt;T&gt;" /> class that contains elements copied from the specified collection and has sufficient capacity to accommodate the number of elements copied.
    /// </summary>
    /// <param name="collection">The collection from which the elements are copied.</param>
    [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Collections.ObjectModel.ObservableCollection`1<!0>.#.ctor(System.Collections.Generic.IEnumerable`1<!0>)")]
    public ObservableRangeCollection([NotNull] IEnumerable<T> collection)
        : base(collection) {
        // Code contracts
        ContractUtils.RequiresNotNull(collection, "collection");
    }

    /// <summary>
    /// Adds the elements of the specified collection to the end of the <see cref="ObservableRangeCollection&lt;T&gt;" />.
    /// </summary>
    /// <param name="collection">The collection whose elements should be added to the end of the <see cref="ObservableRangeCollection&lt;T&gt;" />. The collection itself cannot be null, but it can contain elements that are null, if type T is a reference type.</param>
    public void AddRange([NotNull] IEnumerable<T> collection) {
        // Code contracts
        ContractUtils.RequiresNotNull(collection, "collection");
    }

    /// <summary>
    /// Removes the elements of the specified collection to the <see cref="ObservableRangeCollection&lt;T&gt;" /> if they exist.
    /// </summary>
    /// <param name="collection">The collection whose elements should be removed from the <see cref="ObservableRangeCollection&lt;T&gt;" />. The collection itself cannot be null, but it can contain elements that are null, if type T is a reference type.</param>
    public void RemoveRange([NotNull] IEnumerable<T> collection) {
        // Code contracts
        ContractUtils.RequiresNotNull(collection, "collection");
    }

    /// <summary>
    /// Replaces the complete content of the collection with provided item. This is generally more efficient than calling Clear and Add separately.
    /// </summary>
    /// <param name="item">The item to be added to the collection.</param>
    public void Replace([CanBeNull] T item)
        => ReplaceRange(new[] {item});

    /// <summary>
    /// Replaces the complete content of the collection with provided items. This is generally more efficient than calling Clear and AddRange separately.
    /// </summary>
    /// <param name="collection">The collection whose elements should be replace the content of this <see cref="ObservableRangeCollection&lt;T&gt;" />.  The collection itself cannot be null, but it can contain elements that are null, if type T is a reference type.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void ReplaceRange([NotNull] IEnumerable<T> collection) {
        // Code contracts
        ContractUtils.RequiresNotNull(collection, "collection");
    }
}
}
