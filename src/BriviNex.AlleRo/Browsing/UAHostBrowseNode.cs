/*
 * Represents a host in an OPC-UA browse tree, adding a collection of pre-listed discovery elements
 * and a switch for local discovery to the host name and host element passed to the base node.
 * Every public constructor ends in the protected one, which sets URI-and-application-name display
 * and discovery-endpoint browsing as defaults. The copy constructor then overwrites those defaults
 * with the source's values and gives the copy its own collection instance; Clone returns such a
 * copy. Equality first requires the exact same runtime type and then defers to the base node's
 * comparison, and the hash code is also the base's.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Discovery;

using BriviNex.EasyOpc.UA.Browsing.Internal;

namespace BriviNex.EasyOpc.UA.Browsing
{
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UAHostBrowseNode : UALdsBrowseNode, ICloneable
    {
        #region Public Constructors

        /// <summary>
        /// Host name and element come from a plain host node; the element is passed on as is and
        /// may be null.
        /// </summary>
        public UAHostBrowseNode([NotNull] HostBrowseNode hostBrowseNode)
            : this(
            Always.PassThroughNonNull(hostBrowseNode, "hostBrowseNode").HostName,
            hostBrowseNode.HostElement
            )
        {
        }

        public UAHostBrowseNode([NotNull] HostElement hostElement)
            : this(
            Always.PassThroughNonNull(hostElement, "hostElement").HostName,
            hostElement
            )
        {
        }

        /// <summary>
        /// A host given only by name passes no host element to the base.
        /// </summary>
        public UAHostBrowseNode([NotNull] string hostName)
            : this(
            Always.PassThroughNonNull(hostName, "hostName"),
            null)
        {
        }

        /// <summary>
        /// The cast selects the HostBrowseNode overload, so base state is taken from the source
        /// before the UA-specific members below are copied.
        /// </summary>
        public UAHostBrowseNode([NotNull] UAHostBrowseNode uaHostBrowseNode)
            : this((HostBrowseNode) Always.PassThroughNonNull(uaHostBrowseNode, "uaHostBrowseNode"))
        {
            // The copy gets its own collection instance, constructed from the source's, rather
            // than sharing the reference.
            DiscoveryElementCollection =
                new UADiscoveryElementCollection(uaHostBrowseNode.DiscoveryElementCollection);
            EnableLocalDiscovery = uaHostBrowseNode.EnableLocalDiscovery;
            EndpointBrowseType = uaHostBrowseNode.EndpointBrowseType;
            // These assignments overwrite the defaults that the protected constructor set during
            // chaining.
            DiscoveryEndpointDisplay = uaHostBrowseNode.DiscoveryEndpointDisplay;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Starts empty; browsing turns each element into a node listed before any servers found by
        /// local discovery.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UADiscoveryElementCollection DiscoveryElementCollection { get; set; }
            = new UADiscoveryElementCollection();

        /// <summary>
        /// When true, which is the default, browsing the host also asks it for its local servers,
        /// unless the host's IsAny is set.
        /// </summary>
        public bool EnableLocalDiscovery { get; set; } = true;

        #endregion

        #region Protected Constructors

        protected UAHostBrowseNode([NotNull] string hostName,
            [CanBeNull] HostElement hostElement)
            : base(Always.PassThroughNonNull(hostName, "hostName"), hostElement)
        {
            // These defaults differ from the UriAndProfileSpecifier display used by application
            // nodes.
            DiscoveryEndpointDisplay = UAEndpointDisplay.UriAndApplicationName;
            EndpointBrowseType = UAEndpointBrowseType.DiscoveryEndpoints;
        }

        #endregion

        #region Public Methods

        public object Clone()
        {
            // The copy constructor does the work, so a clone has its own collection instance and
            // the same flags.
            return DeepClone();
        }

        #endregion

        #region Overridable Methods

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check keeps equality symmetric between this class and any subclass.
            if (obj.GetType() != GetType()) return false;
            return Equals((UAHostBrowseNode) obj);
        }

        public override int GetHashCode()
        {
            // Equality also defers to the base, so equal nodes get equal hashes.
            return base.GetHashCode();
        }

        #endregion

        #region Operator Overloading

        public static bool operator ==([CanBeNull] UAHostBrowseNode left, [CanBeNull] UAHostBrowseNode right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UAHostBrowseNode left, [CanBeNull] UAHostBrowseNode right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Auxiliary Methods

        protected bool Equals([NotNull] UAHostBrowseNode other)
        {
            Always.RequiresNotNull(other, "other");

            if (ReferenceEquals(this, other)) return true;
            // The members declared here are not compared in this method; the outcome rests on the
            // base comparison.
            return base.Equals(other);
        }

        [NotNull]
        private UAHostBrowseNode DeepClone()
        {
            return new UAHostBrowseNode(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
