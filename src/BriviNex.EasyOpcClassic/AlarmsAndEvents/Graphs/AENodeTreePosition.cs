using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;


namespace BriviNex.EasyOpc.AlarmsAndEvents.Graphs
{
    /// <summary>
    /// Represents a position (data about a node) in the tree graph.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Designable(false)]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class AENodeTreePosition : AENodeElement
    {
        // -----------------------------------------------------------------
        #region Constructors and destructor

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public AENodeTreePosition()
        {
        }


        // ------------------------------------------------------------------


        /// <summary>
        /// Creates a new instance from specified components.
        /// </summary>
        /// <param name="nodeElement">
        /// The node element.
        /// </param>
        /// <param name="parentPosition">
        /// The parent position.
        /// </param>
        public AENodeTreePosition([NotNull] AENodeElement nodeElement, [CanBeNull] AENodeTreePosition parentPosition)
            : base(Always.PassThroughNonNull(nodeElement, nameof(nodeElement)))
        {
            // The parent is stored by reference, so positions sharing a parent form a tree without
            // copying ancestors.
            ParentPosition = parentPosition;
        }


        // ------------------------------------------------------------------


        /// <summary>
        /// Creates a new instance that is a copy of an existing one.
        /// </summary>
        /// <param name="nodeTreePosition"> The instance to copy from. </param>
        public AENodeTreePosition([NotNull] AENodeTreePosition nodeTreePosition)
            : base((AENodeElement)Always.PassThroughNonNull(nodeTreePosition, nameof(nodeTreePosition)))
        {
            // Copying shares the parent chain and does not copy it.
            ParentPosition = nodeTreePosition.ParentPosition;
            BrowseException = nodeTreePosition.BrowseException;
        }


        // ------------------------------------------------------------------


#pragma warning disable HAA0302
        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info"> Serialization information. </param>
        /// <param name="context"> Streaming context. </param>
        private AENodeTreePosition([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The parent is restored by name, which must match the key written in GetObjectData.
            ParentPosition = info.GetObject<AENodeTreePosition>("ParentPosition");
            BrowseException = info.GetObject<Exception>("BrowseException");
        }
#pragma warning restore HAA0302

        #endregion


        // -----------------------------------------------------------------
        #region Public methods

        /// <summary>
        /// Tests for equality (even in the case of null references).
        /// </summary>
        /// <param name="obj"> The other peer instance. </param>
        /// <returns> True if the objects are deemed equal. </returns>
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact same runtime type, so an AENodeElement is never equal to a
            // position even when the node data matches.
            if (obj.GetType() != GetType())
                return false;
            return Equals((AENodeTreePosition)obj);
        }


        // ------------------------------------------------------------------


        /// <summary>
        /// Tests for equality (even in the case of null references).
        /// </summary>
        /// <param name="other"> The other peer instance. </param>
        /// <returns> True if the objects are deemed equal. </returns>
        public bool Equals([CanBeNull] AENodeTreePosition other)
        {
            if (other is null)
                return false;
            // Parent equality compares each ancestor in turn, so the cost grows with depth. Two
            // nodes are equal only if their whole ancestor paths are equal.
            return base.Equals(other) && object.Equals(BrowseException, other.BrowseException) && object.Equals(ParentPosition, other.ParentPosition);
        }


        // ------------------------------------------------------------------


        /// <summary>
        /// Returns a hash code suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns> A hash code for the current object. </returns>
        /// <remarks>
        /// Equality of hash codes of two instances does not imply objects' equality.
        /// </remarks>
        public override int GetHashCode()
        {
            unchecked
            {
                int result = base.GetHashCode();
                // 397 is an odd multiplier that spreads bits before each XOR; unchecked lets the
                // product wrap around instead of throwing.
                result = (result * 397) ^ (BrowseException != null ? BrowseException.GetHashCode() : 0);
                // Hashing the parent walks up to the root, which matches Equals comparing the
                // whole path.
                result = (result * 397) ^ (ParentPosition != null ? ParentPosition.GetHashCode() : 0);
                return result;
            }
        }


        // ------------------------------------------------------------------


        /// <summary>
        /// Returns the root of the node tree in this position.
        /// </summary>
        /// <returns>
        /// The root <see cref="AENodeTreePosition"/> instance.
        /// </returns>
        [NotNull]
        public AENodeTreePosition GetRoot()
        {
            AENodeTreePosition result = this;
            // Follows parent links until one is null. A cycle in the parent links would never end
            // this loop.
            while (result.ParentPosition != null)
            {
                result = result.ParentPosition;
            }
            return result;
        }

        #endregion


        // -----------------------------------------------------------------
        #region Interface ICloneable Members

        /// <summary>
        /// Returns a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
#pragma warning disable HAA0601 // Value type to reference type conversion causing boxing allocation
            // The clone is shallow with respect to ancestors despite the name; see the copy
            // constructor.
            return DeepClone();
#pragma warning restore HAA0601 // Value type to reference type conversion causing boxing allocation
        }

