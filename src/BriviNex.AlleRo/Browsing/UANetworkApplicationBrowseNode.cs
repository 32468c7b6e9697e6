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
    /// OPC-UA network application browse node.
    /// </summary>
    /// <seealso cref="UALocalApplicationBrowseNode"/>
    /// <seealso cref="UAApplicationBrowseNode"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable(false)]
    [Facet("BriviNex.EasyOpc.UA.Forms.Internal.UANetworkApplicationBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UANetworkApplicationBrowseNode: UAApplicationBrowseNode, ICloneable
    {
        /// <summary>
        /// Creates a new instance of the OPC-UA network application browse node.
        /// </summary>
        /// <param name="discoveryElement">
        /// Element information to use for constructing this browse node.
        /// </param>
        public UANetworkApplicationBrowseNode([NotNull] UADiscoveryElement discoveryElement) :
            this(Always.PassThroughNonNull(discoveryElement, nameof(discoveryElement)).ApplicationOrServerName,
            Always.PassThroughNonNull(discoveryElement, nameof(discoveryElement)))
        {
        }

        /// <summary>
        /// Creates a new instance of the OPC-UA network application browse node, cloning an existing one.
        /// </summary>
        /// <param name="networkApplicationBrowseNode">
        /// Existing browse node to clone.
        /// </param>
        public UANetworkApplicationBrowseNode([NotNull] UANetworkApplicationBrowseNode networkApplicationBrowseNode) :
            this(Always.PassThroughNonNull(networkApplicationBrowseNode, nameof(networkApplicationBrowseNode)).ApplicationOrServerName,
                Always.PassThroughNonNull(networkApplicationBrowseNode, nameof(networkApplicationBrowseNode)).DiscoveryElement == null ?
                    null :
                    new UADiscoveryElement(Always.PassThroughNonNull(networkApplicationBrowseNode, nameof(networkApplicationBrowseNode)).DiscoveryElement))
        {
            // The chained constructor has already set the default display. This assignment runs
            // after it, so the clone keeps the source's setting.
            DiscoveryEndpointDisplay = networkApplicationBrowseNode.DiscoveryEndpointDisplay;
        }

        /// <summary>
        /// Creates a new instance of the OPC-UA network application browse node.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// Endpoint descriptor of the OPC-UA server whose application instances should be browsed.
        /// </param>
        public UANetworkApplicationBrowseNode([NotNull] string endpointDescriptor) :
            this(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), null)
        {
        }

        /// <summary>
        /// Creates a new instance of the OPC-UA network application browse node.
        /// </summary>
        /// <param name="applicationOrServerName">
        /// Name of the application or server, as returned by the discovery service.
        /// </param>
        /// <param name="discoveryElement">
        /// Element information to use for constructing this browse node.
        /// </param>
        public UANetworkApplicationBrowseNode([NotNull] string applicationOrServerName,
            [CanBeNull] UADiscoveryElement discoveryElement) :
            base(discoveryElement)
        {
            // This check runs only after base(discoveryElement) has finished. The string
            // constructor rejects a null name earlier, but a null ApplicationOrServerName read
            // from a discovery element is first caught here.
            Always.RequiresNotNull(applicationOrServerName, nameof(applicationOrServerName));

            _applicationOrServerName = applicationOrServerName;
            DiscoveryEndpointDisplay = UAEndpointDisplay.UriAndProfileSpecifier;
        }

        /// <summary>
        /// ==-operator overload.
        /// </summary>
        /// <returns>
        /// true when the left operand is equal to the right operand.
        /// </returns>
        public static bool operator ==(
            [CanBeNull] UANetworkApplicationBrowseNode left,
            [CanBeNull] UANetworkApplicationBrowseNode right)
        {
            // This call binds to the static object.Equals(object, object). Two nulls give true and
            // one null gives false. Otherwise the virtual Equals(object) decides, so the operator
            // never calls itself.
            return (Equals(left, right));
        }

        /// <summary>
        /// !=-operator overload.
        /// </summary>
        /// <returns>
        /// true when the left operand is not equal to the right operand.
        /// </returns>
        public static bool operator !=(
            [CanBeNull] UANetworkApplicationBrowseNode left,
            [CanBeNull] UANetworkApplicationBrowseNode right)
        {
            return (!Equals(left, right));
        }

        /// <summary>
        /// Name of the application or server, as returned by the discovery service.
        /// </summary>
        /// <seealso cref="UAApplicationBrowseNode.DiscoveryElement"/>
        [NotNull]
        public string ApplicationOrServerName
        {
            get { return _applicationOrServerName; }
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
            // obj is typed object, so this is a reference check and does not reach the overloaded
            // operator.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Types must match exactly, so a derived instance never equals a base instance and
            // Equals stays symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UANetworkApplicationBrowseNode) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Only the base part and the name go into the hash, and both also decide Equals, so
            // equal nodes hash alike. The name is never null after construction, and the trailing
            // ^ 0 leaves the value unchanged.
            return
                (base.GetHashCode() ^
                ApplicationOrServerName.GetHashCode() ^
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
            return ApplicationOrServerName;
        }

        /// <summary>
        /// The field is readonly, so the name and its share of the hash stay fixed for the node's
        /// lifetime.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _applicationOrServerName;

        /// <summary>
        /// Determines whether two instances of this type are equal.
        /// </summary>
        protected
            bool Equals([NotNull] UANetworkApplicationBrowseNode other)
        {
            // Equals(object) has already filtered out null and foreign types. Only derived classes
            // calling this overload directly can trip the check.
            Always.RequiresNotNull(other, nameof(other));

            if (ReferenceEquals(this, other))
                return true;

            // The trailing 0 == 0 is always true and only closes the chain of conditions.
            return (
                base.Equals(other) &&
                other.ApplicationOrServerName == ApplicationOrServerName &&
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
            UANetworkApplicationBrowseNode DeepClone()
        {
            // The copying constructor builds a new discovery element from the source's, so the
            // clone does not share that instance. A null element stays null.
            return new UANetworkApplicationBrowseNode(this);
        }

        [UsedImplicitly]
        private
            void ObjectInvariant()
        {
        }
    }
}
