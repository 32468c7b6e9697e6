/*
 * Describes one OPC A&E subcondition found during browsing: the server, the condition and
 * subcondition names, and an event category ID and/or a node descriptor. All constructors pass
 * their arguments to one private constructor. Each passes null for SubconditionElement, and the
 * node-descriptor constructor records -1 as the category ID. Equality and hashing use all six
 * properties, while ToString shows only the subcondition name.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
    /// <summary>
    /// A browse node representing an OPC A&amp;E subcondition.
    /// </summary>
    [ComVisible(false)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("A browse node representing an OPC A&E subcondition.")]
    [DisplayName("OPC-A&E Subcondition Browse Node")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=" +
        ProductInformation.Version + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class AESubconditionBrowseNode : Object2
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public AESubconditionBrowseNode(ServerDescriptor serverDescriptor, long categoryId,
            string conditionName, string name)
            : this(Always.PassThroughNonNull(serverDescriptor), categoryId,
                null, Always.PassThroughNonNull(conditionName), Always.PassThroughNonNull(name), null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AESubconditionBrowseNode(ServerDescriptor serverDescriptor, AENodeDescriptor nodeDescriptor,
            string conditionName, string name)
            : this(Always.PassThroughNonNull(serverDescriptor), -1,
                Always.PassThroughNonNull(nodeDescriptor), Always.PassThroughNonNull(conditionName),
                Always.PassThroughNonNull(name), null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        internal AESubconditionBrowseNode(ServerDescriptor serverDescriptor, long categoryId,
            AENodeDescriptor? nodeDescriptor, string conditionName, string name)
            : this(Check.PassThroughNonNull(serverDescriptor), categoryId,
                nodeDescriptor, Check.PassThroughNonNull(conditionName), Check.PassThroughNonNull(name), null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        private AESubconditionBrowseNode(ServerDescriptor serverDescriptor, long categoryId,
            AENodeDescriptor? nodeDescriptor, string conditionName, string name,
            AESubconditionElement? subconditionElement)
        {
            // CategoryId, ConditionName, Name and ServerDescriptor are get-only, so they are set
            // only here. NodeDescriptor and SubconditionElement have private setters, but no other
            // member of the class assigns them.
            ServerDescriptor = serverDescriptor;
            CategoryId = categoryId;
            NodeDescriptor = nodeDescriptor;
            ConditionName = conditionName;
            Name = name;
            SubconditionElement = subconditionElement;
        }

        /// <summary>
        /// Gets the event category ID.
        /// </summary>
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(0xFFFFFFFEL)]
        [ValidValue(0xFFFFFFFFL)]
        [InvalidValue(0x100000000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(long.MaxValue, typeof(ArgumentOutOfRangeException))]
        [Description("Gets the event category ID.")]
        [DisplayName("Category ID")]
        public long CategoryId { get; }

        /// <summary>
        /// Gets the condition name.
        /// </summary>
        [Description("Gets the condition name.")]
        [DisplayName("Condition Name")]
        public string ConditionName { get; }

        /// <summary>
        /// Gets the (sub-condition) name.
        /// </summary>
        [Description("Gets the (sub-condition) name.")]
        [DisplayName("Name")]
        public string Name { get; }

        /// <summary>
        /// Gets the OPC-A&amp;E node descriptor.
        /// </summary>
        [Description("Gets the OPC-A&E node descriptor.")]
        [DefaultValue(null)]
        [DisplayName("Node Descriptor")]
        public AENodeDescriptor? NodeDescriptor { get; private set; }

        /// <summary>
        /// Gets the OPC server descriptor.
        /// </summary>
        [Description("Gets the OPC server descriptor.")]
        [DisplayName("Server Descriptor")]
        public ServerDescriptor ServerDescriptor { get; }

        /// <summary>
        /// Gets the information about the OPC-A&amp;E sub-condition.
        /// </summary>
        [Description("Gets the information about the OPC-A&E sub-condition.")]
        [DefaultValue(null)]
        [DisplayName("Subcondition Element")]
        public AESubconditionElement? SubconditionElement { get; private set; }

        /// <summary>
        /// The class isn't sealed, so requiring the exact runtime type keeps a derived node from
        /// ever equalling a base one.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((AESubconditionBrowseNode) obj);
        }

        public override int GetHashCode()
        {
            // Multiplying by 397 and XOR-ing mixes each field into the hash. Unchecked lets the
            // multiplications wrap on overflow instead of throwing.
            unchecked
            {
                // A null subcondition element contributes 0 as the starting value.
                int result = SubconditionElement?.GetHashCode() ?? 0;
                result = (result * 397) ^ ServerDescriptor.GetHashCode();
                result = (result * 397) ^ Name.GetHashCode();
                result = (result * 397) ^ ConditionName.GetHashCode();
                result = (result * 397) ^ CategoryId.GetHashCode();
                // ^ binds tighter than ??, so a null NodeDescriptor makes the whole XOR null and
                // result keeps its previous value. A non-null descriptor is folded in like the
                // other fields.
                result = (result * 397) ^ NodeDescriptor?.GetHashCode() ?? result;
                return result;
            }
        }

        /// <summary>
        /// Only the subcondition name is shown, so two nodes for different conditions can print
        /// identically.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        protected bool Equals(AESubconditionBrowseNode other)
        {
            Always.RequiresNotNull(other);

            // Compares the same six properties the hash uses, so equal nodes always hash alike.
            // Names are compared ordinally by string.Equals.
            return Equals(SubconditionElement, other.SubconditionElement) &&
                ServerDescriptor.Equals(other.ServerDescriptor) &&
                string.Equals(Name, other.Name) &&
                string.Equals(ConditionName, other.ConditionName) &&
                CategoryId == other.CategoryId &&
                NodeDescriptor == other.NodeDescriptor;
        }

        public static bool operator ==(AESubconditionBrowseNode? left, AESubconditionBrowseNode? right)
        {
            // The two-argument Equals is object.Equals, which handles nulls and same-instance
            // checks and then calls the virtual Equals(object).
            return Equals(left, right);
        }

        public static bool operator !=(AESubconditionBrowseNode? left, AESubconditionBrowseNode? right)
        {
            // Negates the same check as ==, so the two operators stay consistent.
            return !Equals(left, right);
        }

        // ReSharper disable once UnusedMember.Local
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
