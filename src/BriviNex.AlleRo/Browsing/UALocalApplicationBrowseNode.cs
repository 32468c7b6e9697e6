using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Discovery;

using BriviNex.EasyOpc.UA.Browsing.Internal;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    /// OPC-UA local application browse node.
    /// </summary>
    /// <seealso cref="UANetworkApplicationBrowseNode"/>
    /// <seealso cref="UAApplicationBrowseNode"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable(false)]
    [Facet("BriviNex.EasyOpc.UA.Forms.Internal.UALocalApplicationBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UALocalApplicationBrowseNode: UAApplicationBrowseNode, ICloneable
    {
        /// <summary>
        /// Creates a new instance of the OPC-UA local application browse node.
        /// </summary>
        /// <param name="discoveryElement">
        /// Element information to use for constructing this browse node.
        /// </param>
        public UALocalApplicationBrowseNode([NotNull] UADiscoveryElement discoveryElement) :
            this(Always.PassThroughNonNull(discoveryElement, nameof(discoveryElement)).ApplicationUriString,
            Always.PassThroughNonNull(discoveryElement, nameof(discoveryElement)))
        {
        }

        /// <summary>
        /// Creates a new instance of the OPC-UA local application browse node, cloning an existing one.
        /// </summary>
        /// <param name="localApplicationBrowseNode">
        /// Existing browse node to clone.
        /// </param>
        public UALocalApplicationBrowseNode([NotNull] UALocalApplicationBrowseNode localApplicationBrowseNode) :
            this(Always.PassThroughNonNull(localApplicationBrowseNode, nameof(localApplicationBrowseNode)).ApplicationUriString,
            Always.PassThroughNonNull(localApplicationBrowseNode, nameof(localApplicationBrowseNode)).DiscoveryElement == null ?
                null :
                new UADiscoveryElement(Always.PassThroughNonNull(localApplicationBrowseNode, nameof(localApplicationBrowseNode)).DiscoveryElement))
        {
            // The chained constructor set defaults for these three properties, and they are
            // overwritten here with the source's values. SessionEndpointDisplay and
            // EndpointBrowseType take part in Equals, so leaving them out would make a clone
            // unequal to its source.
            DiscoveryEndpointDisplay = localApplicationBrowseNode.DiscoveryEndpointDisplay;
            SessionEndpointDisplay = localApplicationBrowseNode.SessionEndpointDisplay;
            EndpointBrowseType = localApplicationBrowseNode.EndpointBrowseType;
        }

        /// <summary>
        /// Creates a new instance of the OPC-UA local application browse node.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// Endpoint descriptor of the OPC-UA server whose application instances should be browsed.
        /// </param>
        public UALocalApplicationBrowseNode([NotNull] string endpointDescriptor) :
            this(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), null)
        {
        }

        /// <summary>
        /// Creates a new instance of the OPC-UA local application browse node.
        /// </summary>
        /// <param name="applicationUriString">
        /// Application URI string, as returned by the discovery service.
        /// </param>
        /// <param name="discoveryElement">
        /// Element information to use for constructing this browse node.
        /// </param>
        public UALocalApplicationBrowseNode([NotNull] string applicationUriString, [CanBeNull] UADiscoveryElement discoveryElement) :
            base(discoveryElement)
        {
            // This check runs only after base(discoveryElement) has finished. A null
            // ApplicationUriString read from a discovery element is first rejected here.
            Always.RequiresNotNull(applicationUriString, nameof(applicationUriString));

            _applicationUriString = applicationUriString;
            // These are the defaults for a new node. The copying constructor overwrites all three
            // afterwards.
            DiscoveryEndpointDisplay = UAEndpointDisplay.UriAndProfileSpecifier;
            SessionEndpointDisplay = UAEndpointDisplay.SchemeAndProfileSpecifier;
            EndpointBrowseType = UAEndpointBrowseType.DiscoveryEndpoints;
        }

        /// <summary>
        /// Application URI string, as returned by the discovery service.
        /// </summary>
        /// <seealso cref="UAApplicationBrowseNode.DiscoveryElement"/>
        [NotNull]
        public string ApplicationUriString
        {
            get { return _applicationUriString; }
        }

        /// <summary>
        /// Type of endpoint browse mode.
        /// </summary>
        /// <seealso cref="UAApplicationBrowseNode.DiscoveryElement"/>
        public UAEndpointBrowseType EndpointBrowseType { get; set; }

        /// <summary>
        /// Session endpoint display specifier.
        /// </summary>
        public UAEndpointDisplay SessionEndpointDisplay { get; set; }

        /// <summary>
        /// ==-operator overload.
        /// </summary>
        /// <returns>
        /// true when the left operand is equal to the right operand.
        /// </returns>
        public static bool operator ==(
            [CanBeNull] UALocalApplicationBrowseNode left,
            [CanBeNull] UALocalApplicationBrowseNode right)
        {
            // This call binds to the static object.Equals(object, object), which handles nulls and
            // otherwise calls the virtual Equals(object), so the operator does not recurse.
            return (Equals(left, right));
        }

        /// <summary>
        /// !=-operator overload.
        /// </summary>
        /// <returns>
        /// true when the left operand is not equal to the right operand.
        /// </returns>
        public static bool operator !=(
            [CanBeNull] UALocalApplicationBrowseNode left,
            [CanBeNull] UALocalApplicationBrowseNode right)
        {
            return (!Equals(left, right));
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // obj is typed object, so this is a reference check and the overloaded operator is not
            // used.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Types must match exactly, so a derived instance never equals a base instance and
            // Equals stays symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UALocalApplicationBrowseNode) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // SessionEndpointDisplay and EndpointBrowseType are compared in Equals but left out of
            // the hash. Equal nodes still hash alike, and changing those settable properties does
            // not change a node's hash.
            return
                (base.GetHashCode() ^
                ApplicationUriString.GetHashCode() ^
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
            return ApplicationUriString;
        }

        /// <summary>
        /// The field is readonly, so the URI and its share of the hash never change after
        /// construction.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _applicationUriString;

        /// <summary>
        /// Determines whether two instances of this type are equal.
        /// </summary>
        protected
            bool Equals([NotNull] UALocalApplicationBrowseNode other)
        {
            // Equals(object) has already filtered out null and foreign types. Only derived classes
            // calling this overload directly can trip the check.
            Always.RequiresNotNull(other, nameof(other));

            if (ReferenceEquals(this, other))
                return true;

            // Beyond the base part, only the URI, SessionEndpointDisplay and EndpointBrowseType
            // are compared. The trailing 0 == 0 is always true.
            return (
                base.Equals(other) &&
                    other.ApplicationUriString == ApplicationUriString &&
                other.SessionEndpointDisplay == SessionEndpointDisplay &&
                other.EndpointBrowseType == EndpointBrowseType &&
                0 == 0);
        }

        /// <summary>
        /// Clones the instance.
        /// </summary>
        /// <returns>
        /// Clone of the instance.
        /// </returns>
        public
            object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Clones the instance.
        /// </summary>
        /// <returns>
        /// Clone of the instance.
        /// </returns>
        [NotNull]
        private
            UALocalApplicationBrowseNode DeepClone()
        {
            // The copying constructor builds a new discovery element from the source's, so the
            // clone does not share it. A null element stays null.
            return new UALocalApplicationBrowseNode(this);
        }

        [UsedImplicitly]
        private
            void ObjectInvariant()
        {
        }
    }
}
