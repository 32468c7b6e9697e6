using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    /// An OPC-UA node browse node.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class UANodeBrowseNode : IUANodeBrowseNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeBrowseNode"/> class.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// Endpoint descriptor. See the <see cref="EndpointDescriptor"/> property.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Node descriptor. See the <see cref="NodeDescriptor"/> property.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor" /> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeDescriptor" /> is <c>null</c>.</exception>
        public UANodeBrowseNode([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
            : this(endpointDescriptor, nodeDescriptor, null)
        {
            // Chains with a null element, so NodeElement stays null. The node browseable then
            // treats such a node as both a branch and a leaf.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeBrowseNode"/> class.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// Endpoint descriptor. See the <see cref="EndpointDescriptor"/> property.
        /// </param>
        /// <param name="nodeElement">
        /// Node element.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor" /> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeElement" /> is <c>null</c>.</exception>
        internal UANodeBrowseNode([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeElement nodeElement)
            : this(endpointDescriptor, (UANodeDescriptor)nodeElement, nodeElement)
        {
            // The chained constructor has already converted nodeElement to its descriptor before
            // this check runs.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeBrowseNode"/> class.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// Endpoint descriptor. See the <see cref="EndpointDescriptor"/> property.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Node descriptor. See the <see cref="NodeDescriptor"/> property.
        /// </param>
        /// <param name="nodeElement">
        /// Node element.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor" /> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeDescriptor" /> is <c>null</c>.</exception>
        private UANodeBrowseNode([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] UANodeElement nodeElement)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            // Each property has a private setter and is assigned only here, so the descriptors
            // stay non-null after construction.
            EndpointDescriptor = endpointDescriptor;
            NodeDescriptor = nodeDescriptor;
            NodeElement = nodeElement;
        }

        /// <summary>
        /// Gets the endpoint descriptor.
        /// </summary>
        [Description("Gets the OPC-UA endpoint descriptor.")]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public UAEndpointDescriptor EndpointDescriptor { get; private set; }

        /// <summary>
        /// Gets the node descriptor.
        /// </summary>
        [Description("Gets the OPC-UA node descriptor.")]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public UANodeDescriptor NodeDescriptor { get; private set; }

        /// <summary>
        /// Gets the information about the OPC-UA node.
        /// </summary>
        /// <value>The node element.</value>
        [Description("Gets the information about the OPC-UA node.")]
        [CanBeNull]
        [DefaultValue(null)]
        public UANodeElement NodeElement { get; private set; }

        /// <summary>
        /// Returns true if <paramref name="left" /> and <paramref name="right" /> are equal.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        public static bool operator ==([CanBeNull] UANodeBrowseNode left, [CanBeNull] UANodeBrowseNode right)
        {
            // With two arguments this call resolves to the static object.Equals. That handles a
            // null on either side, then calls the virtual Equals(object).
            return Equals(left, right);
        }

        /// <summary>
        /// Returns true if <paramref name="left" /> and <paramref name="right" /> are not equal.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        public static bool operator !=([CanBeNull] UANodeBrowseNode left, [CanBeNull] UANodeBrowseNode right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so derived and base instances never compare equal.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UANodeBrowseNode)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Each step multiplies by 397 before XOR, so field order matters. For example,
                // with hashes 1, 0 and 2: 1×397 ^ 0 = 397, then 397×397 = 157609, and 157609 ^ 2 =
                // 157611. The unchecked block lets the multiplication wrap on overflow instead of
                // throwing.
                int result = EndpointDescriptor.GetHashCode();
                result = (result * 397) ^ (NodeElement == null ? 0 : NodeElement.GetHashCode());
                result = (result * 397) ^ NodeDescriptor.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Gets a <see cref="T:System.String"/> representation for this instance.
        /// </summary>
        /// <returns>
        /// <see cref="T:System.String"/> that represents this instance.
        /// </returns>
        /// <remarks>This method returns <see cref="NodeDescriptor"/> string representation.</remarks>
        public override string ToString()
        {
            return NodeDescriptor.ToString();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UANodeBrowseNode other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // The && stops at the first difference. Unlike MatchNode, equality also requires the
            // same endpoint descriptor and node element.
            var result = EndpointDescriptor == other.EndpointDescriptor &&
                NodeElement == other.NodeElement &&
                NodeDescriptor.Match(other.NodeDescriptor);
            return result;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
            // Both invariants hold because the only constructor that assigns the properties checks
            // its arguments for null.
            Contract.Invariant(EndpointDescriptor != null);
            Contract.Invariant(NodeDescriptor != null);
        }
    }
}
