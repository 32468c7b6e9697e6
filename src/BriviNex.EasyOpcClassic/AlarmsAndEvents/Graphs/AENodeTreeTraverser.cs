/*
 * Walks an alarm-and-event node tree lazily, with one traverser per node. A traverser browses its
 * node's children through the supplied delegate the first time Node, Current or MoveNext needs
 * them, and caches that result until Reset. It creates a child traverser for the element at the
 * enumerator's position and passes its own position as the parent. MoveNext and Dispose clear
 * Current, whose setter disposes the previous child, so each traverser keeps at most one live
 * child and disposal cascades down the branch. A failed browse is recorded as the position's
 * BrowseException and leaves the node without children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Graphs
{
    ///////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Represents a tree traverser through alarm and event nodes.
    /// </summary>
    ///
    /// <threadsafety static="true" instance="false"/>
    ///
    ///////////////////////////////////////////////////////////////////////////
    internal class AENodeTreeTraverser : ITreeTraverser<AENodeTreePosition>
    {
        [NotNull]
        private readonly BrowseOneDelegate _browseOne;
        [CanBeNull]
        private ITreeTraverser<AENodeTreePosition> _current;
        [CanBeNull]
        private IEnumerator<AENodeElement> _enumerator;
        [NotNull]
        private readonly AENodeElement _nodeElement;
        /// <summary>
        /// Cached browse result; null means the node has not been browsed yet or was cleared by
        /// Reset.
        /// </summary>
        [CanBeNull]
        private ValueResult<IEnumerable<AENodeElement>> _nodeElementsResult;
        /// <summary>
        /// Null for the root traverser.
        /// </summary>
        [CanBeNull]
        private readonly AENodeTreePosition _parentPosition;
        [NotNull]
        private readonly object _serialize = new object();

        [NotNull]
        public delegate ValueResult<IEnumerable<AENodeElement>> BrowseOneDelegate(
            [NotNull] AENodeDescriptor nodeDescriptor);

        public AENodeTreeTraverser([NotNull] BrowseOneDelegate browseOne,
            [CanBeNull] AENodeTreePosition parentPosition, [NotNull] AENodeElement nodeElement)
        {
            _browseOne = browseOne;
            _nodeElement = nodeElement;
            _parentPosition = parentPosition;
        }

        public void Dispose()
        {
            Current = null;
        }

        public bool MoveNext()
        {
            Current = null;
            // Clears the current child before advancing. When the browse failed there is no
            // enumerator and false is returned, so a failed node looks like a leaf.
            return Enumerator != null && Enumerator.MoveNext();
        }

        public void Reset()
        {
            lock (_serialize)
            {
                Current = null;
                _enumerator = null;
                _nodeElementsResult = null;
            }
        }

        public ITreeTraverser<AENodeTreePosition> Current
        {
            get
            {
                lock (_serialize)
                {
                    if (_current == null)
                    {
                        if (Enumerator == null)
                            throw new InvalidOperationException().SetErrorId("BriviNex.{E18D5CF1}"); // do not localize
                        // Each child is built with a fresh position of this node as its parent and
                        // shares the same browse delegate.
                        _current = new AENodeTreeTraverser(_browseOne, Node, Enumerator.Current);
                    }
                    return _current;
                }
            }
            set
            {
                lock (_serialize)
                {
                    _current?.Dispose();
                    _current = value;
                }
            }
        }

        object System.Collections.IEnumerator.Current => Current;

        object ITreeTraverser.Node => Node;

        /// <summary>
        /// Reading Node forces this node's browse, because BrowseException comes from the cached
        /// result; a new position object is made on each read.
        /// </summary>
        public AENodeTreePosition Node => new AENodeTreePosition(_nodeElement, _parentPosition)
        {
            BrowseException = NodeElementsResult.Exception
        };

        [CanBeNull]
        private IEnumerator<AENodeElement> Enumerator
        {
            get
            {
                if (_enumerator == null)
                {
                    _enumerator = NodeElementsResult.Value?.GetEnumerator();
                }
                return _enumerator;
            }
        }

        [NotNull]
        private ValueResult<IEnumerable<AENodeElement>> NodeElementsResult
        {
            get
            {
                lock (_serialize)
                {
                    if (_nodeElementsResult == null)
                    {
                        // Elements without children get an empty successful result without calling
                        // the server.
                        _nodeElementsResult = _nodeElement.HasChildren
                            ? _browseOne((AENodeDescriptor)_nodeElement)
                            : ValueResult.Success(Enumerable.Empty<AENodeElement>());
                    }
                    return _nodeElementsResult;
                }
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