        #endregion


        // -----------------------------------------------------------------
        #region Interface ISerializable Members

        /// <summary>
        /// Populates a SerializationInfo instance with data needed to serialize the target object.
        /// </summary>
        /// <param name="info"> SerializationInfo to populate with data. </param>
        /// <param name="context"> The destination for this serialization. </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The parent is serialized along with this node, so serializing one position writes
            // its whole ancestor chain.
            info.AddValue("ParentPosition", ParentPosition);
            info.AddValue("BrowseException", BrowseException);
        }

        #endregion


        // -----------------------------------------------------------------
        #region Public properties

        /// <summary>
        /// The parent position in the tree graph, or null for a root position.
        /// </summary>
        [Display(AutoGenerateField = false, ShortName = "Parent Position", Order = 1)]
        [CanBeNull]
        public AENodeTreePosition ParentPosition { get; private set; }


        // ------------------------------------------------------------------


        /// <summary>
        /// The exception encountered while browsing that this node belongs to.
        /// </summary>
        [Display(AutoGenerateField = false, ShortName = "Browse Exception", Order = 203)]
        [CanBeNull]
        public Exception BrowseException { get; internal set; }


        // ------------------------------------------------------------------


        /// <summary>
        /// Success of browsing that this node belongs to.
        /// </summary>
        [ColumnDisplay(MaximumWidth = 9)]
        [Display(AutoGenerateField = true, ShortName = "Browse Succeeded", Order = 202)]
        public bool BrowseSucceeded => BrowseException is null;


        // ------------------------------------------------------------------


        /// <summary>
        /// The level of this position in the node tree.
        /// </summary>
        [Display(AutoGenerateField = false, ShortName = "Level", Order = 201)]
        public int Level
        {
            get
            {
                // Depth counts ancestors: a root is level 0 and its child is level 1.
                int result = 0;
                AENodeTreePosition parent = ParentPosition;
                while (parent != null)
                {
                    result++;
                    parent = parent.ParentPosition;
                }
                return result;
            }
        }


        // ------------------------------------------------------------------


        /// <summary>
        /// Determines whether this position is a root position of the tree graph.
        /// </summary>
        [Category("Classification")]
        [ColumnDisplay(MaximumWidth = 5, RefinementRank = 1)]
        [Display(AutoGenerateField = false, ShortName = "Is Tree Root", Order = 203)]
        public bool IsTreeRoot => ParentPosition is null;

        #endregion


        // -----------------------------------------------------------------
        #region Private methods

        [NotNull]
        private AENodeTreePosition DeepClone()
        {
            return new AENodeTreePosition(this);
        }

        #endregion


        // -----------------------------------------------------------------
        #region Operators

        /// <summary>
        /// Tests for equality (even in the case of null references).
        /// </summary>
        /// <param name="left"> The first instance. </param>
        /// <param name="right"> The second instance. </param>
        /// <returns> True if the instances are deemed equal. </returns>
        public static bool operator ==([CanBeNull] AENodeTreePosition left, [CanBeNull] AENodeTreePosition right)
        {
            // object.Equals handles nulls on either side and then calls the overridden Equals, so
            // two nulls compare equal.
            return object.Equals(left, right);
        }


        // ------------------------------------------------------------------


        /// <summary>
        /// Tests for inequality (even in the case of null references).
        /// </summary>
        /// <param name="left"> The first instance. </param>
        /// <param name="right"> The second instance. </param>
        /// <returns> True if the instances are deemed not equal. </returns>
        public static bool operator !=([CanBeNull] AENodeTreePosition left, [CanBeNull] AENodeTreePosition right)
        {
            return !object.Equals(left, right);
        }

        #endregion
    }
}
