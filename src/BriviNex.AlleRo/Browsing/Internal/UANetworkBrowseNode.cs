using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Networking.ValueDomains;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Browsing.Internal
{
    [PublicAPI]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Facet("BriviNex.EasyOpc.UA.Forms.Browsing.Internal.UANetworkBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    public class UANetworkBrowseNode : UALdsBrowseNode, ICloneable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="hostBrowseNode">The host browse node from which host name and host
        /// element will be derived.</param>
        public UANetworkBrowseNode([NotNull] HostBrowseNode hostBrowseNode)
            : this(hostBrowseNode.PassThroughNonNull(nameof(hostBrowseNode)).HostName, hostBrowseNode.HostElement)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="hostElement">The host element.</param>
        public UANetworkBrowseNode([NotNull] HostElement hostElement)
            : this(hostElement.PassThroughNonNull(nameof(hostElement)).HostName, hostElement)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="hostName">Name of the host.</param>
        public UANetworkBrowseNode([NotNull, ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName)
            : this(hostName.PassThroughNonNull(nameof(hostName)), null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="networkBrowseNode">The other UANetworkBrowseNode to copy values from.</param>
        public UANetworkBrowseNode([NotNull] UANetworkBrowseNode networkBrowseNode)
            : this((HostBrowseNode)networkBrowseNode.PassThroughNonNull(nameof(networkBrowseNode)))
        {
            // The chained constructor resets EndpointBrowseType and DiscoveryEndpointDisplay to their
            // defaults, so these values are copied again afterwards to carry over the source node's settings.
            EnableNetworkDiscovery = networkBrowseNode.EnableNetworkDiscovery;
            EndpointBrowseType = networkBrowseNode.EndpointBrowseType;
            DiscoveryEndpointDisplay = networkBrowseNode.DiscoveryEndpointDisplay;
        }

        /// <summary>
        /// Determines whether network endpoint discovery shall be enabled or not.
        /// </summary>
        /// <value>
        /// <b>True</b> if network endpoint discovery shall be enabled;
        /// otherwise <b>false</b>.
        /// </value>
        public bool EnableNetworkDiscovery { get; set; } = true;

        #region Overloaded operators

        /// <summary>
        /// Both operators use the static object.Equals, so two null operands compare equal and a
        /// single null operand compares unequal without throwing.
        /// </summary>
        public static bool operator ==([CanBeNull] UANetworkBrowseNode left, [CanBeNull] UANetworkBrowseNode right) =>
            Equals(left, right);

        public static bool operator !=([CanBeNull] UANetworkBrowseNode left, [CanBeNull] UANetworkBrowseNode right) =>
            !Equals(left, right);

        #endregion Overloaded operators

        #region Protected constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="hostName">Name of the host.</param>
        /// <param name="hostElement">The host element.</param>
        protected UANetworkBrowseNode([NotNull, ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName,
            [CanBeNull] HostElement hostElement) : base(hostName.PassThroughNonNull(nameof(hostName)), hostElement)
        {
            // Every constructor path ends here, so a new node always starts by showing discovery
            // endpoints by address and application name.
            DiscoveryEndpointDisplay = UAEndpointDisplay.UriAndApplicationName;
            EndpointBrowseType = UAEndpointBrowseType.DiscoveryEndpoints;
        }

        #endregion Protected constructors

        #region Public methods

        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime types must match, so an instance of a derived class never equals a
            // plain UANetworkBrowseNode even when all compared values agree.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UANetworkBrowseNode) obj);
        }

        /// <summary>
        /// The hash comes from the base state alone; that is consistent with Equals, because nodes
        /// equal here are also equal in the base and so hash the same.
        /// </summary>
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Prefixing the base text keeps network nodes distinguishable from other host nodes in a
        /// readable label.
        /// </summary>
        public override string ToString() => "Network: " + base.ToString();

        #endregion Public methods

        #region Private and protected methods

        /// <summary>
        /// Clone goes through the copy constructor, so the copy keeps the host, the discovery flag
        /// and the endpoint browse type of this node.
        /// </summary>
        public object Clone() => DeepClone();

        protected bool Equals([NotNull] UANetworkBrowseNode other)
        {
            // The operators reach this method only through Equals(object), which has already ruled
            // out null and a different type.
            Always.RequiresNotNull(other, nameof(other));

            // Equality compares the base state plus EnableNetworkDiscovery only, so two nodes that
            // differ just in the base-level browse settings are unequal, while a differing
            // discovery flag alone also makes them unequal.
            return ReferenceEquals(this, other) || (
                base.Equals(other)
                && (other.EnableNetworkDiscovery == EnableNetworkDiscovery)
            );
        }

        [NotNull]
        private UANetworkBrowseNode DeepClone() => new UANetworkBrowseNode(this);

        #endregion Private and protected methods
    }
}
