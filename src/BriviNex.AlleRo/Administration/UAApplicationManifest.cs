using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Administration.ComTypes;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Internal;

// ReSharper disable RedundantNameQualifier

namespace BriviNex.EasyOpc.UA.Administration
{
    /// <summary>
    /// The OPC UA application manifest, i.e. the application registration information together with
    /// data related to PKI administration, such as paths to the certificate stores used.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_UAApplicationManifest))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("BBCB996F-93D7-49BB-B595-7430D42B570B")]
    [Serializable]
    [Description("The OPC UA application manifest, i.e. the application registration information together with " +
                 "data related to PKI administration, such as paths to the certificate stores used.")]
    [Designable]
    [DisplayName("OPC UA Application Manifest")]
    [ExceptionContractAnnotation(true)]
    [ValueControl("BriviNex.EasyOpc.UA.Forms.Implementation.UAApplicationManifestControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", CanChangeReadWrite = true)]
    public class UAApplicationManifest :
        UAApplicationElement,
        IUAReadOnlyApplicationManifest,
        _UAApplicationManifest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationManifest"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public UAApplicationManifest()
        {
            // all work is done by the initializers
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationManifest"/> class.
        /// </summary>
        /// <param name="applicationManifest">The application manifest to clone.</param>
        [ExcludeFromCodeCoverage]
        public UAApplicationManifest([NotNull] IUAReadOnlyApplicationManifest applicationManifest)
            : base(
                applicationManifest.PassThroughNonNull("applicationManifest"))
        {
            // The property setters reject null, so a source manifest that returns null for any of
            // these throws ArgumentNullException here.
            this.CountryName = applicationManifest.CountryName;
            this.HttpsIssuerStorePath = applicationManifest.HttpsIssuerStorePath;
            this.HttpsTrustedStorePath = applicationManifest.HttpsTrustedStorePath;
            this.InstanceCertificateSubject = applicationManifest.InstanceCertificateSubject;
            this.InstanceIssuerStorePath = applicationManifest.InstanceIssuerStorePath;
            this.InstanceOwnStorePath = applicationManifest.InstanceOwnStorePath;
            this.InstanceTrustedStorePath = applicationManifest.InstanceTrustedStorePath;
            this.LocalityName = applicationManifest.LocalityName;
            this.OrganizationName = applicationManifest.OrganizationName;
            this.OrganizationalUnitName = applicationManifest.OrganizationalUnitName;
            this.RejectedStorePath = applicationManifest.RejectedStorePath;
            // The collection is copied rather than shared, so later changes to one manifest's
            // policy list do not show up in the other.
            this.SecurityPolicyUriStrings = new StringCollection(applicationManifest.SecurityPolicyUriStrings);
            this.StateOrProvinceName = applicationManifest.StateOrProvinceName;
            this.UserIssuerStorePath = applicationManifest.UserIssuerStorePath;
            this.UserTrustedStorePath = applicationManifest.UserTrustedStorePath;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationManifest"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public UAApplicationManifest([NotNull] string applicationUriString, [NotNull] string applicationName, [NotNull] string productUriString)
            : base("", applicationName.PassThroughNonNull("applicationName"),
                productUriString.PassThroughNonNull("productUriString"),
                applicationUriString.PassThroughNonNull("applicationUriString"))
        {
            // all work is done by the initializers
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationManifest"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public UAApplicationManifest([NotNull] Uri applicationUri, [NotNull] string applicationName, [NotNull] Uri productUri)
            : this(applicationUri.PassThroughNonNull("applicationUri").OriginalString,
                applicationName.PassThroughNonNull("applicationName"),
                productUri.PassThroughNonNull("productUri").OriginalString)
        {
            // all work is done by the initializers
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationManifest"/> class.
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        [ExcludeFromCodeCoverage]
        protected UAApplicationManifest([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull("info"), context)
        {
            // The keys read here must match those written in GetObjectData; GetStringNotNull rules
            // out null values for these fields.
            this.CountryName = info.GetStringNotNull("CountryName");
            this.HttpsIssuerStorePath = info.GetStringNotNull("HttpsIssuerStorePath");
            this.HttpsTrustedStorePath = info.GetStringNotNull("HttpsTrustedStorePath");
            this.InstanceCertificateSubject = info.GetStringNotNull("InstanceCertificateSubject");
            this.InstanceIssuerStorePath = info.GetStringNotNull("InstanceIssuerStorePath");
            this.InstanceOwnStorePath = info.GetStringNotNull("InstanceOwnStorePath");
            this.InstanceTrustedStorePath = info.GetStringNotNull("InstanceTrustedStorePath");
            this.LocalityName = info.GetStringNotNull("LocalityName");
            this.OrganizationName = info.GetStringNotNull("OrganizationName");
            this.OrganizationalUnitName = info.GetStringNotNull("OrganizationalUnitName");
            this.RejectedStorePath = info.GetStringNotNull("RejectedStorePath");
            // The backing field is assigned directly, so the item null check in the property
            // setter is skipped for deserialized data.
            this._securityPolicyUriStrings = info.GetObjectNotNull<StringCollection>("SecurityPolicyUriStrings");
            this.StateOrProvinceName = info.GetStringNotNull("StateOrProvinceName");
            this.UserIssuerStorePath = info.GetStringNotNull("UserIssuerStorePath");
            this.UserTrustedStorePath = info.GetStringNotNull("UserTrustedStorePath");
        }

        #region Public Properties

        /// <summary>
        /// The OPC-UA client application name. When empty, the component will make an application name automatically.
        /// </summary>
        /// <remarks>
        /// The value must not be null.
        /// </remarks>
        [DefaultValue("")]
        [Description("The OPC-UA client application name. When empty, the component will make an application name automatically.")]
        [DisplayName("Application Name")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public new string ApplicationName
        {
            get => base.ApplicationName;
            // The base property is redeclared to add the non-null check and the designer
            // attributes; code that calls through a base-typed reference reaches the base setter
            // directly and skips this check.
            set => base.ApplicationName = value.PassThroughNonNull("value");
        }

        /// <summary>
        /// The OPC-UA client application URI string. When empty, the component will make a URI string automatically.
        /// </summary>
        /// <remarks>
        /// The value must not be null.
        /// </remarks>
        [DefaultValue("")]
        [Description("The OPC-UA client application URI string. When empty, the component will make a URI string automatically.")]
        [DisplayName("Application URI String")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public new string ApplicationUriString
        {
            get => base.ApplicationUriString;
            set => base.ApplicationUriString = value.PassThroughNonNull("value");
        }

        /// <summary>
        /// A country or region (two-letter code).
        /// </summary>
        /// <remarks>
        /// The value must not be null.
        /// </remarks>
        [DefaultValue("")]
        [Description("A country or region (two-letter code).")]
        [DisplayName("Country Name")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DataMember]
        public string CountryName
        {
            get => this._countryName;
            set => this._countryName = value.PassThroughNonNull("value");
        }

        /// <summary>
        /// The store containing trusted certification authorities for HTTPS certificates.
        /// </summary>
        /// <remarks>
        /// The value must not be null.
        /// </remarks>
        [DefaultValue("")]
        [Description("The store containing trusted certification authorities for HTTPS certificates.")]
        [DisplayName("HTTPS Issuer Store Path")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DataMember]
        public string HttpsIssuerStorePath
        {
            get => this._httpsIssuerStorePath;
            set => this._httpsIssuerStorePath = value.PassThroughNonNull("value");
        }

        /// <summary>
        /// The store containing trusted HTTPS certificates.
        /// </summary>
        /// <remarks>
        /// The value must not be null.
        /// </remarks>
        [DefaultValue("")]
        [Description("The store containing trusted HTTPS certificates.")]
        [DisplayName("HTTPS Trusted Store Path")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DataMember]
        public string HttpsTrustedStorePath
        {
            get => this._httpsTrustedStorePath;
            set => this._httpsTrustedStorePath = value.PassThroughNonNull("value");
        }

        /// <summary>
        /// The subject name of the client application certificate. When empty, the component will make a subject name automatically.
        /// </summary>
        /// <remarks>
        /// The value must not be null.
        /// </remarks>
        [DefaultValue("")]
        [Description("The subject name of the client application certificate. When empty, the component will make a subject name automatically.")]
        [DisplayName("Instance Certificate Subject")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [Obsolete("It is strongly recommended to use the ApplicationName and other properties instead.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DataMember]
        public string InstanceCertificateSubject
        {
            get => this._instanceCertificateSubject;
            set => this._instanceCertificateSubject = value.PassThroughNonNull("value");
        }

        /// <summary>
        /// The store containing trusted certification authorities for instance certificates.
        /// </summary>
        /// <remarks>
        /// The value must not be null.
        /// </remarks>
        [DefaultValue("")]
        [Description("The store containing trusted certification authorities for instance certificates.")]
        [DisplayName("Instance Issuer Store Path")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DataMember]
        public string InstanceIssuerStorePath
        {
            get => this._instanceIssuerStorePath;
            set => this._instanceIssuerStorePath = value.PassThroughNonNull("value");
        }

        /// <summary>
        /// The store containing application instance certificate (or where the application instance certificate will be created).
        /// </summary>
        /// <remarks>
        /// The value must not be null.
        /// </remarks>
        [DefaultValue("")]
        [Description("The store containing application instance certificate (or where the application instance certificate will be created).")]
        [DisplayName("Instance Own Store Path")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DataMember]
        public string InstanceOwnStorePath
        {
            get => this._instanceOwnStorePath;
            set => this._instanceOwnStorePath = value.PassThroughNonNull("value");
        }

        /// <summary>
        /// The store containing trusted instance certificates.
        /// </summary>
        /// <remarks>
        /// The value must not be null.
        /// </remarks>
        [DefaultValue("")]
        [Description("The store containing trusted instance certificates.")]
        [DisplayName("Instance Trusted Store Path")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DataMember]
        public string InstanceTrustedStorePath
        {
            get => this._instanceTrustedStorePath;
            set => this._instanceTrustedStorePath = value.PassThroughNonNull("value");
        }

        /// <summary>
        /// A locality name.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The value must not be null.
        /// </para>
        /// <para>
        /// OPC UA classic servers do not use this property.
        /// </para>
        /// </remarks>
        [DefaultValue("")]
        [Description("A locality name.")]
        [DisplayName("Locality Name")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DataMember]
        public string LocalityName
        {
            get => this._localityName;
            set => this._localityName = value.PassThroughNonNull("value");
        }

        /// <summary>
        /// An organization name.
        /// </summary>
        /// <remarks>
        /// The value must not be null.
        /// </remarks>
        [DefaultValue("")]
        [Description("An organization name.")]
        [DisplayName("Organization Name")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DataMember]
        public string OrganizationName
        {
            get => this._organizationName;
            set => this._organizationName = value.PassThroughNonNull("value");
        }

        /// <summary>
        /// An organizational unit name.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The value must not be null.
        /// </para>
        /// <para>
        /// OPC UA classic servers do not use this property.
        /// </para>
        /// </remarks>
        [DefaultValue("")]
        [Description("An organizational unit name.")]
        [DisplayName("Organizational Unit Name")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DataMember]
        public string OrganizationalUnitName
        {
            get => this._organizationalUnitName;
            set => this._organizationalUnitName = value.PassThroughNonNull("value");
        }

        /// <summary>
        /// The OPC-UA client product URI string. When empty, the component will make a URI string automatically.
        /// </summary>
        /// <remarks>
        /// The value must not be null.
        /// </remarks>
        [DefaultValue("")]
        [Description("The OPC-UA client product URI string. When empty, the component will make a URI string automatically.")]
        [DisplayName("Product URI String")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public new string ProductUriString
        {
            get => base.ProductUriString;
            set => base.ProductUriString = value.PassThroughNonNull("value");
        }

        /// <summary>
        /// The store for rejected certificates to be reviewed.
        /// </summary>
        /// <remarks>
        /// The value must not be null.
        /// </remarks>
        [DefaultValue("")]
        [Description("The store for rejected certificates to be reviewed.")]
        [DisplayName("Rejected Store Path")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DataMember]
        public string RejectedStorePath
        {
            get => this._rejectedStorePath;
            set => this._rejectedStorePath = value.PassThroughNonNull("value");
        }

        /// <summary>
        /// URI strings of the OPC UA security policies supported by the application.
        /// </summary>
        /// <remarks>
        /// The value must not be null.
        /// </remarks>
        [Description("URI strings of the OPC UA security policies supported by the application.")]
        [DisplayName("Security Policy URI Strings")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public StringCollection SecurityPolicyUriStrings
        {
            get => this._securityPolicyUriStrings;
            set
            {
                // The collection is stored by reference, not copied, so later changes made through
                // the caller's reference affect this manifest; items added afterwards are not
                // checked for null.
                value.RequiresAllNotNull("value");
                this._securityPolicyUriStrings = value;
            }
        }

        /// <summary>
        /// A state or province name.
        /// </summary>
        /// <remarks>
        /// The value must not be null.
        /// </remarks>
        [DefaultValue("")]
        [Description("A state or province name.")]
        [DisplayName("State Or Province Name")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DataMember]
        public string StateOrProvinceName
        {
            get => this._stateOrProvinceName;
            set => this._stateOrProvinceName = value.PassThroughNonNull("value");
        }

        /// <summary>
        /// The store containing trusted certification authorities for user certificates.
        /// </summary>
        /// <remarks>
        /// The value must not be null.
        /// </remarks>
        [DefaultValue("")]
        [Description("The store containing trusted certification authorities for user certificates.")]
        [DisplayName("User Issuer Store Path")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DataMember]
        public string UserIssuerStorePath
        {
            get => this._userIssuerStorePath;
            set => this._userIssuerStorePath = value.PassThroughNonNull("value");
        }

        /// <summary>
        /// The store containing trusted user certificates.
        /// </summary>
        /// <remarks>
        /// The value must not be null.
        /// </remarks>
        [DefaultValue("")]
        [Description("The store containing trusted user certificates.")]
        [DisplayName("User Trusted Store Path")]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(String))]
        [DataMember]
        public string UserTrustedStorePath
        {
            get => this._userTrustedStorePath;
            set => this._userTrustedStorePath = value.PassThroughNonNull("value");
        }

        #endregion

        #region Invariant

        /// <summary>
        /// Object invariant.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method exists for the purpose of formal verification of the program.
        /// </para>
        /// <para>
        /// OPC UA classic servers do not use the <see cref="OrganizationalUnitName"/> and <see cref="LocalityName"/> properties.
        /// </para>
        /// </remarks>
        [ExcludeFromCodeCoverage]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Private helper that Clone calls so that the copy is made through the copying constructor
        /// of this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [NotNull]
        private UAApplicationManifest DeepClone() => new UAApplicationManifest(this);

        /// <summary>
        /// Called through the property-grid naming convention to restore the empty default, because
        /// the collection property has no DefaultValue attribute.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void ResetSecurityPolicyUriStrings()
        {
            this.SecurityPolicyUriStrings = new StringCollection();
        }

        /// <summary>
        /// Also follows the designer naming convention; WriteXmlElement uses it as well to decide
        /// whether to write the element.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private bool ShouldSerializeSecurityPolicyUriStrings()
        {
            return this.SecurityPolicyUriStrings.Count != 0;
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Determines whether the specified object is an instance of the current type and represents the same value as the current object.
        /// </summary>
        /// <param name="obj">The object to compare to the current object.</param>
        [ExcludeFromCodeCoverage]
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requiring the exact runtime type means an instance of a derived type is never equal
            // to a plain UAApplicationManifest, even with identical field values.
            if (obj.GetType() != this.GetType()) return false;
            return this.Equals((UAApplicationManifest) obj);
        }

        /// <summary>
        /// Serves as the default hash function.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override int GetHashCode()
        {
            // Only the base hash is used, so the fields added here do not affect the hash;
            // manifests that are equal here are also equal in the base, so equal objects still
            // share a hash code.
            return base.GetHashCode();
        }

        #endregion

        #region Equality

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        [ExcludeFromCodeCoverage]
        public bool Equals(
            [CanBeNull] UAApplicationManifest other)
        {
            if (ReferenceEquals(null, other)) return false;

            // The string fields are compared ordinally and case-sensitively; because every setter
            // rejects null, none of these fields is null when compared.
            return

                // Base
                base.Equals(other)

                // Own
                && string.Equals(this._countryName, other._countryName)
                && string.Equals(this._httpsIssuerStorePath, other._httpsIssuerStorePath)
                && string.Equals(this._httpsTrustedStorePath, other._httpsTrustedStorePath)
                && string.Equals(this._instanceCertificateSubject, other._instanceCertificateSubject)
                && string.Equals(this._instanceIssuerStorePath, other._instanceIssuerStorePath)
                && string.Equals(this._instanceOwnStorePath, other._instanceOwnStorePath)
                && string.Equals(this._instanceTrustedStorePath, other._instanceTrustedStorePath)
                && string.Equals(this._localityName, other._localityName)
                && string.Equals(this._organizationName, other._organizationName)
                && string.Equals(this._organizationalUnitName, other._organizationalUnitName)
                && string.Equals(this._rejectedStorePath, other._rejectedStorePath)
                && this._securityPolicyUriStrings.SequenceEqual(other._securityPolicyUriStrings)
                && string.Equals(this._stateOrProvinceName, other._stateOrProvinceName)
                && string.Equals(this._userIssuerStorePath, other._userIssuerStorePath)
                && string.Equals(this._userTrustedStorePath, other._userTrustedStorePath)

                ;
        }

        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override object Clone()
        {
            // DeepClone uses the copying constructor, which builds a new StringCollection, so the
            // clone and the original do not share the security policy list.
            return this.DeepClone(); // so that clone will be of the derived type
        }

        #endregion

        #region Implementation of ISerializable

        /// <summary>
        /// Serializes this abstraction.
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        /// <exception cref="ArgumentNullException"><paramref
        /// name="info"/> is <c>null</c></exception>
        [ExcludeFromCodeCoverage]
        public override void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            // The null check must come before the base call, which would otherwise receive a null
            // info.
            info.RequiresNotNull("info");

            // The base part is written first; the deserialization constructor reads the base part
            // through its base call before reading the fields below, and every key added here must
            // match a key read there.
            base.GetObjectData(info, context);

            info.AddValue("CountryName", this.CountryName);
            info.AddValue("HttpsIssuerStorePath", this.HttpsIssuerStorePath);
            info.AddValue("HttpsTrustedStorePath", this.HttpsTrustedStorePath);
            info.AddValue("InstanceCertificateSubject", this.InstanceCertificateSubject);
            info.AddValue("InstanceIssuerStorePath", this.InstanceIssuerStorePath);
            info.AddValue("InstanceOwnStorePath", this.InstanceOwnStorePath);
            info.AddValue("InstanceTrustedStorePath", this.InstanceTrustedStorePath);
            info.AddValue("LocalityName", this.LocalityName);
            info.AddValue("OrganizationName", this.OrganizationName);
            info.AddValue("OrganizationalUnitName", this.OrganizationalUnitName);
            info.AddValue("RejectedStorePath", this.RejectedStorePath);
            // The collection is stored as an object, which the deserialization constructor reads
            // back with GetObjectNotNull, so the element type must stay serializable.
            info.AddValue("SecurityPolicyUriStrings", this.SecurityPolicyUriStrings);
            info.AddValue("StateOrProvinceName", this.StateOrProvinceName);
            info.AddValue("UserIssuerStorePath", this.UserIssuerStorePath);
            info.AddValue("UserTrustedStorePath", this.UserTrustedStorePath);
        }

        #endregion

        #region Implementation of _UAApplicationManifest

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.DisplayString => this.ToString();

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.ApplicationName
        {
            get => this.ApplicationName;
            // COM callers can pass a null string, which is turned into an empty string here so
            // that the non-null check in the public setter does not throw across the COM boundary;
            // the other explicit setters below do the same.
            set => this.ApplicationName = value ?? "";
        }

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.ApplicationUriString
        {
            get => this.ApplicationUriString;
            set => this.ApplicationUriString = value ?? "";
        }

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.CountryName
        {
            get => this.CountryName;
            set => this.CountryName = value ?? "";
        }

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.HttpsIssuerStorePath
        {
            get => this.HttpsIssuerStorePath;
            set => this.HttpsIssuerStorePath = value ?? "";
        }

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.HttpsTrustedStorePath
        {
            get => this.HttpsTrustedStorePath;
            set => this.HttpsTrustedStorePath = value ?? "";
        }

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.InstanceCertificateSubject
        {
            get => this.InstanceCertificateSubject;
            set => this.InstanceCertificateSubject = value ?? "";
        }

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.InstanceIssuerStorePath
        {
            get => this.InstanceIssuerStorePath;
            set => this.InstanceIssuerStorePath = value ?? "";
        }

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.InstanceOwnStorePath
        {
            get => this.InstanceOwnStorePath;
            set => this.InstanceOwnStorePath = value ?? "";
        }

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.InstanceTrustedStorePath
        {
            get => this.InstanceTrustedStorePath;
            set => this.InstanceTrustedStorePath = value ?? "";
        }

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.LocalityName
        {
            get => this.LocalityName;
            set => this.LocalityName = value ?? "";
        }

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.OrganizationName
        {
            get => this.OrganizationName;
            set => this.OrganizationName = value ?? "";
        }

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.OrganizationalUnitName
        {
            get => this.OrganizationalUnitName;
            set => this.OrganizationalUnitName = value ?? "";
        }

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.ProductUriString
        {
            get => this.ProductUriString;
            set => this.ProductUriString = value ?? "";
        }

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.RejectedStorePath
        {
            get => this.RejectedStorePath;
            set => this.RejectedStorePath = value ?? "";
        }

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.StateOrProvinceName
        {
            get => this.StateOrProvinceName;
            set => this.StateOrProvinceName = value ?? "";
        }

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.UserIssuerStorePath
        {
            get => this.UserIssuerStorePath;
            set => this.UserIssuerStorePath = value ?? "";
        }

        [ExcludeFromCodeCoverage]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAApplicationManifest.UserTrustedStorePath
        {
            get => this.UserTrustedStorePath;
            set => this.UserTrustedStorePath = value ?? "";
        }

        /// <summary>
        /// Exposes GetType through the COM interface, because COM clients cannot call the inherited
        /// System.Object method directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        Type _UAApplicationManifest.GetType() => this.GetType();

        #endregion

        #region XML Serialization

        /// <summary>
        /// Gets the XML namespace to be used for the reading and writing of XML elements.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override string XmlNs => this.DataContractStaticNamespace();

        /// <summary>
        /// Reads the element from XML.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <exception cref="ArgumentNullException"><paramref name="reader" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException">
        /// Thrown in wrapper only: The element name is missing.<br />
        /// Thrown in wrapper only: The <c>type</c> attribute does not correspond to a known type.
        /// </exception>
        /// <exception cref="InvalidOperationException">The reader is not correctly positioned on the element.</exception>
        /// <exception cref="XmlException">Invalid XML element format.</exception>
        protected override void ReadXmlElement(XmlReader reader)
        {
            reader.RequiresNotNull("reader");

            // The base part of the element is read first because it comes first in the written
            // XML; this must stay in step with WriteXmlElement.
            base.ReadXmlElement(reader);

            // own
            this.CountryName = reader.ReadElementContentAsStringWithDefault("CountryName", this.XmlNs, "");
            this.HttpsIssuerStorePath = reader.ReadElementContentAsStringWithDefault("HttpsIssuerStorePath", this.XmlNs, "");
            this.HttpsTrustedStorePath = reader.ReadElementContentAsStringWithDefault("HttpsTrustedStorePath", this.XmlNs, "");
            this.InstanceCertificateSubject = reader.ReadElementContentAsStringWithDefault("InstanceCertificateSubject", this.XmlNs, "");
            this.InstanceIssuerStorePath = reader.ReadElementContentAsStringWithDefault("InstanceIssuerStorePath", this.XmlNs, "");
            this.InstanceOwnStorePath = reader.ReadElementContentAsStringWithDefault("InstanceOwnStorePath", this.XmlNs, "");
            this.InstanceTrustedStorePath = reader.ReadElementContentAsStringWithDefault("InstanceTrustedStorePath", this.XmlNs, "");
            this.LocalityName = reader.ReadElementContentAsStringWithDefault("LocalityName", this.XmlNs, "");
            this.OrganizationName = reader.ReadElementContentAsStringWithDefault("OrganizationName", this.XmlNs, "");
            this.OrganizationalUnitName = reader.ReadElementContentAsStringWithDefault("OrganizationalUnitName", this.XmlNs, "");
            this.RejectedStorePath = reader.ReadElementContentAsStringWithDefault("RejectedStorePath", this.XmlNs, "");

            // The XML reader is forward-only, so elements must be read in exactly the order
            // WriteXmlElement emits them; the collection sits between RejectedStorePath and
            // StateOrProvinceName in both methods, and moving it in one place only would make the
            // following reads miss their elements and fall back to defaults.
            if (reader.IsStartElement("SecurityPolicyUriStrings", this.XmlNs))
            {
                // Clearing the existing collection in place, rather than assigning a new one,
                // means any caller holding a reference to SecurityPolicyUriStrings sees the loaded
                // items; the else branch below replaces the instance instead, so the two paths
                // differ in reference identity.
                this.SecurityPolicyUriStrings.Clear();
                reader.ReadStartElement();
                // Every child element is read as a "string" element in this namespace; a child
                // with another name or namespace makes ReadElementContentAsString throw rather
                // than being skipped.
                while (reader.IsStartElement())
                    this.SecurityPolicyUriStrings.Add(reader.ReadElementContentAsString("string", this.XmlNs));
                // An empty <SecurityPolicyUriStrings/> element is not handled specially here; the
                // writer never emits one because it skips the element entirely when the collection
                // has no items.
                reader.ReadEndElement();
            }
            else
            {
                // A missing element means the collection was empty when written, since the writer
                // omits it when Count is 0; a fresh empty collection restores that state.
                this.SecurityPolicyUriStrings = new StringCollection();
            }

            this.StateOrProvinceName = reader.ReadElementContentAsStringWithDefault("StateOrProvinceName", this.XmlNs, "");
            this.UserIssuerStorePath = reader.ReadElementContentAsStringWithDefault("UserIssuerStorePath", this.XmlNs, "");
            this.UserTrustedStorePath = reader.ReadElementContentAsStringWithDefault("UserTrustedStorePath", this.XmlNs, "");
        }

        /// <summary>
        /// Writes the element to XML.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <exception cref="ArgumentNullException"><paramref name="writer"/> is <c>null</c>.</exception>
        /// <exception cref="InvalidOperationException">Invalid operation.</exception>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            writer.RequiresNotNull("writer");

            // The base element content must come first so that ReadXmlElement, which reads the
            // base first, stays aligned.
            base.WriteXmlElement(writer);

            // own
            writer.WriteElementStringWithDefault("CountryName", this.XmlNs, this.CountryName, "");
            writer.WriteElementStringWithDefault("HttpsIssuerStorePath", this.XmlNs, this.HttpsIssuerStorePath, "");
            writer.WriteElementStringWithDefault("HttpsTrustedStorePath", this.XmlNs, this.HttpsTrustedStorePath, "");
            writer.WriteElementStringWithDefault("InstanceCertificateSubject", this.XmlNs, this.InstanceCertificateSubject, "");
            writer.WriteElementStringWithDefault("InstanceIssuerStorePath", this.XmlNs, this.InstanceIssuerStorePath, "");
            writer.WriteElementStringWithDefault("InstanceOwnStorePath", this.XmlNs, this.InstanceOwnStorePath, "");
            writer.WriteElementStringWithDefault("InstanceTrustedStorePath", this.XmlNs, this.InstanceTrustedStorePath, "");
            writer.WriteElementStringWithDefault("LocalityName", this.XmlNs, this.LocalityName, "");
            writer.WriteElementStringWithDefault("OrganizationName", this.XmlNs, this.OrganizationName, "");
            writer.WriteElementStringWithDefault("OrganizationalUnitName", this.XmlNs, this.OrganizationalUnitName, "");
            writer.WriteElementStringWithDefault("RejectedStorePath", this.XmlNs, this.RejectedStorePath, "");
            // The element is written only when the collection has items, mirroring the reader's
            // else branch; an empty collection round-trips as an absent element and reads back as
            // an empty collection.
            if (this.ShouldSerializeSecurityPolicyUriStrings())
            {
                writer.WriteStartElement("SecurityPolicyUriStrings", this.XmlNs);
                // Items are written in collection order, and Equals compares with SequenceEqual,
                // so order is part of the value and survives an XML round trip.
                foreach (string item in this.SecurityPolicyUriStrings)
                    writer.WriteElementString("string", this.XmlNs, item);
                writer.WriteEndElement();
            }
            writer.WriteElementStringWithDefault("StateOrProvinceName", this.XmlNs, this.StateOrProvinceName, "");
            writer.WriteElementStringWithDefault("UserIssuerStorePath", this.XmlNs, this.UserIssuerStorePath, "");
            writer.WriteElementStringWithDefault("UserTrustedStorePath", this.XmlNs, this.UserTrustedStorePath, "");
        }

        #endregion

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // for the sake of code coverage analysis
        [NotNull] private string _countryName = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // for the sake of code coverage analysis
        [NotNull] private string _httpsIssuerStorePath = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // for the sake of code coverage analysis
        [NotNull] private string _httpsTrustedStorePath = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // for the sake of code coverage analysis
        [NotNull] private string _instanceCertificateSubject = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // for the sake of code coverage analysis
        [NotNull] private string _instanceIssuerStorePath = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // for the sake of code coverage analysis
        [NotNull] private string _instanceOwnStorePath = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // for the sake of code coverage analysis
        [NotNull] private string _instanceTrustedStorePath = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // for the sake of code coverage analysis
        [NotNull] private string _localityName = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // for the sake of code coverage analysis
        [NotNull] private string _organizationName = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // for the sake of code coverage analysis
        [NotNull] private string _organizationalUnitName = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // for the sake of code coverage analysis
        [NotNull] private string _rejectedStorePath = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // for the sake of code coverage analysis
        [ItemNotNull] [NotNull] private StringCollection _securityPolicyUriStrings = new StringCollection();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // for the sake of code coverage analysis
        [NotNull] private string _stateOrProvinceName = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // for the sake of code coverage analysis
        [NotNull] private string _userIssuerStorePath = "";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // for the sake of code coverage analysis
        [NotNull] private string _userTrustedStorePath = "";

        #endregion

        #region Operators

        /// <summary>
        /// Determines whether the values of the two specified objects are equal.
        /// </summary>
        /// <param name="left">The left-hand object to compare.</param>
        /// <param name="right">The right-hand object to compare.</param>
        [ExcludeFromCodeCoverage]
        public static bool operator ==([CanBeNull] UAApplicationManifest left, [CanBeNull] UAApplicationManifest right)
        {
            // Object.Equals(left, right) returns true when both are null and false when only one
            // is, before calling the virtual Equals, so these operators do not throw on null
            // operands.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified objects have different values.
        /// </summary>
        /// <param name="left">The left-hand object to compare.</param>
        /// <param name="right">The right-hand object to compare.</param>
        [ExcludeFromCodeCoverage]
        public static bool operator !=([CanBeNull] UAApplicationManifest left, [CanBeNull] UAApplicationManifest right)
        {
            return !Equals(left, right);
        }

        #endregion
    }
}
