/*
 * Holds the Code Contracts rules for every ITree<T> implementation in the same way.
 * ContractClassFor binds the abstract class to the interface, and the rewriter copies the
 * ContractUtils calls at the top of each member into implementing classes. Members that only
 * throw, and the abstract ones, carry no contract. The placeholder return values and exceptions
 * only give members a body.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Xml.Serialization;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    // ReSharper disable InconsistentNaming
    // ReSharper disable InvokeAsExtensionMethod
    // ReSharper disable RedundantNameQualifier
    // ReSharper disable UnusedParameter.Local

    [ContractClassFor(typeof(ITree<>))]
    internal abstract class ITreeContract<T> : ITree<T>
    {
        #region ITree<T> Members

        // ReSharper disable InconsistentNaming

        // Functional

        public Type DataType
        {
            get
            {
                // DataType is promised non-null.
                ContractUtils.EnsuresNotNullResult<Type>();
                Type result = default(Type);
                return result;
            }
        }

        public IEqualityComparer<T> DataComparer
        {
            get
            {
                // The getter promises a non-null comparer and the setter requires one, so under
                // the contract the comparer is never null.
                ContractUtils.EnsuresNotNullResult<IEqualityComparer<T>>();
                IEqualityComparer<T> result = default(IEqualityComparer<T>);
                return result;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public void XmlSerialize(Stream stream)
        {
            // XmlSerialize only requires a non-null stream; it has no rule about the stream's
            // position or whether it can be written.
            ContractUtils.RequiresNotNull(stream, "stream");
        }

        public void Clear()
        {
            // Clear, Count and DirectChildCount have no contract, so no range is declared for the
            // counts.
            throw new NotImplementedException();
        }

        public int Count
        {
            get { throw new NotImplementedException(); }
        }

        public int DirectChildCount
        {
            get { throw new NotImplementedException(); }
        }

        public INode<T> Root
        {
            get
            {
                // The tree's Root is promised non-null, matching the same promise made for a
                // node's Root.
                ContractUtils.EnsuresNotNullResult<INode<T>>();
                INode<T> result = default(INode<T>);
                return result;
            }
        }

        public INode<T> this[T o]
        {
            // The indexer has no postcondition, so a lookup by value may yield null.
            get { throw new NotImplementedException(); }
        }

        public string ToStringRecursive()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            string result = default(string);
            return result;
        }

        public string ToStringRecursive(ToStringRecursiveAction<INode<T>> action)
        {
            // Requires the formatting callback and promises a non-null string.
            ContractUtils.RequiresNotNull(action, "action");
            ContractUtils.EnsuresNotNullResult<string>();
            string result = default(string);
            return result;
        }

        /// <summary>
        /// Neither Contains overload requires a non-null argument.
        /// </summary>
        public bool Contains(T item)
        {
            throw new NotImplementedException();
        }

        public bool Contains(INode<T> item)
        {
            throw new NotImplementedException();
        }

        // Insert

        public INode<T> InsertChild(T o)
        {
            // Inserting a value directly under the tree promises a non-null new node. There is no
            // precondition on o.
            ContractUtils.EnsuresNotNullResult<INode<T>>();
            INode<T> result = default(INode<T>);
            return result;
        }

        public INode<T> AddChild(T o)
        {
            ContractUtils.EnsuresNotNullResult<INode<T>>();
            INode<T> result = default(INode<T>);
            return result;
        }

        public void InsertChild(ITree<T> tree)
        {
            // The tree-taking overloads only require a non-null tree.
            ContractUtils.RequiresNotNull(tree, "tree");
        }

        public void AddChild(ITree<T> tree)
        {
            ContractUtils.RequiresNotNull(tree, "tree");
        }

        // Remove

        public ITree<T> Cut(T o)
        {
            // The value-taking Cut, Copy, DeepCopy and Remove have no contract, so their results
            // may be null.
            throw new NotImplementedException();
        }

        public ITree<T> Copy(T o)
        {
            throw new NotImplementedException();
        }

        public ITree<T> DeepCopy(T o)
        {
            throw new NotImplementedException();
        }

        public bool Remove(T o)
        {
            throw new NotImplementedException();
        }

        public ITree<T> Copy()
        {
            // Copy and DeepCopy promise a non-null tree. Unlike on nodes, the tree has no
            // parameterless Cut.
            ContractUtils.EnsuresNotNullResult<ITree<T>>();
            ITree<T> result = default(ITree<T>);
            return result;
        }

        public ITree<T> DeepCopy()
        {
            ContractUtils.EnsuresNotNullResult<ITree<T>>();
            ITree<T> result = default(ITree<T>);
            return result;
        }

        // Enumeration

        public IEnumerableCollectionPair<T> All
        {
            get
            {
                // Each enumeration view is promised non-null.
                ContractUtils.EnsuresNotNullResult<IEnumerableCollectionPair<T>>();
                IEnumerableCollectionPair<T> result = default(IEnumerableCollectionPair<T>);
                return result;
            }
        }

        public IEnumerableCollectionPair<T> AllChildren
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IEnumerableCollectionPair<T>>();
                IEnumerableCollectionPair<T> result = default(IEnumerableCollectionPair<T>);
                return result;
            }
        }

        public IEnumerableCollectionPair<T> DirectChildren
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IEnumerableCollectionPair<T>>();
                IEnumerableCollectionPair<T> result = default(IEnumerableCollectionPair<T>);
                return result;
            }
        }

        public IEnumerableCollectionPair<T> DirectChildrenInReverse
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IEnumerableCollectionPair<T>>();
                IEnumerableCollectionPair<T> result = default(IEnumerableCollectionPair<T>);
                return result;
            }
        }

        public void ForEach(Action<T> action)
        {
            // ForEach requires a non-null action.
            ContractUtils.RequiresNotNull(action, "action");
        }

        public INode<T> Find(Predicate<T> predicate)
        {
            // Find requires a predicate but promises nothing about its result, so implementations
            // may return null.
            ContractUtils.RequiresNotNull(predicate, "predicate");
            INode<T> result = default(INode<T>);
            return result;
        }

        // Events

        public event EventHandler<NodeTreeDataEventArgs<T>> Validate;

        /// <summary>
        /// The events carry no contract and are declared only to meet the interface.
        /// </summary>
        public event EventHandler Clearing;

        public event EventHandler Cleared;

        public event EventHandler<NodeTreeDataEventArgs<T>> Setting;

        public event EventHandler<NodeTreeDataEventArgs<T>> SetDone;

        public event EventHandler<NodeTreeInsertEventArgs<T>> Inserting;

        public event EventHandler<NodeTreeInsertEventArgs<T>> Inserted;

        public event EventHandler Cutting;

        public event EventHandler CutDone;

        public event EventHandler<NodeTreeNodeEventArgs<T>> Copying;

        public event EventHandler<NodeTreeNodeEventArgs<T>> Copied;

        public event EventHandler<NodeTreeNodeEventArgs<T>> DeepCopying;

        public event EventHandler<NodeTreeNodeEventArgs<T>> DeepCopied;

        // ReSharper restore InconsistentNaming
        #endregion // ITree<T> Members

        #region IEnumerableCollectionPair<T> Members

        public abstract IEnumerableCollection<INode<T>> Nodes { get; }
        /// <summary>
        /// Nodes and Values stay abstract because IEnumerableCollectionPair&lt;T&gt; adds no
        /// contract here.
        /// </summary>
        public abstract IEnumerableCollection<T> Values { get; }

        #endregion // IEnumerableCollectionPair<T> Members

        #region IDisposable Members

        /// <summary>
        /// Dispose stays abstract because IDisposable adds no contract here.
        /// </summary>
        public abstract void Dispose();

        #endregion // IDisposable Members
    }
}
