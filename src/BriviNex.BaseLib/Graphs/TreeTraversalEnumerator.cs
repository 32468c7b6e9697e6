using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Graphs
{

/// <summary>
/// Enumerates a tree traversor.
/// </summary>
internal sealed partial class TreeTraversalEnumerator<T> : IEnumerator<T>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TreeTraversalEnumerator{T}"/> class.
    /// </summary>
    /// <param name="treeTraversor">
    /// <see cref="ITreeTraversor{T}"/> interface, on which the enumerator is based.
    /// </param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public TreeTraversalEnumerator([NotNull] ITreeTraversor<T> treeTraversor)
    {
        ContractUtils.RequiresNotNull(treeTraversor, nameof(treeTraversor));

        _rootTreeTraversor = treeTraversor;
        Reset();
    }

    #region Implementation of IEnumerator<T>

    /// <summary>
    /// Gets the current element in the collection.
    /// </summary>
    /// <returns>
    /// The current element in the collection.
    /// </returns>
    [CanBeNull]
    public T Current
    {
        get { return TopTreeTraversor.Current; }
    }

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        _rootTreeTraversor.Dispose();
    }
    #endregion

    #region Implementation of IEnumerator

    /// <summary>
    /// Gets the current element in the collection.
    /// </summary>
    /// <returns>
    /// The current element in the collection.
    /// </returns>
    [CanBeNull]
    object? IEnumerator.Current
    {
        get { return this.Current; }
    }

    /// <summary>
    /// Sets the enumerator to its initial position, which is before the first element in the collection.
    /// </summary>
    public void Reset()
    {
        _rootTreeTraversor.Reset();
        _traversalStateStack.Clear();
        _traversalStateStack.Push(new TraversalState(_rootTreeTraversor));
    }
    #endregion

    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    private class TraversalState
    {
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TraversalState([NotNull] ITreeTraversor<T> treeTraversor)
        {
            ContractUtils.RequiresNotNull(treeTraversor, nameof(treeTraversor));

            TreeTraversor = treeTraversor;
        }

        [NotNull]
        public ITreeTraversor<T> TreeTraversor { get; private set; }

        [NotNull]
        public List<ITreeTraversor<T>> ChildTraversorsPending { get; private set; }
    }

    /// <summary>
    /// Moves to the specified child traversor.
    /// </summary>
    /// <param name="childTraversor">Child tree traversor to move to.</param>
    /// <returns>
    /// <see langword="true"/> if successful, <see langword="false"/> if already at the final destination.
    /// </returns>
    private bool MoveToChild([NotNull] ITreeTraversor<T> childTraversor)
    {
        ContractUtils.RequiresNotNull(childTraversor, nameof(childTraversor));

        _traversalStateStack.Push(new TraversalState(childTraversor));
        return true;
    }

#if CONTRACTS_FULL
    /// <summary>
    /// Invariant of the class.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_rootTreeTraversor != null);
        Contract.Invariant(_traversalStateStack != null);
    }
#endif

    #region Object Members

    /// <summary>
    /// Root tree traversor on which this traversor is based.
    /// </summary>
    [NotNull]
    private readonly ITreeTraversor<T> _rootTreeTraversor;

    [NotNull]
    private readonly Stack<TraversalState> _traversalStateStack = new Stack<TraversalState>();
    #endregion

    #region Local services

    /// <summary>
    /// Top tree traversor on the stack.
    /// </summary>
    [NotNull]
    private ITreeTraversor<T> TopTreeTraversor
    {
        get
        {
            Contract.Requires(_traversalStateStack.Count > 0);
            ContractUtils.EnsuresNotNullResult<ITreeTraversor<T>>();
            return _traversalStateStack.Peek().TreeTraversor;
        }
    }
    #endregion
}

}
