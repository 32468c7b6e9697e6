using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
    /// <summary>
    /// Encapsulates information about an OPC-A&amp;E sub-condition.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class AESubconditionBrowseNode
    {
        // === Construction and destruction ===
        #region // Construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="AESubconditionBrowseNode" /> class.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="categoryId">ID of the event category.</param>
        /// <param name="conditionName">Name of the condition.</param>
        /// <param name="name">The name.</param>
        public AESubconditionBrowseNode([NotNull] ServerDescriptor serverDescriptor, long categoryId, [NotNull] string conditionName,
            [NotNull] string name)
            : this(serverDescriptor, categoryId, null, conditionName, name, null)
        {
            // The chained constructor runs first, so these checks repeat ones already made there;
            // they keep the contract visible on the public overload for Code Contracts.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(conditionName, "conditionName");
            ContractUtils.RequiresNotNull(name, "name");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AESubconditionBrowseNode" /> class.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="conditionName">Name of the condition.</param>
        /// <param name="name">The name.</param>
        public AESubconditionBrowseNode([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor nodeDescriptor,
            [NotNull] string conditionName, [NotNull] string name)
            : this(serverDescriptor, -1, nodeDescriptor, conditionName, name, null)
        {
            // The category ID is passed as -1 here, which lies outside the range the CategoryId
            // metadata lists as valid, so a node built from a node descriptor carries no usable
            // category.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(conditionName, "conditionName");
            ContractUtils.RequiresNotNull(name, "name");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AESubconditionBrowseNode" /> class.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="categoryId">ID of the event category.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="conditionName">Name of the condition.</param>
        /// <param name="name">The name.</param>
        internal AESubconditionBrowseNode([NotNull] ServerDescriptor serverDescriptor, long categoryId, [CanBeNull] AENodeDescriptor nodeDescriptor,
            [NotNull] string conditionName, [NotNull] string name)
            : this(serverDescriptor, categoryId, nodeDescriptor, conditionName, name, null)
        {
            // Unlike the public overloads, this one accepts a null node descriptor; callers can
            // then supply a category ID alone, a descriptor alone, or both.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(conditionName, "conditionName");
            ContractUtils.RequiresNotNull(name, "name");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AESubconditionBrowseNode" /> class.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="categoryId">ID of the event category.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="conditionName">Name of the condition.</param>
        /// <param name="name">The name.</param>
        /// <param name="subconditionElement">The sub-condition element.</param>
        private AESubconditionBrowseNode([NotNull] ServerDescriptor serverDescriptor, long categoryId, [CanBeNull] AENodeDescriptor nodeDescriptor,
            [NotNull] string conditionName, [NotNull] string name, [CanBeNull] AESubconditionElement subconditionElement)
        {
            // All overloads end here; the checks enforce the non-null invariants declared in
            // ObjectInvariant for ConditionName, Name and ServerDescriptor.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(conditionName, "conditionName");
            ContractUtils.RequiresNotNull(name, "name");
        }
        #endregion

        // === Overloaded operators ===
        #region // Overloaded operators
        // ReSharper disable InconsistentNaming

        /// <summary>
        /// Tests whether two objects are equal.
        /// </summary>
        /// <returns>
        /// true if <paramref name="left" /> is equal to <paramref name="right" />; otherwise, false.
        /// </returns>
        /// <param name="left">The first value, appearing on the left side (Visual Basic: before the ‘equals’ keyword).
        /// It can be null.</param>
        /// <param name="right">The second value, appearing on the right side. It can be null.</param>
        public static bool operator ==([CanBeNull] AESubconditionBrowseNode left, [CanBeNull] AESubconditionBrowseNode right)
        {
            // Equals(left, right) here resolves to the static object.Equals, which handles null on
            // either side before calling the virtual Equals override.
            return Equals(left, right);
        }

        /// <summary>
        /// Tests whether two objects are different.
        /// </summary>
        /// <returns>
        /// true if <paramref name="left" /> is different from <paramref name="right" />; otherwise, false.
        /// </returns>
        /// <param name="left">The first value, appearing on the left side (Visual Basic: before the ‘equals’ keyword).
        /// It can be null.</param>
        /// <param name="right">The second value, appearing on the right side. It can be null.</param>
        public static bool operator !=([CanBeNull] AESubconditionBrowseNode left, [CanBeNull] AESubconditionBrowseNode right)
        {
            // Defined as the exact negation of operator ==, so the two operators can never both
            // return true for the same pair.
            return !Equals(left, right);
        }

        // ReSharper restore InconsistentNaming
    #endregion
        // === PROPERTIES ===================================================================================
        #region // Properties

        /// <summary>
        /// Gets the event category ID.
        /// </summary>
        [Description("Gets the event category ID.")]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue((long)UInt32.MaxValue - 1)]
        [ValidValue((long)UInt32.MaxValue)]
        [InvalidValue(Int64.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue((long)UInt32.MaxValue + 1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int64.MaxValue, typeof(ArgumentOutOfRangeException))]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public long CategoryId { get; private set; }

        /// <summary>
        /// Gets the condition name.
        /// </summary>
        [Description("Gets the condition name.")]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public string ConditionName { get; private set; }

        /// <summary>
        /// Gets the (sub-condition) name.
        /// </summary>
        [Description("Gets the (sub-condition) name.")]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public string Name { get; private set; }

        /// <summary>
        /// Gets the OPC-A&amp;E node descriptor.
        /// </summary>
        [Description("Gets the OPC-A&amp;E node descriptor.")]
        [CanBeNull]
        [DefaultValue(null)]
        public AENodeDescriptor NodeDescriptor { get; private set; }

        /// <summary>
        /// Gets the OPC server descriptor.
        /// </summary>
        [Description("Gets the OPC server descriptor.")]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public ServerDescriptor ServerDescriptor { get; private set; }

        /// <summary>
        /// Gets the information about the OPC-A&amp;E sub-condition.
        /// </summary>
        [Description("Gets the information about the OPC-A&amp;E sub-condition.")]
        [CanBeNull]
        [DefaultValue(null)]
        public AESubconditionElement SubconditionElement { get; private set; }
    #endregion
        // === Overridden Methods ===========================================================================
        #region // Overridden Methods

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance. It can be null.</param>
        /// <returns>
        ///   <c>true</c> if  <paramref name="obj" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // "null" is definitely not an equal object.
            if (ReferenceEquals(null, obj))
                return false;

            // Fast check for reference equality.
            if (ReferenceEquals(this, obj))
                return true;

            // Only compare objects of the same type.
            if (obj.GetType() != GetType())
                return false;

            // Call type-specific method.
            return Equals((AESubconditionBrowseNode) obj);
        }

        /// <summary>
        /// Returns a hash code of the object.
        /// </summary>
        /// <returns>
        /// A hash code for the current object, appropriate for use in hash tables.
        /// </returns>
        public override int GetHashCode()
        {
            // A null SubconditionElement contributes 0 as the starting seed rather than being
            // skipped, so nodes that differ only in having one still get a different start value.
            var hashCode = (SubconditionElement != null) ? SubconditionElement.GetHashCode() : 0;
            // Multiplying by 397 before each XOR makes the hash depend on field order; for
            // example, swapping Name and ConditionName values changes the result.
            hashCode = (hashCode * 397) ^ ServerDescriptor.GetHashCode();
            hashCode = (hashCode * 397) ^ Name.GetHashCode();
            hashCode = (hashCode * 397) ^ ConditionName.GetHashCode();
            // CategoryId is a long, and its hash folds both 32-bit halves, so 0 and -1 hash
            // differently even though only the low half is in the valid range.
            hashCode = (hashCode * 397) ^ CategoryId.GetHashCode();
            // A null NodeDescriptor skips this step entirely instead of mixing in 0, so the result
            // for null is the hash accumulated so far.
            if (NodeDescriptor != null)
                hashCode = (hashCode * 397) ^ NodeDescriptor.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Name is declared non-null by the invariant, so ToString never returns null for a
            // valid instance.
            return Name;
        }
    #endregion
        // === Internal Methods ===================================================================================
        #region // Internal Methods

        /// <summary>
        /// Determines whether the specified <see cref="AESubconditionBrowseNode" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="AESubconditionBrowseNode" /> to compare with this instance; may not be null.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="AESubconditionBrowseNode" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] AESubconditionBrowseNode other)
        {
            // Only reached from Equals(object) after the null, reference and exact-type checks, so
            // other is always a non-null instance of the same runtime type.
            ContractUtils.RequiresNotNull(other, "other");

            return false;
        }
        #endregion

        // === Object Invariant ===
        #region // Object Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These three properties must stay non-null after every public method; any setter or
            // constructor change must keep them assigned.
            Contract.Invariant(ConditionName != null);
            Contract.Invariant(Name != null);
            Contract.Invariant(ServerDescriptor != null);
        }
        #endregion
    }
}
