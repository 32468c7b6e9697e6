using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.Browsing.Internal;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    /// Abstract base class for OPC-UA LDS host browse nodes.
    /// </summary>
    /// <seealso cref="UAApplicationBrowseNode"/>
    /// <seealso cref="UALocalApplicationBrowseNode"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public abstract class UALdsBrowseNode: HostBrowseNode, IUADiscoveryServerBrowseNode
    {
        /// <summary>
        /// Default OPC-UA browse mode for discovery endpoints.
        /// </summary>
        public const UAEndpointBrowseType DefaultBrowseAsApplications = UAEndpointBrowseType.DiscoveryEndpoints;

        /// <summary>
        /// Creates a new instance of the OPC-UA LDS host browse node.
        /// </summary>
        //
        // Protected members:
        //
        /// <param name="hostBrowseNode">
        /// Host browse node with host information from which the node will be created.
        /// </param>
        protected UALdsBrowseNode([NotNull] HostBrowseNode hostBrowseNode) :
            this(Always.PassThroughNonNull(hostBrowseNode, nameof(hostBrowseNode)).HostName, hostBrowseNode.HostElement)
        {
        }

        /// <summary>
        /// Creates a new instance of the OPC-UA LDS host browse node.
        /// </summary>
        /// <param name="hostElement">
        /// Host element with host information from which the node will be created.
        /// </param>
        protected UALdsBrowseNode([NotNull] HostElement hostElement) :
            this(Always.PassThroughNonNull(hostElement, nameof(hostElement)).HostName, hostElement)
        {
        }

        /// <summary>
        /// Creates a new instance of the OPC-UA LDS host browse node.
        /// </summary>
        /// <param name="hostName">
        /// Host name.
        /// Please use one of the alternative constructors if possible.
        /// </param>
        protected UALdsBrowseNode([NotNull] string hostName) :
            this(Always.PassThroughNonNull(hostName, nameof(hostName)), null)
        {
        }

        /// <summary>
        /// Creates a new instance of the OPC-UA LDS host browse node, using the specified host name and/or host element.
        /// </summary>
        /// <param name="hostName">
        /// Host name.
        /// </param>
        /// <param name="hostElement">
        /// Host element with host information from which the node will be created.
        /// </param>
        protected UALdsBrowseNode([NotNull] string hostName, [CanBeNull] HostElement hostElement) :
            base(Always.PassThroughNonNull(hostName, nameof(hostName)), hostElement)
        {
            // Every derived node starts from these values unless its own constructor overwrites
            // them.
            DiscoveryEndpointDisplay = UAEndpointDisplay.UriAndApplicationName;
            // This matches DefaultBrowseAsApplications, so change the constant and this assignment
            // together.
            EndpointBrowseType = UAEndpointBrowseType.DiscoveryEndpoints;
        }

        /// <summary>
        /// Creates a new instance of the OPC-UA LDS host browse node, cloning an existing one.
        /// </summary>
        /// <param name="ldsBrowseNode">
        /// Existing browse node to clone.
        /// </param>
        protected UALdsBrowseNode([NotNull] UALdsBrowseNode ldsBrowseNode) :
            this((HostBrowseNode)Always.PassThroughNonNull(ldsBrowseNode, nameof(ldsBrowseNode)))
        {
            // The chain through the HostBrowseNode constructor has reset EndpointBrowseType to the
            // default, and copying it back keeps the clone equal to its source.
            // DiscoveryEndpointDisplay stays at the default because Equals does not compare it.
            EndpointBrowseType = ldsBrowseNode.EndpointBrowseType;
        }

        /// <summary>
        /// Type of endpoint browse mode.
        /// </summary>
        /// <seealso cref="UAApplicationBrowseNode.DiscoveryElement"/>
        public UAEndpointBrowseType EndpointBrowseType { get; set; }

        /// <summary>
        /// Discovery endpoint display specifier.
        /// </summary>
        public UAEndpointDisplay DiscoveryEndpointDisplay { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Types must match exactly, so two different subclasses with the same host never
            // compare equal.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UALdsBrowseNode) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // EndpointBrowseType is settable and part of the hash. Changing it while the node is a
            // key in a hashed collection leaves the node unfindable under its new hash.
            return
                (base.GetHashCode() ^
                EndpointBrowseType.GetHashCode() ^
                0);
        }

        /// <summary>
        /// ==-operator overload.
        /// </summary>
        /// <returns>
        /// true when the left operand is equal to the right operand.
        /// </returns>
        public static bool operator ==(
            [CanBeNull] UALdsBrowseNode left,
            [CanBeNull] UALdsBrowseNode right)
        {
            // This call binds to the static object.Equals(object, object), which handles nulls
            // before the virtual Equals(object) is called.
            return (Equals(left, right));
        }

        /// <summary>
        /// !=-operator overload.
        /// </summary>
        /// <returns>
        /// true when the left operand is not equal to the right operand.
        /// </returns>
        public static bool operator !=(
            [CanBeNull] UALdsBrowseNode left,
            [CanBeNull] UALdsBrowseNode right)
        {
            return (!Equals(left, right));
        }

        /// <summary>
        /// Determines whether two instances of this type are equal.
        /// </summary>
        protected
            bool Equals([NotNull] UALdsBrowseNode other)
        {
            // Equals(object) has already filtered out null and foreign types. Only derived
            // callers, such as UANetworkBrowseNode through base.Equals, reach this overload
            // directly.
            Always.RequiresNotNull(other, nameof(other));

            if (ReferenceEquals(this, other))
                return true;

            // DiscoveryEndpointDisplay is not compared, so nodes that differ only in that setting
            // are equal.
            return (
                base.Equals(other) &&
                other.EndpointBrowseType == EndpointBrowseType &&
                0 == 0);
        }
    }
}
