using static System.Diagnostics.Contracts.Contract;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Graphs.Internal;

namespace BriviNex.BaseLib.Graphs.Implementation;

/// <summary>
/// Enumerates every node of a forest level by level within each branch. All siblings are yielded
/// before any of their pending child traversers are entered.
/// </summary>
internal sealed class ForestTraversalEnumeratorBreadthFirst<T> : IEnumerator<T>
{
    // Represents iteration state for a single level (depth) within a tree node hierarchy.
    // For each particular node (i.e. forest traverser), there is an instance of this type.
    private class TraversalState
    {
        public TraversalState([NotNull] IForestTraverser<T> forestTraverser)
        {
            ForestTraverser = forestTraverser;
        }

        public bool TraverseNext()
        {
            return this.ForestTraverser.MoveNext();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Requires(this.ForestTraverser != null);
            Requires(this.ChildTraversersPending != null);
        }

        /// <summary>
        /// These are child traversers collected while walking this level, in sibling order. They
        /// are entered only after this level is exhausted.
        /// </summary>
        [NotNull, ItemNotNull]
        public List<IForestTraverser<T>> ChildTraversersPending { get; } = new List<IForestTraverser<T>>();

        [NotNull]
        public IForestTraverser<T> ForestTraverser { get; private set; }
    }

    [NotNull]
    private readonly IForestTraverser<T> _rootForestTraverser;

    // Virtual stack (stores information about all currently active traversers) 
    [NotNull, ItemNotNull]
    private readonly Stack<TraversalState> _traversalStateStack = new Stack<TraversalState>();

    #region Construction

    public ForestTraversalEnumeratorBreadthFirst([NotNull] IForestTraverser<T> forestTraverser)
    {
        _rootForestTraverser = forestTraverser;
        FirstReset();
    }

    #endregion

    #region IEnumerator<>

    /// <summary>
    /// The node comes from the traverser on top of the stack, so it is only valid after MoveNext
    /// has returned true.
    /// </summary>
    public T Current => this._traversalStateStack.Peek().ForestTraverser.Current;

    /// <summary>
    ///   Performs application-defined tasks associated with freeing, releasing, or resetting
    ///   unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        this._rootForestTraverser.Dispose();
    }

    [CanBeNull]
    object IEnumerator.Current => Current;

    /// <summary>
    ///   Advances this enumerator to the next element in the enumeration.
    /// </summary>
    /// <returns>
    ///   true if the enumerator was successfully advanced to the next element;
    ///   false if the enumerator has passed the end of the enumeration.
    ///   Calling this method will throw an exception if the collection was modified
    ///   since this enumerator instance was created.
    /// </returns>
    public bool MoveNext()
    {
        for (;;)
        {
            // Get enumerator at the top of the stack
            var traversalState = this._traversalStateStack.Peek();
            var forestTraverser = traversalState.ForestTraverser;

            // Try to move to the next element using the active enumerator
            var success = traversalState.TraverseNext();

            if (success)
            {
                // We moved to the next element.
                // Try to obtain a child traverser and add it to the pending child traversers collection.
                var childTraverser = forestTraverser.GetChildTraverser();
                // The child traverser has to be taken now, while the inner traverser still points
                // at this node. After the next MoveNext it would belong to the next sibling.
                if (childTraverser != null)
                    traversalState.ChildTraversersPending.Add(childTraverser);

                return true;
            }
            else
            {
                // No more elements in this traverser. 
                // Breadth first traversal: go to child traversers only after all the siblings.
                if (traversalState.ChildTraversersPending.Count > 0)
                {
                    // Remove the forest traverser from the collection
                    var childTraverser = traversalState.ChildTraversersPending[0];
                    // The first pending child is removed before descending, so each child
                    // traverser is entered exactly once. Children are visited in the order their
                    // parents were yielded.
                    traversalState.ChildTraversersPending.RemoveAt(0);
                    MoveToChild(childTraverser);
                }
                else
                {
                    // Terminate this traverser and pop it out of the stack
                    if (this._traversalStateStack.Count > 1)
                        this._traversalStateStack.Pop();
                    else
                        break;
                }
            }
        }

        return false;
    }

    /// <summary>
    ///   Sets the enumerator to its initial position, which is before the first element
    ///   in the collection.
    /// </summary>
    public void Reset()
    {
        this._rootForestTraverser.Reset();
        FirstReset();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// The stack always starts with exactly one state for the root traverser. Both the constructor
    /// and Reset rely on this.
    /// </summary>
    private void FirstReset()
    {
        this._traversalStateStack.Clear();
        this._traversalStateStack.Push(new TraversalState(this._rootForestTraverser));
    }

    private void MoveToChild([NotNull] IForestTraverser<T> childTraverser)
    {
        this._traversalStateStack.Push(new TraversalState(childTraverser));
        // The loop in MoveNext continues with the child level, or falls back to further
        // pending children or to popping.
    }
    #endregion

    #region Constract validation
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Requires(this._rootForestTraverser != null);
        Requires(_traversalStateStack != null);
    }
    #endregion
}
