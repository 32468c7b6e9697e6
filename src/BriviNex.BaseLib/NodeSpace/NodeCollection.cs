using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.NodeSpace.Implementation;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.NodeSpace
{
    /// <summary>
    /// A collection of nodes (leaves and branches) in the namespace.
    /// </summary>
    // Base class choice: ObservableKeyedCollection suitable here.
    [Serializable]
    [CLSCompliant( true )]
    [ComVisible( false )]
    [Description( "A collection of nodes (leaves and branches) in the node space." )]
    [DisplayName( "Node Collection" )]
    [Testing.Tester( "BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff" )]
    [Testing.Tester( "BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff" )]
    [Testing.Tester( "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff" )]
    [Designable]
    [TypeConverter( typeof(NodeCollectionConverter) )]
    [Editor("BriviNex.BaseLib.Forms.Design.NodeCollectionEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public class NodeCollection :
            ObservableKeyedCollection<KeyValuePair<string, bool>, Node>,
            ICloneable, ISupportInitialize
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeCollection"/> class with the specified owner.
        /// </summary>
        public NodeCollection( [NotNull] Node owner )
        {
            Always.RequiresNotNull(owner, nameof(owner));
            Owner = owner;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeCollection"/> class as a deep copy of another collection.
        /// </summary>
        public NodeCollection([ItemNotNull][NotNull] NodeCollection nodeCollection)
            : base((NodeCollection)Always.PassThroughAllNonNull(nodeCollection, nameof(nodeCollection)))
        {
            // The copy shares the source's owner, yet each cloned node is re-added through
            // InsertItem and so gets its ParentNode set to that same owner.
            Owner = nodeCollection.Owner;
            // Deep-copy the contents
            nodeCollection.ForAll(node => this.Add(node.TypedClone()));
        }

        /// <summary>
        /// Checks whether the specified <see cref="NodeCollection"/> objects are equal.
        /// </summary>
        public static bool operator ==
            (
                [CanBeNull][ItemNotNull] NodeCollection left,
                [CanBeNull][ItemNotNull] NodeCollection right
            )
        {
            // Null operands are allowed here; only a non-null collection holding a null item is
            // refused.
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            return Equals(left, right);
        }

        /// <summary>
        /// Checks whether the specified <see cref="NodeCollection"/> objects are not equal.
        /// </summary>
        public static bool operator !=
            (
                [CanBeNull][ItemNotNull] NodeCollection left,
                [CanBeNull][ItemNotNull] NodeCollection right
            )
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            return !Equals(left, right);
        }

        [NotNull]
        static private IEqualityComparer<KeyValuePair<string, bool>> DefaultComparer
        {
            get
            {
                return KeyValuePairEqualityComparer<string, bool>.Default;
            }
        }

        /// <summary>
        /// The number of branches in this node collection.
        /// </summary>
        [Browsable( false )]
        [DefaultValue( 0 )]
        [Description( "The number of branches in this node collection." )]
        [DisplayName( "Branch Count" )]
        public int BranchCount
        {
            get
            {
                // Counted by a full scan on every read, so the cost grows with the collection
                // size.
                return this.Count(node => node.IsBranch);
            }
        }

        /// <summary>
        /// The comparer used to compare the keys of the nodes.
        /// </summary>
        [Browsable( false )]
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        [DisplayName( "Comparer" )]
        [NotNull]
        public new IEqualityComparer<KeyValuePair<string, bool>> Comparer
        {
            get
            {
                return base.Comparer;
            }
        }

        /// <summary>
        /// The number of leaves in this node collection.
        /// </summary>
        [Browsable( false )]
        [DefaultValue( 0 )]
        [Description( "The number of leaves in this node collection." )]
        [DisplayName( "Leaf Count" )]
        public int LeafCount
        {
            get
            {
                return this.Count(node => node.IsLeaf);
            }
        }

        /// <summary>
        /// The node that owns this collection.
        /// </summary>
        [Browsable( false )]
        [DefaultValue( null )]
        [NotNull]
        public Node Owner { get; }

        /// <summary>
        /// The list of branch types that are valid in this collection.
        /// </summary>
        [NotNull][ItemNotNull]
        [Browsable( false )]
        public IReadOnlyList<Type> ValidBranchTypeList
        {
            get
            {
                // A non-branch owner cannot hold children, so an empty list is returned instead of
                // asking the owner.
                return !Owner.IsBranch ? Array.Empty<Type>() : Owner.ValidBranchTypeList;
            }
        }

        /// <summary>
        /// The list of leaf types that are valid in this collection.
        /// </summary>
        [NotNull][ItemNotNull]
        [Browsable( false )]
        public IReadOnlyList<Type> ValidLeafTypeList
        {
            get
            {
                // Same rule as for branches: a non-branch owner allows no leaf types.
                return !Owner.IsBranch ? Array.Empty<Type>() : Owner.ValidLeafTypeList;
            }
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">
        ///  An object to compare with this object.
        /// </param>
        /// <returns></returns>
        protected bool Equals
        (
            [ItemNotNull][NotNull] NodeCollection other
        )
        {
            Always.RequiresAllNotNull(other, nameof(other));
            // Equality needs both the base comparison and the very same owner instance;
            // collections under different owners are never equal.
            return base.Equals(other) && (Owner == other.Owner);
        }

        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with this instance.
        /// </param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="object" /> is equal to this instance; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact runtime type match is required, so a subclass instance is never equal to a
            // plain NodeCollection.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((NodeCollection) obj);
        }

#pragma warning disable 659
        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // Hashing defers to the base and does not include Owner, which stays consistent
            // because equal collections share the owner.
            return base.GetHashCode();
        }
#pragma warning restore 659

        /// <summary>
        /// Returns a string with the numbers of leaves and branches in this collection.
        /// </summary>
        public override string ToString()
        {
            // For example, 3 leaves and 2 branches give "(leaves/branches: 3/2)".
            return $"(leaves/branches: {LeafCount}/{BranchCount})";
        }

        /// <inheritdoc cref="ICloneable.Clone" />
        public virtual object Clone()
        {
            return DeepClone();
        }

        /// <inheritdoc cref="ISupportInitialize.BeginInit" />
        public void BeginInit()
        {
            // The owner stays locked from BeginInit until EndInit; calls should come in pairs or
            // the owner is left locked.
            Owner.Lock();
        }

        /// <inheritdoc cref="ISupportInitialize.EndInit" />
        public void EndInit()
        {
            Owner.Unlock();
        }

        /// <summary>
        /// Extracts the key (name and branch flag) from the specified node.
        /// </summary>
        protected override KeyValuePair<string, bool> GetKeyForItem([NotNull] Node item)
        {
            Always.RequiresNotNull(item, nameof(item));
            // The key pairs the name with the branch flag, so a leaf and a branch may share a
            // name, but two leaves (or two branches) with the same name collide.
            return new KeyValuePair<string, bool>(item.Name, item.IsBranch);
        }

        /// <inheritdoc cref="KeyedCollection{TKey,TItem}" />
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        protected override void SetItem(
            [ValueLimits(0, 0x7FFFFFFF)] int index, Node item)
        {
            Always.RequiresNotNull(item, nameof(item));

            // Type is checked before the base replaces the slot; a rejected node never enters the
            // collection and the old item stays in place.
            CheckNode(item);
            base.SetItem(index, item);
            // Only the new item is linked to the owner here; the replaced item keeps whatever
            // ParentNode it had.
            item.ParentNode = Owner;
        }

        /// <inheritdoc cref="KeyedCollection{TKey,TItem}" />
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        protected override void InsertItem(int index, Node item)
        {
            Always.RequiresNotNull(item, nameof(item));

            CheckNode(item);
            base.InsertItem(index, item);
            // Parent is linked only after the base insert succeeds, so a duplicate key or a bad
            // index leaves the node's ParentNode untouched.
            item.ParentNode = Owner;
        }

        /// <inheritdoc cref="KeyedCollection{TKey,TItem}" />
        protected override void ClearItems()
        {
            // Every child is unlinked before the base empties the list, while the items can still
            // be enumerated.
            this.ForAll(node => node.ParentNode = null);
            base.ClearItems();
        }

        /// <inheritdoc cref="KeyedCollection{TKey,TItem}" />
        [Throws(typeof(ArgumentOutOfRangeException))]
        protected override void RemoveItem([ValueLimits(0, 0x7FFFFFFF)] int index)
        {
            // The node is looked up and unlinked before removal; once the base removes it, the
            // index no longer refers to it.
            this[index].ParentNode = null;
            base.RemoveItem(index);
        }

        /// <summary>
        /// Checks whether the node is of proper type, throws an exception in case it is not.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        private void CheckNode([NotNull] Node node)
        {
            // The runtime type is tested, so a subclass of any listed type is accepted as well.
            Type nodeType = node.GetType();
            if (node.IsLeaf)
            {
                // When the owner is not a branch the valid list is empty, so any leaf added here
                // is rejected.
                if ( ! ValidLeafTypeList.Any(type => nodeType.IsSameOrSubclassOf(type)))
                {
                    throw new ArgumentException("The leaf type is invalid for this node.").SetErrorId("BriviNex.{DDDCF68F}");
                }
            }
            else if (node.IsBranch)
            {
                if ( ! ValidBranchTypeList.Any(type => nodeType.IsSameOrSubclassOf(type)))
                {
                    throw new ArgumentException("The branch type is invalid for this node.").SetErrorId("BriviNex.{2932E619}");
                }
            }
            else
            {
                // Thrown when a node reports neither IsLeaf nor IsBranch, as happens with a node
                // type the designer cannot resolve.
                throw new ArgumentException("The node is neither a leaf nor a branch.\nHINT: If this happens inside Visual Studio designer, it can be caused by missing design-time reference to the Forms assembly containing the proper node collection editor.").SetErrorId("BriviNex.{ECB47A02}");
            }
        }

        /// <summary>
        /// Creates a deep copy of this instance.
        /// </summary>
        [ItemNotNull][NotNull]
        private NodeCollection DeepClone()
        {
            return new NodeCollection(this);
        }

        #region Designer support
// ReSharper disable UnusedMember.Local
        private bool ShouldSerializeComparer()
        {
            // The comparer is written by the designer only when it differs from the default
            // key-pair comparer.
            return ! Comparer.Equals(DefaultComparer);
        }

        private bool ShouldSerializeValidBranchTypeList()
        {
            // An empty list, as returned for a non-branch owner, is not serialized.
            return ValidBranchTypeList.Count > 0;
        }

        private bool ShouldSerializeValidLeafTypeList()
        {
            return ValidLeafTypeList.Count > 0;
        }
// ReSharper restore UnusedMember.Local
        #endregion
    }
}
