using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

#pragma warning disable 618

namespace BriviNex.EasyOpc.UA.Graphs
{
    /// <summary>
    /// Represents a UA tree position.
    /// </summary>
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [SuppressMessage("BriviNex.VSI", "CX5213:ExpandableObjectConverterImpliesDesignable")]
    // NoContract: Analyzed, no contracts needed
    [Designable(false)]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Serializable]
    [ComVisible(false)]
    public sealed class UATreePosition : UANodeElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UATreePosition" /> class.
        /// </summary>
        /// <param name="treePositionCollection">The tree position collection.</param>
        /// <param name="nodeElement">The node element.</param>
        /// <param name="parentNodeDescriptor">The parent node descriptor, or null to create a root (parentless) tree position.</param>
        internal UATreePosition([NotNull] UATreePositionCollection treePositionCollection,
            [NotNull] IUANodeElement nodeElement, [CanBeNull] UANodeDescriptor parentNodeDescriptor) :
            base(nodeElement)
        {
            // Validate the arguments
            ContractUtils.RequiresNotNull(treePositionCollection, nameof(treePositionCollection));
            ContractUtils.RequiresNotNull(nodeElement, nameof(nodeElement));

            // This is assigned before ParentNodeDescriptor, because that setter looks up the
            // parent in this collection. Swapping the order would dereference a null collection.
            TreePositionCollection = treePositionCollection;
            // Null makes a root position. Otherwise the parent is looked up by key in the
            // collection, which throws if no position with that node is there yet, so parents must
            // be added before their children.
            ParentNodeDescriptor = parentNodeDescriptor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UATreePosition" /> class.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private UATreePosition([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Validate the arguments
            ContractUtils.RequiresNotNull(info, nameof(info));

            TreePositionCollection = (UATreePositionCollection)info.GetValue("TreePositionCollection", typeof(UATreePositionCollection));
            ParentNodeDescriptor = (UANodeDescriptor)info.GetValue("ParentNodeDescriptor", typeof(UANodeDescriptor));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UATreePosition" /> class.
        /// </summary>
        /// <param name="treePosition">The tree position to copy from.</param>
        private UATreePosition([NotNull] UATreePosition treePosition) :
            base(treePosition)
        {
            // Validate the arguments
            ContractUtils.RequiresNotNull(treePosition, nameof(treePosition));

            // The copy shares the same collection and the same Parent instance rather than cloning
            // them. So a clone compares equal to its source, because parents are compared by
            // value.
            TreePositionCollection = treePosition.TreePositionCollection;
            Parent = treePosition.Parent;
            BrowseException = treePosition.BrowseException;
        }

        /// <summary>
        /// Indicates whether two structures are equal.
        /// </summary>
        /// <param name="left">First structure.</param>
        /// <param name="right">Second structure.</param>
        /// <returns>True if the structures are equal; otherwise, false.</returns>
        public static bool operator ==([CanBeNull] UATreePosition left, [CanBeNull] UATreePosition right)
        {
            // This calls object.Equals(object, object): true when both are null, false when only
            // one is, and otherwise the virtual Equals.
            return Equals(left, right);
        }

        /// <summary>
        /// Indicates whether two structures are not equal.
        /// </summary>
        /// <param name="left">First structure.</param>
        /// <param name="right">Second structure.</param>
        /// <returns>True if the structures are not equal; otherwise, false.</returns>
        public static bool operator !=([CanBeNull] UATreePosition left, [CanBeNull] UATreePosition right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Exception (if any) that occurred when browsing for tree position children.
        /// </summary>
        // NoContract: p.0.a
        [CanBeNull]
        public UAException BrowseException { get; internal set; }

        /// <summary>
        /// Level of the tree position in the UA tree.
        /// </summary>
        public int Level
        {
            // The level counts the parent links up to the root. A root is level 0, and a child of
            // a root's child is level 2. The cost grows with depth on every call.
            get
            {
                // CONTRACT-NOTE: p.1.d
                int result = 0;
                for (UATreePosition parent = Parent; parent != null; parent = parent.Parent)
                {
                    result++;
                }
                return result;
            }
        }

        /// <summary>
        /// <c>True</c> if the position is a root position (has no parent), otherwise <c>false</c>.
        /// </summary>
        [Category("Classification")]
        public bool IsRoot
        {
            // A root is defined only by having no parent, regardless of what the collection holds.
            get { return Parent == null; }
        }

        /// <summary>
        /// Parent tree position.
        /// </summary>
        [CanBeNull]
        public UATreePosition Parent { get; private set; }

        /// <summary>
        /// Node descriptor to the parent tree position (if any).
        /// </summary>
        [CanBeNull]
        public UANodeDescriptor ParentNodeDescriptor
        {
            // This returns the parent position itself, which works because a tree position is a
            // node descriptor.
            get { return Parent; }
            // NoContract: p.0.a
            private set { Parent = value == null ? null : TreePositionCollection[value]; }
        }

        /// <summary>
        /// Indicates whether this structure equals to another object.
        /// </summary>
        /// <param name="obj">Another object to test equality with.</param>
        /// <returns>True if the objects are equal; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // ReSharper disable once ConvertIfStatementToReturnStatement
            if (obj == null)
                return false;
            // ReSharper disable once RedundantCast
            // ReSharper disable once SuspiciousTypeConversion.Global
            if ((object)this == obj)  // This must be tested after null test is done.
                return true;
            // An exact type comparison keeps equality symmetric with subclasses of the base
            // element type.
            if (obj.GetType() != GetType())
                // Note that this also checks for the type of this, not just that of obj
                return false;
            return Equals((UATreePosition)obj);
        }

        /// <summary>
        /// Returns true if entries of this index is equal to another one.
        /// </summary>
        /// <param name="other">Another structure to test equality with.</param>
        /// <returns>True if the objects are equal; otherwise, false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        // NoContract: Analyzed
        public bool Equals(
            [CanBeNull] UATreePosition other)
        {
            if (other is null)
                return false;
            // Equality includes the browse exception and, recursively, the whole parent chain. Two
            // positions for the same node under different parents are not equal.
            return base.Equals(other) && Equals(BrowseException, other.BrowseException) && Equals(Parent, other.Parent);
        }

        // NoContract: Analyzed
        public override int GetHashCode()
        {
            // ReSharper disable UnusedVariable
            unchecked
            {
                // The hash mixes base, exception and parent with the multiplier 397, so it stays
                // consistent with Equals. Parent hashing recurses up to the root.
                int hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (BrowseException?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Parent?.GetHashCode() ?? 0);
                return hashCode;
            }
            // ReSharper restore UnusedVariable
        }

        /// <summary>
        /// Gets the root position of the tree that contains this position.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public UATreePosition GetRoot()
        {
            // The loop always ends at a position with no parent, so the result is never null. A
            // position with no parent returns itself.
            ContractUtils.EnsuresNotNullResult<UATreePosition>();
            UATreePosition result = this;
            // CONTRACT-NOTE: p.0.a
            while (result.Parent != null)
            {
                result = result.Parent;
            }
            return result;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        // NoContract: Analyzed
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with information about the object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="T:System.Security.SecurityException">
        /// The caller does not have the required permission.
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        // Intentionally only [SecurityCritical], not [SecuritySafeCritical], to alert us always if Serializable
        // classes would appear in elevated-trust assemblies.
        [System.Security.SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        // NoContract: Analyzed
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Validate the arguments
            NoContract.RequiresNotNull(info, nameof(info));

            // Call the base class
            base.GetObjectData(info, context);

            // Save own state
            info.AddValue("TreePositionCollection", TreePositionCollection);
            // The parent is stored through its descriptor, not as a separate position graph. The
            // collection is stored alongside it.
            info.AddValue("ParentNodeDescriptor", ParentNodeDescriptor);
        }

        [NotNull]
        internal UATreePositionCollection TreePositionCollection { get; private set; }

        [NotNull]
        private UATreePosition DeepClone()
        {
            // Cloning goes through the copy constructor, which copies state but shares the
            // collection and parent.
            ContractUtils.EnsuresNotNullResult<UATreePosition>();
            // NoContract: Analyzed
            return new UATreePosition(this);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Every position belongs to a collection. Both non-serialization constructors enforce
            // this.
            Contract.Invariant(TreePositionCollection != null);
        }
    }
}
