using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
    /// <content>
    /// The <see cref="AEConditionBrowseNode"/> class.
    /// </content>
    [ComVisible(false)]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Facet("BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal.AEConditionBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(BriviNex.BaseLib.Media.IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class AEConditionBrowseNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AEConditionBrowseNode" /> class.
        /// </summary>
        /// <param name="serverDescriptor">The OPC-A&amp;E server descriptor.</param>
        /// <param name="categoryId">The event category ID.</param>
        /// <param name="name">The name of the OPC-A&amp;E condition.</param>
        public AEConditionBrowseNode([NotNull] ServerDescriptor serverDescriptor,
            long categoryId, [NotNull] string name)
                : this(serverDescriptor, categoryId, null, name, null)
        {
            // Equality and hashing compare CategoryId, NodeDescriptor, Name, ConditionElement and
            // ServerDescriptor. This constructor leaves NodeDescriptor and ConditionElement null
            // and sets only the category ID and name.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(name, nameof(name));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEConditionBrowseNode" /> class.
        /// </summary>
        /// <param name="serverDescriptor">The OPC-A&amp;E server descriptor.</param>
        /// <param name="nodeDescriptor">The OPC-A&amp;E node descriptor of a (condition-related source; typically an area).</param>
        /// <param name="name">The name of the OPC-A&amp;E condition.</param>
        public AEConditionBrowseNode([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor nodeDescriptor, [NotNull] string name)
            : this(serverDescriptor, -1, nodeDescriptor, name, null)
        {
            // This constructor passes -1 as the category ID. Two nodes built this way compare
            // their category IDs as -1 == -1, so only the other fields tell them apart.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(name, nameof(name));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEConditionBrowseNode" /> class.
        /// </summary>
        /// <param name="serverDescriptor">The OPC-A&amp;E server descriptor.</param>
        /// <param name="categoryId">The event category ID.</param>
        /// <param name="conditionElement">The information about the OPC-A&amp;E condition.</param>
        internal AEConditionBrowseNode([NotNull] ServerDescriptor serverDescriptor,
            long categoryId, [NotNull] AEConditionElement conditionElement)
            : this(serverDescriptor, categoryId, null, conditionElement.Name, conditionElement)
        {
            // The element's Name is read in the chained call and becomes the node's Name. This
            // check requires it to be non-null, matching the Name invariant.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(conditionElement, nameof(conditionElement));
            Contract.Requires<ArgumentException>(conditionElement.Name != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEConditionBrowseNode" /> class.
        /// </summary>
        /// <param name="serverDescriptor">The OPC-A&amp;E server descriptor.</param>
        /// <param name="nodeDescriptor">The OPC-A&amp;E node descriptor of a (condition-related source; typically an area).</param>
        /// <param name="conditionElement">The information about the OPC-A&amp;E condition.</param>
        internal AEConditionBrowseNode([NotNull] ServerDescriptor serverDescriptor,
            [CanBeNull] AENodeDescriptor nodeDescriptor, [NotNull] AEConditionElement conditionElement)
            : this(serverDescriptor, -1, nodeDescriptor, conditionElement.Name, conditionElement)
        {
            // The node descriptor may be null here, unlike in the public node-descriptor
            // constructor. The category ID is again passed as -1.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(conditionElement, nameof(conditionElement));
            // Name is copied from the element rather than passed separately, so Name and
            // ConditionElement.Name start out the same.
            Contract.Requires<ArgumentException>(conditionElement.Name != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEConditionBrowseNode" /> class.
        /// </summary>
        /// <param name="serverDescriptor">The OPC-A&amp;E server descriptor.</param>
        /// <param name="nodeDescriptor">The OPC-A&amp;E node descriptor of a (condition-related source; typically an area).</param>
        /// <param name="categoryId">The event category ID.</param>
        /// <param name="name">The name of the OPC-A&amp;E condition.</param>
        /// <param name="conditionElement">The information about the OPC-A&amp;E condition.</param>
        private AEConditionBrowseNode([NotNull] ServerDescriptor serverDescriptor,
            long categoryId, [CanBeNull] AENodeDescriptor nodeDescriptor, [NotNull] string name,
            [CanBeNull] AEConditionElement conditionElement)
        {
            // This is the single assignment point for all five properties. Name and
            // ServerDescriptor are the only ones required non-null, and they are the two fields
            // the class invariant checks.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(name, nameof(name));
            ServerDescriptor = serverDescriptor;
            CategoryId = categoryId;
            NodeDescriptor = nodeDescriptor;
            Name = name;
            ConditionElement = conditionElement;
        }

        /// <summary>
        /// Performs an equality check on two values of type <see cref="AEConditionBrowseNode" />.
        /// </summary>
        /// <param name="left">The first value to compare, or <c>null</c>.</param>
        /// <param name="right">The second value to compare, or <c>null</c>.</param>
        /// <returns>
        /// <c>true</c> if the values are equal, 
        /// or if both are <c>null</c>, 
        /// <c>false</c> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] AEConditionBrowseNode left, [CanBeNull] AEConditionBrowseNode right)
        {
            // This resolves to the static object.Equals, so two nulls are equal and one null is
            // not. Otherwise it calls the virtual Equals(object).
            return Equals(left, right);
        }

        /// <summary>
        /// Performs an inequality check on two values of type <see cref="AEConditionBrowseNode" />.
        /// </summary>
        /// <param name="left">The first value to compare, or <c>null</c>.</param>
        /// <param name="right">The second value to compare, or <c>null</c>.</param>
        /// <returns>
        /// <c>false</c> if the values are equal, 
        /// or if both are <c>null</c>, 
        /// <c>true</c> otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] AEConditionBrowseNode left, [CanBeNull] AEConditionBrowseNode right)
        {
            // This is the exact negation of ==.
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets the event category ID.
        /// </summary>
        /// <value>
        /// The event category ID.
        /// </value>
        [Description("Gets the event category ID.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(UInt32.MaxValue-1L)]
        [ValidValue((long)UInt32.MaxValue)]
        [InvalidValue(Int64.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(UInt32.MaxValue+1L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int64.MaxValue, typeof(ArgumentOutOfRangeException))]
        public long CategoryId { get; private set; }

        /// <summary>
        /// Gets the information about the OPC-A&amp;E condition.
        /// </summary>
        /// <value>
        /// Information about the OPC-A&amp;E condition.
        /// </value>
        [CanBeNull]
        [Description("Gets the information about the OPC-A&amp;E condition.")]
        [DefaultValue(null)]
        public AEConditionElement ConditionElement { get; private set; }

        /// <summary>
        /// Gets the name of the condition.
        /// </summary>
        /// <value>
        /// The name of the condition.
        /// </value>
        [NotNull]
        [Description("Gets the (condition) name.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public string Name { get; private set; }

        /// <summary>
        /// Gets the OPC-A&amp;E node descriptor related to the condition, if applicable.
        /// </summary>
        /// <value>
        /// The OPC-A&amp;E node descriptor related to the condition, if applicable.
        /// </value>
        [CanBeNull]
        [Description("Gets the OPC-A&amp;E node descriptor.")]
        [DefaultValue(null)]
        public AENodeDescriptor NodeDescriptor { get; private set; }

        /// <summary>
        /// Gets the OPC server descriptor.
        /// </summary>
        /// <value>
        /// The OPC server descriptor.
        /// </value>
        [NotNull]
        [Description("Gets the OPC server descriptor.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public ServerDescriptor ServerDescriptor { get; private set; }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // A null argument never equals an existing instance.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Only identical runtime types can compare equal, which keeps Equals symmetric across
            // subclasses.
            if (obj.GetType() != GetType())
                return false;
            return Equals((AEConditionBrowseNode)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyMemberInGetHashCode
            int hashCode = (CategoryId.GetHashCode());
            // Each step multiplies by 397 before XOR-ing in the next field, so field order affects
            // the result. A null ConditionElement contributes 0.
            hashCode = (hashCode * 397) ^ (ConditionElement?.GetHashCode() ?? 0);
            // Name is never null by the class invariant, so this call is not null-guarded.
            hashCode = (hashCode * 397) ^ (Name.GetHashCode());
            hashCode = (hashCode * 397) ^ (ServerDescriptor.GetHashCode());
            // NodeDescriptor?.GetHashCode() is an int?, so the whole XOR is lifted. When
            // NodeDescriptor is null the expression is null, and the ?? keeps the hash from the
            // previous step unchanged. For example, a hash of 5 stays 5 rather than becoming
            // 5*397.
            hashCode = ((hashCode * 397) ^ NodeDescriptor?.GetHashCode()) ?? hashCode;
            // This combines the same five fields compared in Equals(AEConditionBrowseNode), so
            // equal nodes get equal hashes.
            return hashCode;
            // ReSharper restore NonReadonlyMemberInGetHashCode
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Name is the display text and never null, so ToString never returns null.
            return Name;
        }

        /// <summary>
        /// Determines whether the specified <see cref="AEConditionBrowseNode" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="AEConditionBrowseNode" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="AEConditionBrowseNode" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] AEConditionBrowseNode other)
        {
            // Normally this is reached only from Equals(object), after the null and type checks.
            ContractUtils.RequiresNotNull(other, nameof(other));
            // The cheap value comparison on CategoryId comes first, so most mismatches exit before
            // any object Equals calls. The field set must stay in step with GetHashCode.
            return
                // CategoryId.
                CategoryId == other.CategoryId &&
                // ConditionElement.
                Equals(ConditionElement, other.ConditionElement) &&
                // Name.
                Equals(Name, other.Name) &&
                // ServerDescriptor.
                ServerDescriptor == other.ServerDescriptor &&
                // NodeDescriptor.
                Equals(NodeDescriptor, other.NodeDescriptor);
        }

        /// <summary>
        /// Class invariant.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // All constructors funnel into the private one, which rejects a null name or server
            // descriptor.
            Contract.Invariant(Name != null);
            Contract.Invariant(ServerDescriptor != null);
        }
    }
}
