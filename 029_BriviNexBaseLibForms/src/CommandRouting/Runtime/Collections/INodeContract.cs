/*
 * Holds the Code Contracts rules for every INode<T> implementation. ContractClassFor binds this
 * abstract class to the interface, and the contracts rewriter copies the ContractUtils calls at
 * the top of each member into the implementing classes. By their names, those calls require
 * non-null arguments and promise non-null results. Members whose body only throws
 * NotImplementedException, or which are left abstract, carry no contract. The return statements
 * and thrown exceptions exist only so each member has a body; the rewriter takes just the contract
 * calls from them.
 */
using System;
using System.Diagnostics.Contracts;
using System.Xml.Serialization;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    // ReSharper disable InconsistentNaming
    // ReSharper disable InvokeAsExtensionMethod
    // ReSharper disable RedundantNameQualifier
    // ReSharper disable UnusedParameter.Local

    [ContractClassFor(typeof(INode<>))]
    internal abstract class INodeContract<T> : INode<T>
    {
        #region INode<T> members

        // ReSharper disable InconsistentNaming

        // Functional

        public T Data
        {
            // Data has no contract, so implementations may accept and return any value, including
            // null for reference types. Both accessors throw only to give the property a body.
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Both ToStringRecursive overloads promise a non-null string.
        /// </summary>
        public string ToStringRecursive()
        {
            // Contract calls must come first in a member body, ahead of any ordinary statement, or
            // the rewriter will not treat them as contract.
            ContractUtils.EnsuresNotNullResult<string>();
            // default(string) is null and would break the postcondition if this body were run as
            // real code. It only lets the method compile, because implementations get the contract
            // and not this body.
            string result = default(string);
            return result;
        }

        public string ToStringRecursive(ToStringRecursiveAction<INode<T>> action)
        {
            // The action overload adds a precondition that the callback is non-null, on top of the
            // same non-null result.
            ContractUtils.RequiresNotNull(action, "action");
            ContractUtils.EnsuresNotNullResult<string>();
            string result = default(string);
            return result;
        }

        // Navigational

        public int Depth
        {
            // No range is declared for Depth, BranchIndex, BranchCount, Count or DirectChildCount,
            // so this contract does not rule out negative values.
            get { throw new NotImplementedException(); }
        }

        public int BranchIndex
        {
            get { throw new NotImplementedException(); }
        }
        public int BranchCount
        {
            get { throw new NotImplementedException(); }
        }

        public int Count
        {
            get { throw new NotImplementedException(); }
        }

        public int DirectChildCount
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Parent, Previous, Next and Child carry no postcondition, so callers get no non-null
        /// promise and must check for null. Root, Tree, First and Last, by contrast, do promise a
        /// result.
        /// </summary>
        public INode<T> Parent
        {
            get { throw new NotImplementedException(); }
        }

        public INode<T> Previous
        {
            get { throw new NotImplementedException(); }
        }

        public INode<T> Next
        {
            get { throw new NotImplementedException(); }
        }

        public INode<T> Child
        {
            get { throw new NotImplementedException(); }
        }

        public ITree<T> Tree
        {
            get
            {
                // Every node promises a non-null owning tree.
                ContractUtils.EnsuresNotNullResult<ITree<T>>();
                ITree<T> result = default(ITree<T>);
                return result;
            }
        }

        public INode<T> Root
        {
            get
            {
                // Root is promised non-null from any node.
                ContractUtils.EnsuresNotNullResult<INode<T>>();
                INode<T> result = default(INode<T>);
                return result;
            }
        }

        public INode<T> Top
        {
            // Top has no contract, unlike Root.
            get { throw new NotImplementedException(); }
        }

        public INode<T> First
        {
            get
            {
                // First and Last both promise a non-null node, so a node always has a first and
                // last sibling, counting itself.
                ContractUtils.EnsuresNotNullResult<INode<T>>();
                INode<T> result = default(INode<T>);
                return result;
            }
        }

        public INode<T> Last
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<INode<T>>();
                INode<T> result = default(INode<T>);
                return result;
            }
        }

        public INode<T> LastChild
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// None of the Is and Has flags is tied by contract to the navigation properties. For
        /// example, HasParent is not required to match Parent != null.
        /// </summary>
        public bool IsTree
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsRoot
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsTop
        {
            get { throw new NotImplementedException(); }
        }

        public bool HasParent
        {
            get { throw new NotImplementedException(); }
        }

        public bool HasPrevious
        {
            get { throw new NotImplementedException(); }
        }

        public bool HasNext
        {
            get { throw new NotImplementedException(); }
        }

        public bool HasChild
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsFirst
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsLast
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The indexer has no postcondition, so a lookup by value may yield null.
        /// </summary>
        public INode<T> this[T item]
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Neither Contains overload requires a non-null argument.
        /// </summary>
        public bool Contains(INode<T> item)
        {
            throw new NotImplementedException();
        }
        public bool Contains(T item)
        {
            throw new NotImplementedException();
        }

        // Insert

        public INode<T> InsertPrevious(T o)
        {
            // Each value-taking insert promises the new node is non-null. There is no precondition
            // on o, so null data is not rejected here.
            ContractUtils.EnsuresNotNullResult<INode<T>>();
            INode<T> result = default(INode<T>);
            return result;
        }

        public INode<T> InsertNext(T o)
        {
            ContractUtils.EnsuresNotNullResult<INode<T>>();
            INode<T> result = default(INode<T>);
            return result;
        }

        public INode<T> InsertChild(T o)
        {
            ContractUtils.EnsuresNotNullResult<INode<T>>();
            INode<T> result = default(INode<T>);
            return result;
        }

        public INode<T> Add(T o)
        {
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

        /// <summary>
        /// The tree-taking inserts only require a non-null tree; being void, they promise no
        /// result.
        /// </summary>
        public void InsertPrevious(ITree<T> tree)
        {
            ContractUtils.RequiresNotNull(tree, "tree");
        }

        public void InsertNext(ITree<T> tree)
        {
            ContractUtils.RequiresNotNull(tree, "tree");
        }

        public void InsertChild(ITree<T> tree)
        {
            ContractUtils.RequiresNotNull(tree, "tree");
        }

        public void Add(ITree<T> tree)
        {
            ContractUtils.RequiresNotNull(tree, "tree");
        }

        public void AddChild(ITree<T> tree)
        {
            ContractUtils.RequiresNotNull(tree, "tree");
        }

        // Remove

        public ITree<T> Cut(T o)
        {
            // Cut, Copy and DeepCopy taking a value have no postcondition, unlike their
            // parameterless forms, so they may return null.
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
            // Remove by value has no contract on its bool result.
            throw new NotImplementedException();
        }

        public ITree<T> Cut()
        {
            // The parameterless Cut, Copy and DeepCopy each promise a non-null tree.
            ContractUtils.EnsuresNotNullResult<ITree<T>>();
            ITree<T> result = default(ITree<T>);
            return result;
        }

        public ITree<T> Copy()
        {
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

        public void Remove()
        {
            // Remove without arguments has no contract.
            throw new NotImplementedException();
        }

        // Move

        public bool CanMoveToParent
        {
            // No contract links the CanMoveTo flags to the MoveTo methods. Calling MoveToParent
            // while CanMoveToParent is false is not ruled out as a precondition.
            get { throw new NotImplementedException(); }
        }

        public bool CanMoveToPrevious
        {
            get { throw new NotImplementedException(); }
        }

        public bool CanMoveToNext
        {
            get { throw new NotImplementedException(); }
        }

        public bool CanMoveToChild
        {
            get { throw new NotImplementedException(); }
        }

        public bool CanMoveToFirst
        {
            get { throw new NotImplementedException(); }
        }

        public bool CanMoveToLast
        {
            get { throw new NotImplementedException(); }
        }

        public void MoveToParent()
        {
            throw new NotImplementedException();
        }

        public void MoveToPrevious()
        {
            throw new NotImplementedException();
        }

        public void MoveToNext()
        {
            throw new NotImplementedException();
        }

        public void MoveToChild()
        {
            throw new NotImplementedException();
        }

        public void MoveToFirst()
        {
            throw new NotImplementedException();
        }

        public void MoveToLast()
        {
            throw new NotImplementedException();
        }

        // Enumeration

        public IEnumerableCollectionPair<T> All
        {
            get
            {
                // All four enumeration views (All, AllChildren, DirectChildren and
                // DirectChildrenInReverse) promise a non-null pair, so callers can enumerate
                // without a null check.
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

        // Events

        public event EventHandler<NodeTreeDataEventArgs<T>> Validate;

        /// <summary>
        /// The events are declared only to meet the interface and carry no contract.
        /// </summary>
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
        #endregion // INode<T> members

        #region IEnumerableCollectionPair<T> Members

        public abstract IEnumerableCollection<INode<T>> Nodes { get; }
        /// <summary>
        /// Nodes and Values come from IEnumerableCollectionPair&lt;T&gt; and carry no contract, so
        /// they stay abstract instead of getting placeholder bodies.
        /// </summary>
        public abstract IEnumerableCollection<T> Values { get; }

        #endregion // IEnumerableCollectionPair<T> Members

        #region IDisposable Members

        /// <summary>
        /// Dispose is left abstract for the same reason: IDisposable adds no contract here.
        /// </summary>
        public abstract void Dispose();

        #endregion // IDisposable Members
    }
}
