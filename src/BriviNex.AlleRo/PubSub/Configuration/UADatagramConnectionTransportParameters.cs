/*
 * Holds the datagram transport settings of a PubSub connection: the base connection transport
 * state plus one discovery network address, which is never null. That address has two property
 * views. DiscoveryNetworkAddress is what gets persisted. DiscoveryResourceAddress is a typed view
 * of the same field, used only when the address is a ResourceAddress. Equality, hashing, copying
 * and XML all include the address next to the base state, and the XML element order comes from
 * ReadXmlElement and WriteXmlElement chaining to the base first. Default comes from a static field
 * instead of a new object on each get.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    // ReSharper disable RedundantDefaultMemberInitializer

    #region Class

    /// <include file='CommonInclude.xml' path='doc/remarks/remark[@value = "UADatagramConnectionTransportParameters"]/*' />
    [Serializable]
    [Designable]
    [ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UADatagramConnectionTransportParametersControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", CanChangeReadWrite = true)]
    [Description("Represents the configuration parameters for the datagram transport protocol specific settings of " +
        "PubSub connections.")]
    [DisplayName("OPC UA Datagram Connection Transport Parameters")]
    [Guid("43CFB687-BF0C-400E-8A2E-1E490140AE36")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UADatagramConnectionTransportParameters))]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ThisTypeConverter))]
    [ComVisible(true)]
    public class UADatagramConnectionTransportParameters : UAConnectionTransportParameters,
        ComTypes._UADatagramConnectionTransportParameters
    {
        #region Private Types

        /// <summary>
        /// Gives designers an ExpandableObjectConverter for this type so the address can be
        /// expanded in a property grid.
        /// </summary>
        private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
        {
            public ThisTypeConverter()
                : base(new ExpandableObjectConverter(), typeof(UADatagramConnectionTransportParameters))
            {
            }
        }
        #endregion

        #region Construction

        /// <summary>
        /// Chains to the address constructor with ResourceAddress.Null, so the no-argument instance
        /// starts with that placeholder and never with null.
        /// </summary>
        public UADatagramConnectionTransportParameters()
            : this(ResourceAddress.Null)
        {
            // do nothing
        }

        /// <summary>
        /// The null check runs before the assignment, so the field can never hold null.
        /// </summary>
        public UADatagramConnectionTransportParameters([NotNull] NetworkAddress discoveryNetworkAddress)
        {
            Always.RequiresNotNull(discoveryNetworkAddress);

            _discoveryNetworkAddress = discoveryNetworkAddress;
        }

        /// <summary>
        /// The base type has no discovery address, so the copy starts with ResourceAddress.Null.
        /// </summary>
        public UADatagramConnectionTransportParameters([NotNull] UAConnectionTransportParameters connectionTransportParameters)
            : base(Always.PassThroughNonNull(connectionTransportParameters))
        {
            _discoveryNetworkAddress = ResourceAddress.Null;
        }

        public UADatagramConnectionTransportParameters([NotNull] UADatagramConnectionTransportParameters datagramConnectionTransportParameters)
            : base(Always.PassThroughNonNull(datagramConnectionTransportParameters))
        {
            // Clones the address with TypedClone, so changing the copy's address object does not
            // change the source.
            _discoveryNetworkAddress = datagramConnectionTransportParameters.DiscoveryNetworkAddress.TypedClone();
        }
        #endregion

        #region API

        /// <summary>
        /// Unlike the base classes, which build a new object on each get, this reads from the
        /// static InitializeDefault, whose factory calls the parameterless constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UADatagramConnectionTransportParameters Default => InitializeDefault.Value;

        // ReSharper disable PossibleUnintendedReferenceComparison
        public static bool operator ==([CanBeNull]UADatagramConnectionTransportParameters left,
            [CanBeNull]UADatagramConnectionTransportParameters right)
        {
            // The static object.Equals handles nulls and then calls the override, which also
            // compares the discovery address.
            return Equals(left, right);
        }
        public static bool operator !=([CanBeNull]UADatagramConnectionTransportParameters left,
            [CanBeNull]UADatagramConnectionTransportParameters right)
        {
            return !Equals(left, right);
        }
        [Description("Contains the network address information used for the discovery probe and " +
            "announcement messages.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Discovery Network Address")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public NetworkAddress DiscoveryNetworkAddress
        {
            // Both property views read this one field, so setting either changes both.
            get => _discoveryNetworkAddress;
            set
            {
                Always.RequiresNotNull(value);
                _discoveryNetworkAddress = value;
            }
        }

        /// <summary>
        /// Hidden from designer serialization and marked XmlIgnore, so this view is never persisted
        /// on its own. Only DiscoveryNetworkAddress is saved.
        /// </summary>
        [Description("Contains the network address information used for the discovery probe and " +
            "announcement messages.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Discovery Resource Address")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public ResourceAddress DiscoveryResourceAddress
        {
            // ReSharper disable ExplicitCallerInfoArgument
            get => _discoveryNetworkAddress as ResourceAddress;
            // ReSharper restore ExplicitCallerInfoArgument
            set
            {
                // A null value is ignored instead of rejected, and so is the instance already
                // held, which avoids a needless reassignment.
                if (value != null && !ReferenceEquals(value, DiscoveryResourceAddress))
                    _discoveryNetworkAddress = value;
            }
        }
        // ReSharper restore PossibleUnintendedReferenceComparison
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // ReSharper disable once PossibleUnintendedReferenceComparison
            if (ReferenceEquals(this, obj))
                return true;

            // An exact runtime type match is required, so only two datagram parameter objects of
            // the same class compare their addresses.
            if (obj.GetType() != this.GetType())
                return false;

            return Equals((UADatagramConnectionTransportParameters) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiply wrap on overflow. For example, a base hash of 1 and
                // an address hash of 5 give 1*397 = 397, and 397 XOR 5 = 392.
                return (base.GetHashCode() * 397) ^ _discoveryNetworkAddress.GetHashCode();
            }
        }

        public override object Clone()
        {
            return DeepClone();
        }
        #endregion

        #region ComTypes._UADatagramConnectionTransportParameters
        #region ComTypes._UADatagramConnectionTransportParameters implementation

// ReSharper disable ExplicitCallerInfoArgument
// ReSharper disable InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADatagramConnectionTransportParameters.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string ComTypes._UADatagramConnectionTransportParameters.StandardName
        {
            get => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName;
            set => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        BriviNex.BaseLib.Networking.ComTypes._NetworkAddress ComTypes._UADatagramConnectionTransportParameters.DiscoveryNetworkAddress
        {
            get => DiscoveryNetworkAddress;
            // The cast needs a .NET NetworkAddress behind the COM interface; any other
            // implementation fails the cast before the setter's null check.
            set => DiscoveryNetworkAddress = (NetworkAddress)
                            Always.PassThroughNonNull(value);
        }

        System.Type ComTypes._UADatagramConnectionTransportParameters.GetType() => base.GetType();

// ReSharper restore InconsistentNaming
// ReSharper restore ExplicitCallerInfoArgument
        #endregion
        #endregion
        #region Protected Methods

        protected bool Equals([NotNull] UADatagramConnectionTransportParameters other)
        {
            Always.RequiresNotNull(other);

            // Checks the base state first and only then compares the addresses by value through
            // their Equals.
            return
                base.Equals(other) && _discoveryNetworkAddress.Equals(other._discoveryNetworkAddress);
        }
        #endregion

        #region XML

        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader);

            // Reads the base elements first, in the same order WriteXmlElement writes them, then
            // the address element. Changing the order on one side only would break round-trips.
            base.ReadXmlElement(reader);
            // Goes through the property setter, so a missing or null address is rejected, not
            // stored.
            DiscoveryNetworkAddress = reader.PolymorphicDeserializeNotNull<NetworkAddress>(
                "DiscoveryNetworkAddress", XmlNs);
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer);

            base.WriteXmlElement(writer);
            // Writes the address polymorphically, so the concrete address subtype can be rebuilt
            // on read.
            writer.PolymorphicSerialize("DiscoveryNetworkAddress", XmlNs, DiscoveryNetworkAddress);
        }
        #endregion

        #region Private Properties

        /// <summary>
        /// Uses the data contract namespace of this type for the address element on both read and
        /// write, so the two sides match.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UADatagramConnectionTransportParameters>(this);
        #endregion
        #region Private Methods

        [NotNull]
        private UADatagramConnectionTransportParameters DeepClone()
        {
            return new UADatagramConnectionTransportParameters(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion

        #region Property Serialization

        /// <summary>
        /// By the ComponentModel naming pattern, designers call this to reset the property, which
        /// puts back the constructor's placeholder.
        /// </summary>
        private void ResetDiscoveryNetworkAddress()
        {
            DiscoveryNetworkAddress = ResourceAddress.Null;
        }

        /// <summary>
        /// Tells designers to persist the address only when it differs from the
        /// ResourceAddress.Null placeholder.
        /// </summary>
        private bool ShouldSerializeDiscoveryNetworkAddress()
        {
            return DiscoveryNetworkAddress != ResourceAddress.Null;
        }

        /// <summary>
        /// Resets the same field through the typed view, giving the same result as
        /// ResetDiscoveryNetworkAddress.
        /// </summary>
        private void ResetDiscoveryResourceAddress()
        {
            DiscoveryResourceAddress = ResourceAddress.Null;
        }

        private bool ShouldSerializeDiscoveryResourceAddress()
        {
            return DiscoveryResourceAddress != ResourceAddress.Null;
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// Set by every constructor and guarded by both setters, so it is never null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private NetworkAddress _discoveryNetworkAddress;

        /// <summary>
        /// The factory calls the parameterless constructor, so the Default value holds the
        /// ResourceAddress.Null placeholder.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Initialize<UADatagramConnectionTransportParameters> InitializeDefault =
            new Initialize<UADatagramConnectionTransportParameters>(
                () => new UADatagramConnectionTransportParameters());
        #endregion
    }

    // ReSharper restore RedundantDefaultMemberInitializer
    #endregion
}
