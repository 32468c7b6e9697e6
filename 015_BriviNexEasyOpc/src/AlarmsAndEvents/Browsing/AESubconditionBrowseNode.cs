/*
 * Describes one sub-condition found while browsing an OPC Alarms and Events server. It holds the
 * server descriptor, the owning condition's name, the sub-condition name, and either a category ID
 * or a node descriptor, plus an optional sub-condition element. The public and internal
 * constructors check their arguments and forward to one private constructor that assigns every
 * property, and nothing in this class changes them afterwards. Equality and hashing cover all six
 * properties, so nodes can serve as dictionary keys or set members. ToString gives just the
 * sub-condition name.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
    [DisplayName(@"OPC-A&E Subcondition Browse Node")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [BriviNex.BaseLib.Annotations.Designable]
    [ComVisible(false)]
    public class AESubconditionBrowseNode
    {
        /// <summary>
        /// Builds a node identified by category ID, leaving the node descriptor and sub-condition
        /// element null. Null arguments are rejected by Always.PassThroughNonNull before
        /// forwarding.
        /// </summary>
        public AESubconditionBrowseNode([NotNull] ServerDescriptor serverDescriptor, long categoryId, [NotNull] string conditionName,
            [NotNull] string name)
            : this(Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
                categoryId, null, Always.PassThroughNonNull(conditionName, nameof(conditionName)),
                Always.PassThroughNonNull(name, nameof(name)), null)
        {
        }

        /// <summary>
        /// Builds a node identified by node descriptor, setting CategoryId to -1 and leaving the
        /// sub-condition element null.
        /// </summary>
        public AESubconditionBrowseNode([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor nodeDescriptor,
            [NotNull] string conditionName, [NotNull] string name)
            : this(Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
                -1, Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
                Always.PassThroughNonNull(conditionName, nameof(conditionName)),
                Always.PassThroughNonNull(name, nameof(name)), null)
        {
        }

        /// <summary>
        /// Lets library code supply both a category ID and a node descriptor that may be null. The
        /// arguments are checked with Check rather than Always.
        /// </summary>
        internal AESubconditionBrowseNode([NotNull] ServerDescriptor serverDescriptor, long categoryId,
            [CanBeNull] AENodeDescriptor nodeDescriptor,
            [NotNull] string conditionName, [NotNull] string name)
            : this(Check.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)), categoryId,
                nodeDescriptor, Check.PassThroughNonNull(conditionName, nameof(conditionName)),
                Check.PassThroughNonNull(name, nameof(name)), null)
        {
        }

        /// <summary>
        /// The single place where all properties are assigned; every other constructor ends here,
        /// and each of them passes null for the sub-condition element.
        /// </summary>
        AESubconditionBrowseNode([NotNull] ServerDescriptor serverDescriptor, long categoryId,
            [CanBeNull] AENodeDescriptor nodeDescriptor, [NotNull] string conditionName, [NotNull] string name,
            [CanBeNull] AESubconditionElement subconditionElement)
        {
            ServerDescriptor = serverDescriptor;
            CategoryId = categoryId;
            NodeDescriptor = nodeDescriptor;
            ConditionName = conditionName;
            Name = name;
            SubconditionElement = subconditionElement;
        }

        /// <summary>
        /// The test attributes mark the accepted range as 0 through 0xFFFFFFFF, the span of a
        /// 32-bit unsigned value. Negative values, and anything from 0x100000000 up, are listed as
        /// invalid with ArgumentOutOfRangeException.
        /// </summary>
        [BriviNex.BaseLib.Testing.ValidValue(0L)]
        [BriviNex.BaseLib.Testing.ValidValue(1L)]
        [BriviNex.BaseLib.Testing.ValidValue(1000L)]
        [BriviNex.BaseLib.Testing.ValidValue(99999999L)]
        [BriviNex.BaseLib.Testing.ValidValue(0xfffffffeL)]
        [BriviNex.BaseLib.Testing.ValidValue(0xffffffffL)]
        [BriviNex.BaseLib.Testing.InvalidValue(Int64.MinValue, typeof(ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(0x100000000, typeof(ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(Int64.MaxValue, typeof(ArgumentOutOfRangeException))]
        [DisplayName(@"Category ID")]
        [Description("Gets the event category ID.")]
        public long CategoryId { get; }

        /// <summary>
        /// Gets the OPC server descriptor.
        /// </summary>
        [DisplayName(@"Server Descriptor")]
        [Description("Gets the OPC server descriptor.")]
        [NotNull]
        public ServerDescriptor ServerDescriptor { get; }

        /// <summary>
        /// Gets the node descriptor.
        /// </summary>
        [DisplayName(@"Node Descriptor")]
        [Description("Gets the OPC-A&E node descriptor.")]
        [CanBeNull]
        [DefaultValue(null)]
        public AENodeDescriptor NodeDescriptor { get; private set; }

        /// <summary>
        /// Gets the condition name.
        /// </summary>
        [DisplayName(@"Condition Name")]
        [Description("Gets the condition name.")]
        [NotNull]
        public string ConditionName { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        [DisplayName(@"Name")]
        [Description("Gets the (sub-condition) name.")]
        [NotNull]
        public string Name { get; }

        /// <summary>
        /// Gets the subcondition element.
        /// </summary>
        [DisplayName(@"Subcondition Element")]
        [Description("Gets the information about the OPC-A&E sub-condition.")]
        [CanBeNull]
        [DefaultValue(null)]
        public AESubconditionElement SubconditionElement { get; private set; }

        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires an exact type match, so a derived-class instance never equals a base-class
            // instance even when all properties agree.
            if (obj.GetType() != GetType())
                return false;
            return Equals((AESubconditionBrowseNode) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Starts from the sub-condition element's hash, or 0 when it is null, and folds in
                // each further property by multiplying by 397 and XOR-ing. The unchecked block
                // lets the multiplication wrap instead of throwing on overflow.
                var hashCode = SubconditionElement?.GetHashCode() ?? 0;
                hashCode = (hashCode * 397) ^ ServerDescriptor.GetHashCode();
                hashCode = (hashCode * 397) ^ Name.GetHashCode();
                hashCode = (hashCode * 397) ^ ConditionName.GetHashCode();
                hashCode = (hashCode * 397) ^ CategoryId.GetHashCode();
                // Because ?? binds looser than ^, a null node descriptor makes the whole XOR null,
                // and the line then keeps hashCode unchanged. For example, with hashCode 5 and a
                // descriptor hash of 2, the result is 5*397 ^ 2 = 1985 ^ 2 = 1987.
                hashCode = (hashCode * 397) ^ NodeDescriptor?.GetHashCode() ?? hashCode;
                return hashCode;
            }
        }

        public static bool operator ==([CanBeNull] AESubconditionBrowseNode left, [CanBeNull] AESubconditionBrowseNode right)
        {
            // object.Equals returns true for two nulls or the same reference and false when only
            // one side is null; otherwise it calls the overridden Equals(object).
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] AESubconditionBrowseNode left, [CanBeNull] AESubconditionBrowseNode right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Shows only the sub-condition name; the server, condition and category are left out.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Compares every property that GetHashCode uses, so equal nodes hash alike. The
        /// sub-condition elements go through object.Equals so that two nulls match, while the node
        /// descriptors are compared with ==.
        /// </summary>
        protected bool Equals([NotNull] AESubconditionBrowseNode other)
        {
            Always.RequiresNotNull(other, nameof(other));
            return Equals(SubconditionElement, other.SubconditionElement) &&
                ServerDescriptor.Equals(other.ServerDescriptor) && string.Equals(Name, other.Name) &&
                string.Equals(ConditionName, other.ConditionName) && CategoryId == other.CategoryId &&
                NodeDescriptor == other.NodeDescriptor;
        }

        [UsedImplicitly]
        void ObjectInvariant()
        {
        }
    } // class AESubconditionBrowseNode
} // namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
