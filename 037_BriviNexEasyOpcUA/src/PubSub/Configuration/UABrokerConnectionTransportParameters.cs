using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using MethodBase = System.Reflection.MethodBase;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// Represents the broker specific transport mapping parameters for the PubSub connection.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (_UABrokerConnectionTransportParameters))]
    [ComVisible(true)]
    [Guid("AB3064FE-9C7F-4A8F-BC1D-F928E46D6B67")]
    [Description("Represents the broker specific transport mapping parameters for the PubSub connection.")]
    [TypeConverter(typeof (ThisTypeConverter))]
    [ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UABrokerConnectionTransportParametersControl, " +
        "BriviNex.EasyOpcForms, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", CanChangeReadWrite = true)]
    [DisplayName("OPC UA Broker Connection Transport Parameters")]
    [Designable]
    public class UABrokerConnectionTransportParameters : UAConnectionTransportParameters,
        _UABrokerConnectionTransportParameters
    {
        [UsedImplicitly]
        [NotNull]
        private static readonly Initialize<UABrokerConnectionTransportParameters> InitializeDefault = new();

        [NotNull]
        private string _authenticationProfileUriString;

        [NotNull]
        private string _resourceUriString;

        /// <summary>
        /// Initializes the <see cref="UABrokerConnectionTransportParameters" /> object.
        /// </summary>
        public UABrokerConnectionTransportParameters()
        {
            // Empty strings are the defaults that DefaultValue, Reset and ShouldSerialize all
            // assume.
            _authenticationProfileUriString = string.Empty;
            _resourceUriString = string.Empty;
        }

        /// <summary>
        /// Initializes the <see cref="UABrokerConnectionTransportParameters" /> object, copying all properties from
        /// specified <see cref="UABrokerConnectionTransportParameters" />.
        /// </summary>
        public UABrokerConnectionTransportParameters([NotNull] UABrokerConnectionTransportParameters brokerConnectionTransportParameters)
            : base((UAConnectionTransportParameters)Always.PassThroughNonNull(brokerConnectionTransportParameters, nameof(brokerConnectionTransportParameters)))
        {
            // Copying through the public getters gives the same non-null strings; strings are
            // immutable, so sharing them still makes an independent copy.
            _authenticationProfileUriString = brokerConnectionTransportParameters.AuthenticationProfileUriString;
            _resourceUriString = brokerConnectionTransportParameters.ResourceUriString;
        }

        /// <summary>
        /// Initializes the <see cref="UABrokerConnectionTransportParameters" /> object, copying base properties from
        /// specified <see cref="UAConnectionTransportParameters" />, and using defaults for extending properties.
        /// </summary>
        public UABrokerConnectionTransportParameters([NotNull] UAConnectionTransportParameters connectionTransportParameters)
            : base(Always.PassThroughNonNull(connectionTransportParameters, nameof(connectionTransportParameters)))
        {
            // Only the base properties come from the argument; the broker-specific ones start at
            // their empty defaults.
            _authenticationProfileUriString = string.Empty;
            _resourceUriString = string.Empty;
        }

        /// <summary>
        /// Initializes the <see cref="UABrokerConnectionTransportParameters" /> object, taking the values from SDK
        /// Connection structure.
        /// </summary>
        /// <param name="sdkBrokerConnectionTransportData">
        /// SDK Connection structure to copy values from.
        /// </param>
        /// <param name="sdkNamespaceTable">
        /// Namespace table.
        /// </param>
        internal UABrokerConnectionTransportParameters(
            [NotNull] BrokerConnectionTransportDataType sdkBrokerConnectionTransportData, [NotNull] StringTable sdkNamespaceTable)
            : base(Check.PassThroughNonNull(sdkBrokerConnectionTransportData, nameof(sdkBrokerConnectionTransportData)),
                Check.PassThroughNonNull(sdkNamespaceTable, nameof(sdkNamespaceTable)))
        {
            // The broker structure can carry null URIs; null is mapped to the empty string so both
            // fields always keep their non-null invariant.
            _authenticationProfileUriString = sdkBrokerConnectionTransportData.AuthenticationProfileUri ?? string.Empty;
            _resourceUriString = sdkBrokerConnectionTransportData.ResourceUri ?? string.Empty;
        }

        /// <summary>
        /// Contains default values of all properties.
        /// </summary>
        [NotNull]
        public static UABrokerConnectionTransportParameters Default => InitializeDefault.Value;

        /// <summary>
        /// Overload of the "==" operator
        /// </summary>
        public static bool operator ==([CanBeNull] UABrokerConnectionTransportParameters left, [CanBeNull] UABrokerConnectionTransportParameters right)
        {
            // Uses static object.Equals, which handles null on either side before calling the
            // virtual Equals.
            return Equals(left, right);
        }

        /// <summary>
        /// Overload of the "!=" operator
        /// </summary>
        public static bool operator !=([CanBeNull] UABrokerConnectionTransportParameters left, [CanBeNull] UABrokerConnectionTransportParameters right)
        {
            return (!Equals(left, right));
        }

        /// <summary>
        /// Allows the selection of the authentication protocol used by the transport implementation.
        /// </summary>
        [CanBeNull]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(false)]
        [DisplayName("Authentication Profile URI")]
        [Description("Allows the selection of the authentication protocol used by the transport implementation. A URI.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Uri AuthenticationProfileUri
        {
            // The URI is rebuilt from the stored string on every read, so an empty or unparsable
            // string yields whatever SafeCreate returns instead of an exception.
            get { return (UriUtilities.SafeCreate(_authenticationProfileUriString)); }
            set
            {
                // Assigning null is ignored rather than rejected, so the stored string keeps its
                // previous value; use AuthenticationProfileUriString or
                // ResetAuthenticationProfileUri to clear it.
                if (value != null)
                    _authenticationProfileUriString = value.OriginalString;
            }
        }

        /// <summary>
        /// Allows the selection of the authentication protocol used by the transport implementation.
        /// </summary>
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [DisplayName("Authentication Profile URI String")]
        [Description("Allows the selection of the authentication protocol used by the transport implementation. A URI string.")]
        [DefaultValue("")]
        public string AuthenticationProfileUriString
        {
            get { return (_authenticationProfileUriString); }
            set
            {
                _authenticationProfileUriString = Always.PassThroughNonNull(value, nameof(value));
            }
        }

        /// <summary>
        /// URI of the configured key to use for authenticating access to the specified queue.
        /// </summary>
        [CanBeNull]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(false)]
        [DisplayName("Resource URI")]
        [Description("URI of the configured key to use for authenticating access to the specified queue.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Uri ResourceUri
        {
            // Parsed on each read from the stored string; the string, not the Uri, is the state
            // that is compared, hashed and serialized.
            get { return (UriUtilities.SafeCreate(_resourceUriString)); }
            set
            {
                // As with AuthenticationProfileUri, null leaves the stored resource string
                // unchanged; clearing goes through ResourceUriString or ResetResourceUri.
                if (value != null)
                    _resourceUriString = value.OriginalString;
            }
        }

        /// <summary>
        /// URI of the configured key to use for authenticating access to the specified queue.
        /// </summary>
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [DisplayName("Resource URI String")]
        [Description("URI string of the configured key to use for authenticating access to the specified queue.")]
        [DefaultValue("")]
        public string ResourceUriString
        {
            get { return (_resourceUriString); }
            set
            {
                _resourceUriString = Always.PassThroughNonNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return (false);
            if (ReferenceEquals(this, obj))
                return (true);
            // An exact type match is required, so a derived instance never equals a base instance
            // even when the shared fields agree, keeping equality symmetric.
            if (obj.GetType() != GetType())
                return (false);
            return Equals((UABrokerConnectionTransportParameters)obj);
        }

        /// <summary>
        /// Returns the hash code of the current object.
        /// </summary>
        public override int GetHashCode()
        {
            // Fields are combined with the multiplier 397 and XOR in the same order Equals checks
            // them; each field added to Equals must be folded in here too.
            return (((base.GetHashCode() * 397) ^
                     _authenticationProfileUriString.GetHashCode()) * 397) ^
                    _resourceUriString.GetHashCode();
        }

        // ReSharper disable once ArrangeModifiersOrder
        /// <summary>
        /// Creates a copy (or "clone") of the current object.
        /// </summary>
        public override object Clone()
        {
            return (DeepClone());
        }

        /// <summary>
        /// The COM display text is the same as ToString.
        /// </summary>
        string _UABrokerConnectionTransportParameters.DisplayString => ToString();

        [IgnoreDataMember]
        string _UABrokerConnectionTransportParameters.StandardName
        {
            // The value is forwarded to the _Parameters interface implementation so both
            // interfaces share one name.
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        string _UABrokerConnectionTransportParameters.AuthenticationProfileUriString
        {
            get { return AuthenticationProfileUriString; }
            // COM clients may pass null, which would make the public setter throw; it is turned
            // into the empty default instead.
            set { AuthenticationProfileUriString = value ?? ""; }
        }

        string _UABrokerConnectionTransportParameters.ResourceUriString
        {
            get { return ResourceUriString; }
            // Same null-to-empty mapping as the authentication profile string, so COM callers
            // cannot trip the non-null check.
            set { ResourceUriString = value ?? ""; }
        }

        Type _UABrokerConnectionTransportParameters.GetType()
        {
            return GetType();
        }

        /// <summary>
        /// Determines whether the current object is equal to the specified object.
        /// </summary>
        /// <param name="other">
        /// The object to compare with the current object.
        /// </param>
        protected bool Equals([NotNull] UABrokerConnectionTransportParameters other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // The strings are compared ordinally and case-sensitively, so URIs differing only in
            // letter case count as different; GetHashCode must use the same two fields.
            return (base.Equals(other) &&
                    string.Equals(_authenticationProfileUriString, other._authenticationProfileUriString) &&
                    string.Equals(_resourceUriString, other._resourceUriString));
        }

        /// <summary>
        /// XML namespace, determined from a data contract.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            // ReSharper disable once ImpureMethodCallOnReadonlyValueField
            get { return (ObjectUtilities.DataContractStaticNamespace(this)); }
        }

        [NotNull]
        private UABrokerConnectionTransportParameters DeepClone()
        {
            // The copy constructor copies both the base and the broker fields, so Clone returns an
            // equal object of this exact type.
            return new UABrokerConnectionTransportParameters(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {

        }

        /// <summary>
        /// Called by IXmlSerializable member methods to read just the element from the underlying reader.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            // The base part comes first because it is also written first in WriteXmlElement.
            base.ReadXmlElement(reader);
            // Elements are read in the order they are written below; a missing element falls back
            // to the empty default, matching what the writer leaves out.
            AuthenticationProfileUriString = reader.ReadElementContentAsStringWithDefault("AuthenticationProfileUriString", XmlNs, "");
            ResourceUriString = reader.ReadElementContentAsStringWithDefault("ResourceUriString", XmlNs, "");
        }

        /// <summary>
        /// Called by IXmlSerializable member methods to write just the element to the underlying reader.
        /// </summary>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);
            // The default empty value is passed so a field equal to it is written as the default;
            // any reordering here must also be made in ReadXmlElement.
            writer.WriteElementStringWithDefault("AuthenticationProfileUriString", XmlNs, AuthenticationProfileUriString, "");
            writer.WriteElementStringWithDefault("ResourceUriString", XmlNs, ResourceUriString, "");
        }

        // -----------

        private void ResetAuthenticationProfileUri()
        {
            // Resets through the string property, since the Uri setter would ignore null.
            AuthenticationProfileUriString = "";
        }

        private bool ShouldSerializeAuthenticationProfileUri()
        {
            // Designers persist the Uri property only when a string is set; an empty string counts
            // as the default.
            return !string.IsNullOrEmpty(AuthenticationProfileUriString);
        }

        private void ResetResourceUri()
        {
            ResourceUriString = "";
        }

        private bool ShouldSerializeResourceUri()
        {
            return !string.IsNullOrEmpty(ResourceUriString);
        }

        private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
        {
            /// <summary>
            /// Gives designers an expandable view and a way to emit code through the parameterless
            /// constructor.
            /// </summary>
            public ThisTypeConverter()
                : base(new ExpandableObjectConverter(), typeof(UABrokerConnectionTransportParameters))
            { }
        }

    }
}
