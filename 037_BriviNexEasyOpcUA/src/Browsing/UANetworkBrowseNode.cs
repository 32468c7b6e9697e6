using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    /// OPC-UA network browse node.
    /// </summary>
    /// <seealso cref="UAApplicationBrowseNode"/>
    /// <seealso cref="UALocalApplicationBrowseNode"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable(false)]
    [Facet("BriviNex.EasyOpc.UA.Forms.Browsing.Internal.UANetworkBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UANetworkBrowseNode: UALdsBrowseNode, ICloneable
    {
        /// <summary>
        /// Creates a new instance of the OPC-UA network browse node.
        /// </summary>
        /// <param name="hostBrowseNode">
        /// Host browse node with host information from which the node will be created.
        /// </param>
        public UANetworkBrowseNode([NotNull] HostBrowseNode hostBrowseNode) :
            this(Always.PassThroughNonNull(hostBrowseNode, nameof(hostBrowseNode)).HostName, hostBrowseNode.HostElement)
        {
        }

        /// <summary>
        /// Creates a new instance of the OPC-UA network browse node.
        /// </summary>
        /// <param name="hostElement">
        /// Host element with host information from which the node will be created.
        /// </param>
        public UANetworkBrowseNode([NotNull] HostElement hostElement) :
            this(Always.PassThroughNonNull(hostElement, nameof(hostElement)).HostName, hostElement)
        {
        }

        /// <summary>
        /// Creates a new instance of the OPC-UA network browse node.
        /// </summary>
        /// <param name="hostName">
        /// Host name.
        /// Please use one of the alternative constructors if possible.
        /// </param>
        public UANetworkBrowseNode([NotNull] string hostName) :
            this(Always.PassThroughNonNull(hostName, nameof(hostName)), null)
        {
        }

        /// <summary>
        /// Creates a new instance of the OPC-UA network browse node, cloning an existing one.
        /// </summary>
        /// <param name="networkBrowseNode">
        /// Existing browse node to clone.
        /// </param>
        public UANetworkBrowseNode([NotNull] UANetworkBrowseNode networkBrowseNode) :
            this((HostBrowseNode)Always.PassThroughNonNull(networkBrowseNode, nameof(networkBrowseNode)))
        {
            // The chain through the HostBrowseNode constructor copies only the host name and host
            // element, and it resets EndpointBrowseType to its default, so it is copied back here.
            // DiscoveryEndpointDisplay keeps the constructor default, but Equals does not compare
            // it, so the clone still equals its source.
            EndpointBrowseType = networkBrowseNode.EndpointBrowseType;
        }

        /// <summary>
        /// ==-operator overload.
        /// </summary>
        /// <returns>
        /// true when the left operand is equal to the right operand.
        /// </returns>
        public static bool operator ==(
            [CanBeNull] UANetworkBrowseNode left,
            [CanBeNull] UANetworkBrowseNode right)
        {
            // This call binds to the static object.Equals(object, object), so nulls are handled
            // and otherwise the virtual Equals(object) decides.
            return (Equals(left, right));
        }

        /// <summary>
        /// !=-operator overload.
        /// </summary>
        /// <returns>
        /// true when the left operand is not equal to the right operand.
        /// </returns>
        public static bool operator !=(
            [CanBeNull] UANetworkBrowseNode left,
            [CanBeNull] UANetworkBrowseNode right)
        {
            return (!Equals(left, right));
        }

        /// <summary>
        /// Creates a new instance of the OPC-UA network browse node, using the specified host name and/or host element.
        /// </summary>
        /// <param name="hostName">
        /// Host name.
        /// </param>
        /// <param name="hostElement">
        /// Host element with host information from which the node will be created.
        /// </param>
        protected UANetworkBrowseNode([NotNull] string hostName, [CanBeNull] HostElement hostElement) :
            base(Always.PassThroughNonNull(hostName, nameof(hostName)), hostElement)
        {
            // All public constructors end here, and these are the same values the UALdsBrowseNode
            // constructor has just assigned. In the HostBrowseNode constructor the arguments
            // evaluate left to right, so its null check runs before hostBrowseNode.HostElement is
            // read.
            DiscoveryEndpointDisplay = UAEndpointDisplay.UriAndApplicationName;
            EndpointBrowseType = UAEndpointBrowseType.DiscoveryEndpoints;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="object"/> is equal to the current
        /// <see cref="object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Types must match exactly, so a UANetworkBrowseNode never equals another
            // UALdsBrowseNode subclass with the same host.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UANetworkBrowseNode) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // This class adds no state of its own, so both the hash and Equals defer entirely to
            // UALdsBrowseNode.
            return
                (base.GetHashCode() ^
                0);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // The text from the host node's ToString gets a prefix, so for example "X" becomes
            // "Network: X".
            return "Network: " + base.ToString();
        }

        /// <summary>
        /// Clones the instance.
        /// </summary>
        /// <returns>
        /// Clone of the instance.
        /// </returns>
        public object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Determines whether two instances of this type are equal.
        /// </summary>
        protected
            bool Equals([NotNull] UANetworkBrowseNode other)
        {
            Always.RequiresNotNull(other, nameof(other));

            if (ReferenceEquals(this, other))
                return true;

            // base.Equals(other) picks the protected UALdsBrowseNode overload as the closer match.
            // The host and EndpointBrowseType therefore decide equality.
            return (
                base.Equals(other) &&
                0 == 0);
        }

        /// <summary>
        /// Clones the instance.
        /// </summary>
        /// <returns>
        /// Clone of the instance.
        /// </returns>
        [NotNull]
        private
            UANetworkBrowseNode DeepClone()
        {
            // The copying constructor restores EndpointBrowseType after the host-based chain
            // resets it.
            return new UANetworkBrowseNode(this);
        }
    }
}
