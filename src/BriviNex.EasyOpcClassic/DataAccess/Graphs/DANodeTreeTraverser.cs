/*
 * Walks an OPC-DA node tree lazily, with one traverser per node holding an element and its parent
 * position. The traverser browses the element's children only on first need, through the supplied
 * BrowseOneDelegate. MoveNext steps an enumerator over those children, and Current wraps the child
 * at that step in a new traverser whose parent is this traverser's Node, so descent repeats the
 * pattern one level down. A lock on _serialize guards the cached child traverser and the browse
 * result; Reset clears both so the next access browses again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Graphs
{

internal class DANodeTreeTraverser : ITreeTraverser<DANodeTreePosition>
{
    // A constructor parameter which is a delegate declared as a nested type.
    [NotNull]
    public delegate ValueResult<IEnumerable<DANodeElement>> BrowseOneDelegate
        ([NotNull] DANodeDescriptor nodeDescriptor);

    [NotNull]
    private readonly BrowseOneDelegate _browseOne;

    /// <summary>
    /// Child traverser for the current sibling, created on demand by Current and disposed when
    /// replaced.
    /// </summary>
    [CanBeNull]
    private ITreeTraverser<DANodeTreePosition> _current;

    [CanBeNull]
    private IEnumerator<DANodeElement> _enumerator;

    [NotNull]
    private readonly DANodeElement _nodeElement;

    /// <summary>
    /// Browse result cached after first access; null before that and again after Reset.
    /// </summary>
    [CanBeNull]
    private ValueResult<IEnumerable<DANodeElement>> _nodeElementsResult;

    [CanBeNull]
    private readonly DANodeTreePosition _parentPosition;

    // Concurrency-related
    [NotNull]
    private readonly object _serialize = new object();

    public DANodeTreeTraverser
        ([NotNull] BrowseOneDelegate browseOne, [CanBeNull] DANodeTreePosition parentPosition, [NotNull] DANodeElement nodeElement)
    {
        _browseOne = browseOne;
        _nodeElement = nodeElement;
        _parentPosition = parentPosition;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #region ITreeTraverser<DANodeTreePosition> Members

    public void Dispose()
    {
        // Disposing the cached child makes it drop its own child, so disposal cascades down every
        // level that was entered.
        this.Current = null;
    }

    public bool MoveNext()
    {
        // Drops the previous sibling's child traverser before advancing; if browsing produced no
        // value, there is no enumerator and iteration ends at once.
        this.Current = null;
        return this.Enumerator != null && this.Enumerator.MoveNext();
    }

    public void Reset()
    {
        lock (this._serialize)
        {
            this.Current = null;
            this._enumerator = null;
            this._nodeElementsResult = null;
        }
    }

    public ITreeTraverser<DANodeTreePosition> Current
    {
        get
        {
            lock (this._serialize)
            {
                // We cannot use the same Current traverser more than once, bacause we don't know
                // when the user is done processing and moves to the next sibling. If we could determine that
                // (for example by magic by testing on every call whether the same object is returned),
                // we could avoid creating new instances.
                // However, doing it this way is good enough for a typical usage (foreach statement).
                if (this._current == null)
                {
                    if (this.Enumerator == null)
                    {
                        throw new InvalidOperationException().SetErrorId("BriviNex.{B9A5461A}");
                    }
                    // Reading this.Node browses if needed and takes the lock again, which Monitor
                    // allows because it is reentrant on the same thread.
                    this._current = new DANodeTreeTraverser(this._browseOne, this.Node, this.Enumerator.Current);
                }
                return this._current;
            }
        }
        set
        {
            lock (this._serialize)
            {
                this._current?.Dispose();
                this._current = value;
            }
        }
    }

    object IEnumerator.Current => this.Current;

    object ITreeTraverser.Node => this.Node;

    public DANodeTreePosition Node
    {
        get
        {
            // A new position is built on every call, carrying the browse exception, if any, into
            // BrowseException.
            var result = new DANodeTreePosition(this._nodeElement, this._parentPosition);
            result.BrowseException = this.NodeElementsResult.Exception;
            return result;
        }
    }

    [CanBeNull]
    private IEnumerator<DANodeElement> Enumerator
    {
        get
        {
            if (this._enumerator == null)
            {
                // When the result carries no value the field stays null, so the lookup repeats on
                // the next access.
                this._enumerator = this.NodeElementsResult.Value?.GetEnumerator();
            }
            return this._enumerator;
        }
    }

    [NotNull]
    private ValueResult<IEnumerable<DANodeElement>> NodeElementsResult
    {
        get
        {
            lock (this._serialize)
            {
                if (this._nodeElementsResult == null)
                {
                    // Elements without children are never browsed; they get an empty successful
                    // result, so their traversers yield nothing.
                    this._nodeElementsResult = this._nodeElement.HasChildren
                        ? this._browseOne((DANodeDescriptor)this._nodeElement)
                        : ValueResult.Success(Enumerable.Empty<DANodeElement>());
                }
                return this._nodeElementsResult;
            }
        }
    }
    #endregion
}
}
