using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
    /// <content>
    /// The <see cref="AENodeBrowseNode"/> class.
    /// </content>
    [ComVisible(false)]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class AENodeBrowseNode : IAENodeBrowseNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AENodeBrowseNode"/> class.
        /// </summary>
        /// <param name="serverDescriptor">The OPC-A&amp;E server descriptor.</param>
        /// <param name="nodeDescriptor">The OPC-A&amp;E node descriptor.</param>
        public AENodeBrowseNode([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor nodeDescriptor)
            : this(serverDescriptor, nodeDescriptor, null)
        {
            // This leaves NodeElement null. Equality and hashing include NodeElement, so this node
            // is not equal to one built with an element for the same descriptor.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AENodeBrowseNode"/> class.
        /// </summary>
        /// <param name="serverDescriptor">The OPC-A&amp;E server descriptor.</param>
        /// <param name="nodeDescriptor">The OPC-A&amp;E node descriptor.</param>
        /// <param name="nodeElement">The information about the OPC-A&amp;E node. If null, it will be fetched as needed using OPC-A&amp;E browsing.</param>
        public AENodeBrowseNode([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor nodeDescriptor, [CanBeNull] AENodeElement nodeElement)
        {
            // Only NodeElement may be null. The node descriptor and server descriptor are
            // required, and ToString and GetHashCode rely on that.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ServerDescriptor = serverDescriptor;
            NodeDescriptor = nodeDescriptor;
            NodeElement = nodeElement;
        }

        /// <summary>
        /// Performs an equality check on two values of type <see cref="AENodeBrowseNode" />.
        /// </summary>
        /// <param name="left">The first value to compare, or <c>null</c>.</param>
        /// <param name="right">The second value to compare, or <c>null</c>.</param>
        /// <returns>
        /// <c>true</c> if the values are equal, 
        /// or if both are <c>null</c>, 
        /// <c>false</c> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] AENodeBrowseNode left, [CanBeNull] AENodeBrowseNode right)
        {
            // This resolves to the static object.Equals: two nulls are equal and one null is not.
            // Otherwise it calls the virtual Equals(object).
            return Equals(left, right);
        }

        /// <summary>
        /// Performs an inequality check on two values of type <see cref="AENodeBrowseNode" />.
        /// </summary>
        /// <param name="left">The first value to compare, or <c>null</c>.</param>
        /// <param name="right">The second value to compare, or <c>null</c>.</param>
        /// <returns>
        /// <c>false</c> if the values are equal, 
        /// or if both are <c>null</c>, 
        /// <c>true</c> otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] AENodeBrowseNode left, [CanBeNull] AENodeBrowseNode right)
        {
            // This is the exact negation of ==.
            return !Equals(left, right);
        }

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
            // Only identical runtime types can compare equal, so a subclass instance never equals
            // a base instance.
            if (obj.GetType() != GetType())
                return false;
            return Equals((AENodeBrowseNode)obj);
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
            int hashCode = (ServerDescriptor.GetHashCode());
            // Multiplying by 397 before each XOR makes the hash depend on field order. A null
            // NodeElement contributes 0.
            hashCode = (hashCode * 397) ^ (NodeElement?.GetHashCode() ?? 0);
            // NodeDescriptor is never null by the invariant, so it is hashed without a null guard.
            hashCode = (hashCode * 397) ^ (NodeDescriptor.GetHashCode());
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
            // The display text comes entirely from the node descriptor. It is never null-checked
            // here because the constructor requires the descriptor.
            return NodeDescriptor.ToString();
        }

        /// <summary>
        /// Gets the OPC-A&amp;E node descriptor.
        /// </summary>
        /// <value>
        /// The OPC-A&amp;E node descriptor.
        /// </value>
        [NotNull]
        [Description("Gets the OPC-A&amp;E node descriptor.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public AENodeDescriptor NodeDescriptor { get; private set; }

        /// <summary>
        /// Gets the information about the OPC-A&amp;E node.
        /// </summary>
        /// <value>
        /// Information about the OPC-A&amp;E node.
        /// </value>
        [CanBeNull]
        [Description("Gets the information about the OPC-A&amp;E node.")]
        [DefaultValue(null)]
        public AENodeElement NodeElement { get; private set; }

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
        /// Determines whether the specified <see cref="AENodeBrowseNode" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="AENodeBrowseNode" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="AENodeBrowseNode" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] AENodeBrowseNode other)
        {
            // Normally this is reached only from Equals(object), after the null and type checks.
            ContractUtils.RequiresNotNull(other, nameof(other));
            // These are the same three fields combined in GetHashCode. Keep the two in step when
            // adding a field.
            return
                // ServerDescriptor.
                ServerDescriptor == other.ServerDescriptor &&
                // NodeElement.
                Equals(NodeElement, other.NodeElement) &&
                // NodeDescriptor.
                Equals(NodeDescriptor, other.NodeDescriptor);
        }

        /// <summary>
        /// Class invariant.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Both non-null rules are enforced by the only assigning constructor.
            Contract.Invariant(NodeDescriptor != null);
            Contract.Invariant(ServerDescriptor != null);
        }
    }
}
