using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Engine.ComTypes;


namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Contains parameters that determine which certificates are accepted.
    /// </summary>
    [Serializable]
    [Description("Contains parameters that determine which certificates are accepted.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [ComDefaultInterface(typeof(_UACertificateAcceptancePolicy))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("2CBA7587-F230-4655-88A8-D14C05F3E470")]
    [ComVisible(true)]
    [KnownType(typeof(StringCollection))]

    // testing
    [Instances(typeof(UACertificateAcceptancePolicy))]
    [Instances("BriviNex.EasyOpcFactory.UA.UACertificateAcceptancePolicyInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]

    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]

    public sealed partial class UACertificateAcceptancePolicy: Parameters, _UACertificateAcceptancePolicy
    {
        #region Default values for instance properties

        #region Default value for #AcceptAnyCertificate

        /// <summary>
        /// Default value of the <see cref="UACertificateAcceptancePolicy.AcceptAnyCertificate"/> property.
        /// </summary>
        public const bool DefaultAcceptAnyCertificate = false;

        #endregion

        #region Default value for #AllowUserAcceptCertificate

        /// <summary>
        /// Default value of the <see cref="AllowUserAcceptCertificate"/> property.
        /// </summary>
        public const bool DefaultAllowUserAcceptCertificate = true;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UACertificateAcceptancePolicy()
        {
            // Suppressed CA: This is safe, since no override of ResetXxx would depend on not-yet-set stuff.
            AcceptAnyCertificate = DefaultAcceptAnyCertificate;
            AllowUserAcceptCertificate = DefaultAllowUserAcceptCertificate;
            TrustedEndpointUrlStrings = DefaultTrustedEndpointUrlStrings;
        }

        /// <summary>
        /// Copy constructor (deep copy).
        /// </summary>
        /// <param name="policy">An instance to copy the properties from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UACertificateAcceptancePolicy([NotNull] UACertificateAcceptancePolicy policy)
        {
            // Suppressed CA: This is safe, it would fail on a null reference should it be used.
            ContractUtils.RequiresNotNull(policy, nameof(policy));
            // Suppressed CA: We are not calling any overridable method - DeepClone() is private.

            // No need for deep clone since ctor() is already deep.

            AcceptAnyCertificate = policy.AcceptAnyCertificate;
            AllowUserAcceptCertificate = policy.AllowUserAcceptCertificate;
            TrustedEndpointUrlStrings = new StringCollection(policy.TrustedEndpointUrlStrings, true, true);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UACertificateAcceptancePolicy"/> class
        /// as a general requirement of <see cref="ISerializable"/>.
        /// </summary>
        /// <param name="info">Serialized data.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UACertificateAcceptancePolicy([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Suppressed CA: This is safe, it would fail on a null reference should it be used.
            ContractUtils.RequiresNotNull(info, nameof(info));
            // Suppressed CA: We are not calling any overridable method - DeepClone() is private.
            AcceptAnyCertificate = info.GetBoolean("AcceptAnyCertificate");
            AllowUserAcceptCertificate = info.GetBoolean("AllowUserAcceptCertificate");
            TrustedEndpointUrlStrings = (StringCollection)info.GetValue("TrustedEndpointUrlStrings", typeof(StringCollection));

        }

        #endregion

        #region Public instance properties and methods

        #region Static members for configuration of settings

        /// <summary>
        /// Default policy instance.
        /// </summary>
        [NotNull]
        public static UACertificateAcceptancePolicy Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UACertificateAcceptancePolicy>();
                return Constants.DefaultCertificateAcceptancePolicy.DeepClone();
            }
        }

        /// <summary>
        /// Policy instance, in compliance with the OPC specification.
        /// </summary>
        [NotNull]
        public static UACertificateAcceptancePolicy OpcCompliance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UACertificateAcceptancePolicy>();
                return Constants.OpcComplianceCertificateAcceptancePolicy.DeepClone();
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Determines whether the specified instances of <see cref="UACertificateAcceptancePolicy" /> are equal.
        /// </summary>
        /// <param name="left">The left instance to compare.</param>
        /// <param name="right">The right instance to compare.</param>
        ///
        /// <returns>Value of <b>true</b> if the specified instances are equal; otherwise, <b>false</b>.</returns>
        public static bool operator ==([CanBeNull] UACertificateAcceptancePolicy left, [CanBeNull] UACertificateAcceptancePolicy right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified instances of <see cref="UACertificateAcceptancePolicy" /> are not equal.
        /// </summary>
        /// <param name="left">The left instance to compare.</param>
        /// <param name="right">The right instance to compare.</param>
        ///
        /// <returns>Value of <b>true</b> if the specified instances are NOT equal; otherwise, <b>false</b>.</returns>
        public static bool operator !=([CanBeNull] UACertificateAcceptancePolicy left, [CanBeNull] UACertificateAcceptancePolicy right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public instance properties

        #region Property Accessor Methods - AcceptAnyCertificate

        /// <summary>
        /// Determines whether the client accepts any server certificate, even if a certificate validation error occurs.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultAcceptAnyCertificate)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Determines whether the client accepts any server certificate, even if a certificate validation error occurs.")]
        [DisplayName("Accept Any Certificate")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool AcceptAnyCertificate { get; set; }

        #endregion

        #region Property Accessor Methods - AllowUserAcceptCertificate

        /// <summary>
        /// Determines whether the interactive user can be prompted to and accept a server certificate
        /// that has failed other validation checks.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultAllowUserAcceptCertificate)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Determines whether the interactive user can be prompted to and accept a server certificate " +
            "that has failed other validation checks.")]
        [DisplayName("Allow User Accept Certificate")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool AllowUserAcceptCertificate { get; set; }

        #endregion

        #region Property Accessor Methods - TrustedEndpointUrlStrings

        /// <summary>
        /// An array of endpoint URLs that are always trusted, without regard for the certificate provided.
        /// </summary>
        [DataMember]
        [Description("An array of endpoint URLs that are always trusted, without regard for the certificate provided.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Trusted Endpoint URL Strings")]
        [Editor("BriviNex.BaseLib.Design.StringCollectionEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public StringCollection TrustedEndpointUrlStrings { get; set; }

        #endregion

        #endregion

        #region Method Elements

        /// <summary>
        /// Removes a given endpoint URL to the collection of endpoint URLs that are always trusted, without regard for the certificate provided.
        /// </summary>
        /// <param name="endpointUrlString">Endpoint URL, as a string.</param>
        [Description("Removes a given endpoint URL to the collection of endpoint URLs that are always trusted," +
            " without regard for the certificate provided.")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Untrust")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public void DistrustEndpointUrlString([NotNull] string endpointUrlString)
        {
            ContractUtils.RequiresNotNull(endpointUrlString, nameof(endpointUrlString));
        }

        #endregion

        #region System.Object override

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>
        /// Value of <b>true</b> if the specified object is equal to this instance; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UACertificateAcceptancePolicy) obj);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UACertificateAcceptancePolicy"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The instance to compare.</param>
        /// <returns>
        /// Value of <b>true</b> if the specified instance is equal to this instance; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UACertificateAcceptancePolicy other)
        {
            // Suppressed CA: This is safe. The method is designed to accept a null argument and return false.
            if (other == null)
                return false;

            if (!AcceptAnyCertificate.Equals(other.AcceptAnyCertificate))
                return false;

            if (!AllowUserAcceptCertificate.Equals(other.AllowUserAcceptCertificate))
                return false;

            return new StringSet(TrustedEndpointUrlStrings).SetEquals(other.TrustedEndpointUrlStrings);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. </returns>
        public override int GetHashCode()
        {
            int result = AcceptAnyCertificate.GetHashCode() * 397
                         ^ AllowUserAcceptCertificate.GetHashCode() * 397
                         ^ TrustedEndpointUrlStrings.Aggregate(0, (current, s) => current ^ s.GetHashCode());

            return result;
        }

        #endregion

        #region Other methods

        /// <summary>
        /// Determines whether a given endpoint URL is always trusted, without regard for the certificate provided.
        /// </summary>
        /// <param name="endpointUrlString">Endpoint URL, as a string.</param>
        [Description("Determines whether a given endpoint URL is always trusted," +
            " without regard for the certificate provided.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        public bool IsEndpointUrlStringTrusted([NotNull] string endpointUrlString)
        {
            ContractUtils.RequiresNotNull(endpointUrlString, nameof(endpointUrlString));

            return TrustedEndpointUrlStrings.Contains(endpointUrlString);
        }

        /// <summary>
        /// Adds a given endpoint URL to the collection of endpoint URLs that are always trusted, without regard for the certificate provided.
        /// </summary>
        /// <param name="endpointUrlString">Endpoint URL, as a string.</param>
        [Description("Adds a given endpoint URL to the collection of endpoint URLs that are always trusted," +
            " without regard for the certificate provided.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        public void TrustEndpointUrlString([NotNull] string endpointUrlString)
        {
            ContractUtils.RequiresNotNull(endpointUrlString, nameof(endpointUrlString));
        }

        /// <summary>
        /// System.ICloneable method implementation.
        /// </summary>
        /// <returns>A copy (clone) of this instance.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// See the <see cref="ISerializable"/> interface for more information.
        /// </summary>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility",
            MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility",
            MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue("AcceptAnyCertificate", AcceptAnyCertificate);
            info.AddValue("AllowUserAcceptCertificate", AllowUserAcceptCertificate);
            info.AddValue("TrustedEndpointUrlStrings", TrustedEndpointUrlStrings);
        }

        #endregion

        #endregion

        #region ComTypes._UACertificateAcceptancePolicy implementation

        string _UACertificateAcceptancePolicy.DisplayString
        {
            get { return ToString(); }
        }

        string _UACertificateAcceptancePolicy.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ((_Parameters)this).StandardName;
            }
            set { ((_Parameters)this).StandardName = value; }
        }

        void _UACertificateAcceptancePolicy.DistrustEndpointUrlString(string endpointUrlString)
        {
            DistrustEndpointUrlString(endpointUrlString ?? "");
        }

        bool _UACertificateAcceptancePolicy.IsEndpointUrlStringTrusted(string endpointUrlString)
        {
            return IsEndpointUrlStringTrusted(endpointUrlString ?? "");
        }


        void _UACertificateAcceptancePolicy.TrustEndpointUrlString(string endpointUrlString)
        {
            TrustEndpointUrlString(endpointUrlString ?? "");
        }

        Type _UACertificateAcceptancePolicy.GetType()
        {
            return GetType();
        }

        #endregion

        #region Overrides of Parameters

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // Suppressed CA: Contract says it must be there
            AcceptAnyCertificate = reader.ReadElementContentAsBooleanWithDefault("AcceptAnyCertificate", XmlNs, true);
            // Suppressed CA: Contract says it must be there
            AllowUserAcceptCertificate = reader.ReadElementContentAsBooleanWithDefault("AllowUserAcceptCertificate", XmlNs, true);
            if (reader.IsStartElement("TrustedEndpointUrlStrings", XmlNs))
            {
                // Suppressed CA: Contract says it cannot be null
                TrustedEndpointUrlStrings = reader.DeserializeNotNull<StringCollection>("TrustedEndpointUrlStrings", XmlNs);
            }
            else
            {
                TrustedEndpointUrlStrings.Clear();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Suppressed CA: Contract says it cannot be null
            writer.WriteElementStringAsBooleanWithDefault("AcceptAnyCertificate", XmlNs, AcceptAnyCertificate, true);
            // Suppressed CA: Contract says it cannot be null
            writer.WriteElementStringAsBooleanWithDefault("AllowUserAcceptCertificate", XmlNs, AllowUserAcceptCertificate, true);
            if (ShouldSerializeTrustedEndpointUrlStrings())
            {
                // Suppressed CA: Contract says it cannot be null
                // Suppressed CA: Contract says it cannot be null
                writer.Serialize("TrustedEndpointUrlStrings", XmlNs, TrustedEndpointUrlStrings);
            }
        }
        #endregion


        #region Private properties

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Suppressed CA: Empty string is not OK here.
                return XmlNamespacePrefix + "urn:brivinex-com/BriviNex.EasyOpc.UA/Engine/3.00";
            }
        }

        /// <summary>
        /// Deep clones this instance. 
        /// </summary>
        [NotNull]
        private UACertificateAcceptancePolicy DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UACertificateAcceptancePolicy>();
            return new UACertificateAcceptancePolicy
                {
                    AcceptAnyCertificate = AcceptAnyCertificate,
                    AllowUserAcceptCertificate = AllowUserAcceptCertificate,
                    TrustedEndpointUrlStrings = new StringCollection(TrustedEndpointUrlStrings, true, true),
                };
        }
      
        #endregion

        #region Private methods

        #region Contracts

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region State resetters

        #region Property State Resetter - TrustedEndpointUrlStrings

        private void ResetTrustedEndpointUrlStrings()
        {
            TrustedEndpointUrlStrings = DefaultTrustedEndpointUrlStrings;
        }

        #endregion

        #endregion

        #region State "shouldness" methods

        #region Property "Should" Method - TrustedEndpointUrlStrings

        private bool ShouldSerializeTrustedEndpointUrlStrings()
        {
            return !new StringSet(TrustedEndpointUrlStrings).SetEquals(DefaultTrustedEndpointUrlStrings);
        }

        #endregion

        #endregion

        #endregion
    }
}
