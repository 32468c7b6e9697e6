using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
#if CONTRACTS_FULL
using System.Diagnostics.Contracts;
#endif

namespace BriviNex.BaseLib.Graphs
{

/// <summary>
/// Enumerates a tree traversor.
/// </summary>
[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
public sealed class TreeTraversalEnumerable<T> : IEnumerable<T>, IEnumerable
{
    /// <summary>
    /// Tree traversal enumerable object, on which the enumerator is based.
    /// </summary>
    [NotNull]
    private readonly ITreeTraversable<T> _treeTraversable;

    /// <summary>
    /// Initializes a new instance of the <see cref="TreeTraversalEnumerable{T}"/> class.
    /// </summary>
    /// <param name="treeTraversable">
    /// <see cref="ITreeTraversable{T}"/> interface, on which the enumerable is based.
    /// </param>
    public TreeTraversalEnumerable([NotNull] ITreeTraversable<T> treeTraversable)
    {
        ContractUtils.RequiresNotNull(treeTraversable, nameof(treeTraversable));
        _treeTraversable = treeTraversable;
    }

    #region Implementation of IEnumerable<T>

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>
    /// A <see cref="IEnumerator{T}"/> that can be used to iterate through the collection.
    /// </returns>
    [SuppressMessage("Microsoft.Reliability", "CA2000")]
    public IEnumerator<T> GetEnumerator()
    {
        ContractUtils.EnsuresNotNullResult<IEnumerator<T>>();
        return new TreeTraversalEnumerator<T>(_treeTraversable.GetTreeTraversor());
    }
    #endregion

    #region Implementation of IEnumerable

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>
    /// An <see cref="IEnumerator" /> object that can be used to iterate through the collection.
    /// </returns>
    IEnumerator IEnumerable.GetEnumerator()
    {
        ContractUtils.EnsuresNotNullResult<IEnumerator>();
// ReSharper disable once PossibleNullReferenceException
        return GetEnumerator();
    }
    #endregion

#if CONTRACTS_FULL
    /// <summary>
    /// Invariant of the class.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_treeTraversable != null);
    }
#endif
}

}
