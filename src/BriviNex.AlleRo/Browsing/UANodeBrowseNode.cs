using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    /// Represents information about an OPC-UA node.
    /// </summary>
    [DesignableAttribute]
    [BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverterAttribute(typeof(UANodeBrowseNodeConverter))]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class UANodeBrowseNode: IUANodeBrowseNode
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor">OPC-UA endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor of the OPC-UA node.</param>
        public UANodeBrowseNode([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
            :
            this(
                BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(endpointDescriptor, "endpointDescriptor"),
                BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(nodeDescriptor, "nodeDescriptor"),
                null
            )
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        internal UANodeBrowseNode(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeElement nodeElement
        )
            :
            this(
                BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(endpointDescriptor, "endpointDescriptor"),
                BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(nodeElement, "nodeElement"),
                BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(nodeElement, "nodeElement")
            )
        {
        }

        /// <summary>
        /// Constructor for internal use.
        /// </summary>
        private UANodeBrowseNode(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [CanBeNull] UANodeElement nodeElement
        )
        {
            _endpointDescriptor = endpointDescriptor;
            _nodeDescriptor = nodeDescriptor;
            // Stays null when the public constructor is used; only the internal path supplies node
            // details.
            NodeElement = nodeElement;
        }
        
        /// <summary>
        /// Comparison for equality.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>True when the parameters are equal; false otherwise.</returns>
        public static bool operator ==([CanBeNull] UANodeBrowseNode left, [CanBeNull] UANodeBrowseNode right)
        {
            // The static Equals returns true for two nulls and false for one null before calling
            // the override, so neither operator throws.
            return Equals(left, right);
        }
        
        /// <summary>
        /// Comparison for inequality.
        /// </summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        /// <returns>True when the parameters are not equal; false otherwise.</returns>
        public static bool operator !=([CanBeNull] UANodeBrowseNode left, [CanBeNull] UANodeBrowseNode right)
        {
            return !Equals(left, right);
        }
        
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact runtime type match, so a derived instance never equals a base
            // instance and the comparison stays symmetric.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((UANodeBrowseNode) obj);
        }
            
        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // Combines the same three members that Equals compares, so equal nodes hash alike. A
            // null NodeElement counts as 0. The arithmetic wraps on overflow in the default
            // unchecked context. For example, endpoint hash 1, no element and descriptor hash 2
            // give (1*397^0)*397^2 = 157609^2 = 157611.
            return ((((EndpointDescriptor.GetHashCode() * 397) ^ (NodeElement?.GetHashCode() ?? 0)) * 397) ^ NodeDescriptor.GetHashCode());
        }
        
        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </summary>
        public override string ToString()
        {
            // Only the node descriptor is shown, so nodes on different endpoints can display the
            // same text while being unequal.
            return NodeDescriptor.ToString();
        }

        /// <summary>
        /// Gets the OPC-UA endpoint descriptor.
        /// </summary>
        [DisplayName("Endpoint Descriptor")]
        [DescriptionAttribute("Gets the OPC-UA endpoint descriptor.")]
        [NotNull]
        public UAEndpointDescriptor EndpointDescriptor => _endpointDescriptor;

        /// <summary>
        /// Gets the OPC-UA node descriptor.
        /// </summary>
        [DisplayName("Node Descriptor")]
        [DescriptionAttribute("Gets the OPC-UA node descriptor.")]
        [NotNull]
        public UANodeDescriptor NodeDescriptor => _nodeDescriptor;

        /// <summary>
        /// Gets the information about the OPC-UA node.
        /// </summary>
        [DisplayName("Node Element")]
        [DescriptionAttribute("Gets the information about the OPC-UA node.")]
        [DefaultValue(null)]
        [CanBeNull]
        public UANodeElement NodeElement { get; private set; }

        /// <summary>
        /// Comparison for equality.
        /// </summary>
        /// <param name="other">The other instance.</param>
        protected bool Equals([NotNull] UANodeBrowseNode other)
        {
            // Throws on null. The public Equals(object) filters null first, but derived callers
            // must not pass null.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(other, nameof(other));
            // NodeElement is compared with the static Equals because it may be null. A node built
            // without details therefore differs from one with details, even when both descriptors
            // match.
            return EndpointDescriptor.Equals(other.EndpointDescriptor) && Equals(NodeElement, other.NodeElement) && NodeDescriptor.Equals(other.NodeDescriptor);
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly UAEndpointDescriptor _endpointDescriptor;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly UANodeDescriptor _nodeDescriptor;

      
        #region Object Invariant
        
        [UsedImplicitly]
        void ObjectInvariant()
        {
        }
        
        #endregion           
    }
}
