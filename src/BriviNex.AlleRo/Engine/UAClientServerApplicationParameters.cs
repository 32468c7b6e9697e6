/*
 * Holds the settings of an OPC UA client/server application: host names and the host expansion
 * flags, the application manifest, the application URI template, the instance certificate options
 * with a per-sub-id private key password dictionary, and a software certificate collection. Reset
 * defines the defaults: the parameterless constructor calls it, and the copy constructor calls it
 * before copying each setting over. Two persistence paths exist side by side: GetObjectData with
 * the SerializationInfo constructor uses named entries, while WriteXmlElement and ReadXmlElement
 * leave out values equal to their defaults and read them back in a fixed element order. The COM
 * interface members turn null strings into empty strings before calling the public members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Collections.Specialized.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <include file='DocComments.xml' path='EasyOpc/UA/Engine/UAClientServerApplicationParameters/Documentation/*'/>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAClientServerApplicationParameters))]
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UAClientServerApplicationParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UAClientServerApplicationParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable]
    [Guid("D40C74F9-4901-41FC-ACC0-50704FFA0E21")]
    [Description("Contains parameters that define the OPC UA client/server application and its behavior.")]
    [DisplayName("OPC-UA Client/Server Application Parameters")]
    public class UAClientServerApplicationParameters : Parameters, _UAClientServerApplicationParameters
    {
// ReSharper disable InconsistentNaming
        /// <include file='DocComments.xml' path='EasyOpc/UA/Engine/UAClientServerApplicationParameters/DefaultApplicationUriTemplateString/Documentation/*'/>
        public const string DefaultApplicationUriTemplateString = ApplicationUriTemplateSection1 + ";" + ApplicationUriTemplateSection2 + ";" + ApplicationUriTemplateSection3;

        /// <summary>
        /// These three sections, joined with semicolons, form DefaultApplicationUriTemplateString.
        /// Nothing in this class expands the $(...) tokens; the template is only stored, compared
        /// and serialized as text.
        /// </summary>
        private const string ApplicationUriTemplateSection1 = "http://$(CanonicalizedHostName)/$(ModuleName)";
        private const string ApplicationUriTemplateSection2 = "http://$(CanonicalizedHostName)/$(VersionInfoTokens)";
        private const string ApplicationUriTemplateSection3 = "http://$(CanonicalizedHostName)/$(AssemblyTokens)";
// ReSharper restore InconsistentNaming

        private bool _validateOwnInstanceCertificate;

        /// <summary>
        /// Starts as null and is created lazily by the SoftwareCertificates getter. Because the
        /// class writes its own GetObjectData, the collection still travels in binary serialization
        /// through the "SoftwareCertificates" entry, even though the field itself is marked
        /// NonSerialized.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NonSerialized]
        [CanBeNull]
        [ItemNotNull]
        private PkiCertificateCollection _softwareCertificates;

        /// <summary>
        /// Lock object for every read and write of _softwareCertificates. Field initializers also
        /// run in the SerializationInfo constructor, so this object exists before that constructor
        /// assigns SoftwareCertificates.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();

        /// <summary />
        [ThrowsNothing]
        public UAClientServerApplicationParameters()
        {
            // Reset is needed here, not just the field initializers:
            // AutoGenerateInstanceCertificate has no initializer and would stay false without it,
            // despite its DefaultValue(true), and Reset is also what gives the instance its own
            // software certificate collection.
            Reset();
        }

        /// <summary />
        [Throws(typeof(ArgumentNullException))]
        public UAClientServerApplicationParameters([NotNull] UAClientServerApplicationParameters clientServerApplicationParameters)
            : base(Always.PassThroughNonNull(clientServerApplicationParameters, nameof(clientServerApplicationParameters)))
        {
            Always.RequiresNotNull(clientServerApplicationParameters, nameof(clientServerApplicationParameters));
            // Reset runs first so that HostNames is empty before AddRange; without it the copy
            // would start from whatever the field initializers left and any later defaults would
            // not be in place.
            Reset();
            AllowHostExpansionToFqdn = clientServerApplicationParameters.AllowHostExpansionToFqdn;
            AllowHostExpansionToIPAddress = clientServerApplicationParameters.AllowHostExpansionToIPAddress;
            HostNames.AddRange(clientServerApplicationParameters.HostNames);
            // The manifest and, further down, the certificate generation parameters are taken
            // through TypedClone instead of a plain reference assignment, so the copy does not
            // hold the very same object as the source.
            ApplicationManifest = clientServerApplicationParameters.ApplicationManifest.TypedClone();
            // Assigns the backing field directly and skips the setter's null check; the source's
            // own setter already keeps this value non-null.
            _applicationUriTemplateString = clientServerApplicationParameters.ApplicationUriTemplateString;
            AutoGenerateInstanceCertificate = clientServerApplicationParameters.AutoGenerateInstanceCertificate;
            AutoTrustInstanceCertificate = clientServerApplicationParameters.AutoTrustInstanceCertificate;
            InstanceCertificateGenerationParameters = clientServerApplicationParameters.InstanceCertificateGenerationParameters.TypedClone();
            // Builds a new StringStringDictionary from the source's entries through its
            // IDictionary<string, string> view, instead of storing the source's dictionary object.
            _instanceCertificatePrivateKeyPasswordDictionary = new StringStringDictionary((IDictionary<string, string>)clientServerApplicationParameters.InstanceCertificatePrivateKeyPasswordDictionary);
            RelaxedCertificateSearch = clientServerApplicationParameters.RelaxedCertificateSearch;
            // Reset has already given this instance its own empty software certificate collection,
            // so the certificates are copied into it rather than sharing the source's collection.
            SoftwareCertificates.AddRange(clientServerApplicationParameters.SoftwareCertificates);
            ValidateOwnInstanceCertificate = clientServerApplicationParameters.ValidateOwnInstanceCertificate;
        }

        /// <summary />
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UAClientServerApplicationParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Each entry name must match the name written by GetObjectData exactly. A missing
            // boolean entry makes GetBoolean throw SerializationException. Reset is not called
            // here, so each setting has to be assigned explicitly below.
            AllowHostExpansionToFqdn = info.GetBoolean("AllowHostExpansionToFqdn");
            AllowHostExpansionToIPAddress = info.GetBoolean("AllowHostExpansionToIPAddress");
            ApplicationManifest = info.GetObjectNotNull<UAApplicationManifest>("ApplicationManifest");
            ApplicationUriTemplateString = info.GetStringNotNull("ApplicationUriTemplateString");
            AutoGenerateInstanceCertificate = info.GetBoolean("AutoGenerateInstanceCertificate");
            AutoTrustInstanceCertificate = info.GetBoolean("AutoTrustInstanceCertificate");
            HostNames = info.GetObjectNotNull<StringCollection>("HostNames");
            InstanceCertificateGenerationParameters = info.GetObjectNotNull<CertificateGenerationParameters>("InstanceCertificateGenerationParameters");
            // Goes to the backing field, bypassing the setter and its argument check.
            _instanceCertificatePrivateKeyPasswordDictionary = info.GetObjectNotNull<StringStringDictionary>("InstanceCertificatePrivateKeyPasswordDictionary");
            RelaxedCertificateSearch = info.GetBoolean("RelaxedCertificateSearch");
            // Uses the private setter, so the replacement happens under the _serialize lock.
            SoftwareCertificates = info.GetObjectNotNull<PkiCertificateCollection>("SoftwareCertificates");
            ValidateOwnInstanceCertificate = info.GetBoolean("ValidateOwnInstanceCertificate");
        }

        /// <summary />
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UAClientServerApplicationParameters left, [CanBeNull] UAClientServerApplicationParameters right)
        {
            // The static object.Equals handles nulls first (two nulls compare equal, one null does
            // not) and otherwise calls the overridden Equals(object) below.
            return Equals(left, right);
        }

        /// <summary />
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAClientServerApplicationParameters left, [CanBeNull] UAClientServerApplicationParameters right)
        {
            return !Equals(left, right);
        }

        /// <summary />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAClientServerApplicationParameters Default
        {
            // Each read builds a new instance, so a caller may change the result without affecting
            // anyone else who reads Default.
            [ThrowsNothing]
            get { return new UAClientServerApplicationParameters(); }
        }

        /// <summary />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAClientServerApplicationParameters OpcCompliance
        {
            // Identical to Default except that ValidateOwnInstanceCertificate is true.
            [ThrowsNothing]
            get { return new UAClientServerApplicationParameters() { ValidateOwnInstanceCertificate = true }; }
        }

        /// <summary>
        /// Returns a new manifest on each read. The same getter serves both Reset and the XML
        /// default comparisons, so a reset instance never shares its manifest with the baseline
        /// used for comparison.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static UAApplicationManifest DefaultApplicationManifest
        {
            [ThrowsNothing]
            get { return new UAApplicationManifest(); }
        }

        /// <summary>
        /// Fresh object per read, used by ResetInstanceCertificateGenerationParameters, by the XML
        /// read and write defaults, and by ShouldSerializeInstanceCertificateGenerationParameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static CertificateGenerationParameters DefaultInstanceCertificateGenerationParameters
        {
            [ThrowsNothing]
            get { return new CertificateGenerationParameters(); }
        }

        /// <summary>
        /// Fresh collection per read; it serves as the lazy initial value in the
        /// SoftwareCertificates getter, in ResetSoftwareCertificates, and as the comparison
        /// baseline in ShouldSerializeSoftwareCertificates.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        private static PkiCertificateCollection DefaultSoftwareCertificates
        {
            [ThrowsNothing]
            get { return new PkiCertificateCollection(); }
        }

        /// <summary />
        [Description("Determines whether alternative endpoints will be generated with the host expanded to FQDNs.")]
        [DefaultValue(true)]
        [DisplayName("Allow Host Expansion To FQDN")]
        [DataMember]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool AllowHostExpansionToFqdn { get; set; } = true;

        /// <summary />
        [Description("Determines whether alternative endpoints will be generated with the host expanded to IP addresses.")]
        [DefaultValue(true)]
        [DisplayName("Allow Host Expansion To IP Address")]
        [DataMember]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool AllowHostExpansionToIPAddress { get; set; } = true;

        /// <summary />
        [Browsable(false)]
        [DefaultValue(false)]
        [DisplayName("Allow Host Expansion To Loopback")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool AllowHostExpansionToLoopback
        {
            // Fixed at false: the property has no setter and no DataMember, and neither Equals nor
            // any serialization path touches it.
            get { return false; }
        }

        /// <summary />
        [Browsable(false)]
        [DefaultValue(false)]
        [DisplayName("Allow Host Expansion To Link-Local")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool AllowHostExpansionToLinkLocal
        {
            // Fixed at false in the same way as AllowHostExpansionToLoopback.
            get { return false; }
        }

// ReSharper disable InconsistentNaming
        /// <include file='DocComments.xml' path='EasyOpc/UA/Engine/UAClientServerApplicationParameters/ApplicationManifest/Documentation/*'/>
        [Description("The OPC UA application manifest, i.e. the application registration information together with data related to PKI administration, such as paths to the certificate stores used.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Application Manifest")]
        [DataMember]
        [PropertyBehavior(true)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        public UAApplicationManifest ApplicationManifest
        {
            [Pure]
            [ThrowsNothing]
            get { return _applicationManifest; }
            // Rejecting null keeps _applicationManifest non-null, which Equals, GetHashCode and
            // ShouldSerializeApplicationManifest depend on, since they call members on it without
            // checking.
            [Throws(typeof(ArgumentNullException))]
            set { _applicationManifest = Always.PassThroughNonNull(value, nameof(value)); }
        }
// ReSharper restore InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAApplicationManifest _applicationManifest = new UAApplicationManifest();

// ReSharper disable InconsistentNaming
        /// <include file='DocComments.xml' path='EasyOpc/UA/Engine/UAClientServerApplicationParameters/ApplicationUriTemplateString/Documentation/*'/>
        [Description("Specifies the application URI template string, which is used unless the application URI string is given in the application manifest.")]
        [DefaultValue(DefaultApplicationUriTemplateString)]
        [DisplayName("Application URI Template String")]
        [DataMember]
        [PropertyBehavior(true)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        public string ApplicationUriTemplateString
        {
            [ThrowsNothing]
            get { return _applicationUriTemplateString; }
            // Null is rejected here. The COM interface setter turns a null into an empty string
            // before it reaches this setter.
            [Throws(typeof(ArgumentNullException))]
            set { _applicationUriTemplateString = Always.PassThroughNonNull(value, nameof(value)); }
        }
// ReSharper restore InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _applicationUriTemplateString = DefaultApplicationUriTemplateString;

// ReSharper disable InconsistentNaming
        /// <include file='DocComments.xml' path='EasyOpc/UA/Engine/UAClientServerApplicationParameters/AutoGenerateInstanceCertificate/Documentation/*'/>
        [Description("Determines whether the application will automatically generate its instance certificate when not present.")]
        [DefaultValue(true)]
        [DisplayName("Auto-Generate Instance Certificate")]
        [DataMember]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool AutoGenerateInstanceCertificate { get; set; }

        /// <include file='DocComments.xml' path='EasyOpc/UA/Engine/UAClientServerApplicationParameters/AutoTrustInstanceCertificate/Documentation/*'/>
        [Description("Determines whether the newly created application instance certificate will also be placed into the trusted peers certificate store.")]
        [DefaultValue(true)]
        [DisplayName("Auto-Trust Instance Certificate")]
        [DataMember]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool AutoTrustInstanceCertificate { get; set; } = true;
// ReSharper restore InconsistentNaming

// ReSharper disable InconsistentNaming
        /// <include file='DocComments.xml' path='EasyOpc/UA/Engine/UAClientServerApplicationParameters/HostNames/Documentation/*'/>
        [Description("A collection of host names for the application instance.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        [DisplayName("Host Names")]
        [IgnoreDataMember]
        [XmlIgnore]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public StringCollection HostNames
        {
            // HostNames is excluded from data contract and XmlSerializer handling; HostNamesString
            // is the member exposed there. GetObjectData and WriteXmlElement still write the
            // collection itself under "HostNames".
            get { return _hostNames; }
            // Replaces the whole collection object and refuses a null collection. Code that kept a
            // reference to the previous collection will no longer see changes.
            set { _hostNames = Always.PassThroughAllNonNull(value, nameof(value)); }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private StringCollection _hostNames = new StringCollection();

        /// <include file='DocComments.xml' path='EasyOpc/UA/Engine/UAClientServerApplicationParameters/HostNamesString/Documentation/*'/>
        [Description("A comma-separated list of host names for the application instance.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true)]
        [DisplayName("Host Names String")]
        [DefaultValue("")]
        [DataMember]
        [PropertyBehavior(true)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        public string HostNamesString
        {
            // Gives a string view of HostNames built by FormatList, so it always reflects the
            // current contents of the collection.
            get { return HostNames.FormatList(); }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // ParseList works on the existing HostNames collection object; no new collection
                // is assigned. The COM setter passes an empty string for null, so null never
                // reaches this check from COM.
                HostNames.ParseList(value);
            }
        }

        /// <include file='DocComments.xml' path='EasyOpc/UA/Engine/UAClientServerApplicationParameters/InstanceCertificateGenerationParameters/Documentation/*'/>
        [Description("Contains parameters that determine how application instance certificates are generated.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Instance Certificate Generation Parameters")]
        [DataMember]
        [PropertyBehavior(true)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        public CertificateGenerationParameters InstanceCertificateGenerationParameters
        {
            [ThrowsNothing]
            get { return _instanceCertificateGenerationParameters; }
            // Null is rejected; Reset and ReadXmlElement put in a fresh default object instead of
            // null.
            [Throws(typeof(ArgumentNullException))]
            set { _instanceCertificateGenerationParameters = Always.PassThroughNonNull(value, nameof(value)); }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private CertificateGenerationParameters _instanceCertificateGenerationParameters = new CertificateGenerationParameters();

        /// <include file='DocComments.xml' path='EasyOpc/UA/Engine/UAClientServerApplicationParameters/InstanceCertificatePrivateKeyPassword/Documentation/*'/>
        [Description("The password for the private key of the default application instance certificate.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue("")]
        [DisplayName("Instance Certificate Private Key Password")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [IsValueEvident(false)]
        [NotNull]
        public string InstanceCertificatePrivateKeyPassword
        {
            // The default instance certificate password is the dictionary entry under the empty
            // sub-id, so this property and InstanceCertificatePrivateKeyPasswordDictionary share
            // one storage. It has no DataMember of its own and is persisted only as part of the
            // dictionary. When no such entry exists, the getter returns an empty string.
            [ThrowsNothing]
            get { return FindInstanceCertificatePrivateKeyPassword(""); }
            // Writes the empty sub-id entry, which makes the dictionary count non-zero, so
            // WriteXmlElement will then emit the dictionary element.
            [Throws(typeof(ArgumentNullException))]
            set { _instanceCertificatePrivateKeyPasswordDictionary[""] = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <include file='DocComments.xml' path='EasyOpc/UA/Engine/UAClientServerApplicationParameters/InstanceCertificatePrivateKeyPasswordDictionary/Documentation/*'/>
        [Description("Dictionary of passwords for the private keys of instance certificates, keyed by the certificate sub-id.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Instance Certificate Private Key Password Dictionary")]
        [RefreshProperties(RefreshProperties.All)]
        [DataMember]
        [PropertyBehavior(true)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [ElementsNotNull]
        public StringStringDictionary InstanceCertificatePrivateKeyPasswordDictionary
        {
            [ThrowsNothing]
            get { return _instanceCertificatePrivateKeyPasswordDictionary; }
            // Replaces the dictionary object as a whole. The InstanceCertificatePrivateKeyPassword
            // getter and setter always work on whichever dictionary is stored at that moment.
            [Throws(typeof(ArgumentNullException))]
            set { _instanceCertificatePrivateKeyPasswordDictionary = Always.PassThroughAllNonNull(value, nameof(value)); }
        }
        /// <summary>
        /// Besides this setter, the copy constructor, the SerializationInfo constructor,
        /// ReadXmlElement and ResetInstanceCertificatePrivateKeyPasswordDictionary also replace
        /// this field directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private StringStringDictionary _instanceCertificatePrivateKeyPasswordDictionary = new StringStringDictionary();
// ReSharper restore InconsistentNaming

// ReSharper disable InconsistentNaming
        /// <include file='DocComments.xml' path='EasyOpc/UA/Engine/UAClientServerApplicationParameters/RelaxedCertificateSearch/Documentation/*'/>
        [Description("Determines whether it will be allowed to find the certificate just by its common name.")]
        [DefaultValue(true)]
        [DisplayName("Relaxed Certificate Search")]
        [DataMember]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool RelaxedCertificateSearch { get; set; } = true;
// ReSharper restore InconsistentNaming

        /// <include file='DocComments.xml' path='EasyOpc/UA/Engine/UAClientServerApplicationParameters/SoftwareCertificates/Documentation/*'/>
        [Description("The software certificate collection of this OPC-UA client engine.")]
        [DisplayName("Software Certificates")]
        [NotNull]
        [ItemNotNull]
        [XmlIgnore]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public PkiCertificateCollection SoftwareCertificates
        {
            // Not a DataMember and XmlIgnore'd; WriteXmlElement does not write it and
            // ReadXmlElement does not read it, so an XML round trip keeps the certificates already
            // in the instance. Binary serialization does carry it.
            [Pure]
            [ThrowsNothing]
            get
            {
                // The lock makes concurrent first reads agree: only one of them creates the
                // collection, and the others return that same object.
                lock (_serialize)
                {
                    if (_softwareCertificates == null)
                        _softwareCertificates = DefaultSoftwareCertificates;
                    return _softwareCertificates;
                }
            }
            // Private, so outside code can only change the contents of the collection, never
            // replace it. Replacement happens only in Reset and in the SerializationInfo
            // constructor.
            [ThrowsNothing]
            private set
            {
                lock (_serialize)
                    _softwareCertificates = value;
            }
        }

// ReSharper disable InconsistentNaming
        /// <include file='DocComments.xml' path='EasyOpc/UA/Engine/UAClientServerApplicationParameters/ValidateOwnInstanceCertificate/Documentation/*'/>
        [Description("Determines whether the application will validate its own instance certificate before a connection with the other party is established.")]
        [DefaultValue(false)]
        [DisplayName("Validate Own Instance Certificate")]
        [DataMember]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool ValidateOwnInstanceCertificate
        {
            [Pure]
            get => _validateOwnInstanceCertificate;
            set => _validateOwnInstanceCertificate = value;
        }
// ReSharper restore InconsistentNaming

        #region Overrides of Object

        // ReSharper disable once AssignNullToNotNullAttribute
        // ReSharper disable once PossibleNullReferenceException
        /// <summary />
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // A null argument is never equal, and the same reference is always equal, so the
            // field-by-field comparison is skipped for those cases.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The runtime types must match exactly, so a derived instance never equals a base
            // instance, even when every setting is the same.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAClientServerApplicationParameters) obj);
        }

        #endregion // Overrides of Object

        /// <include file='DocComments.xml' path='EasyOpc/UA/Engine/UAClientServerApplicationParameters/FindInstanceCertificatePrivateKeyPassword/Documentation/*'/>
        [Description("Finds the private key password configured for the given instance certificate sub-id.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public string FindInstanceCertificatePrivateKeyPassword([NotNull] string certificateSubId)
        {
            // Find yields null when the sub-id has no entry, and the ?? turns that into an empty
            // string, so callers never receive null. Example: with an entry only under the empty
            // sub-id, asking for "Sub1" returns an empty string. A null sub-id throws
            // ArgumentNullException.
            return _instanceCertificatePrivateKeyPasswordDictionary.Find(Always.PassThroughNonNull(certificateSubId, nameof(certificateSubId))) ?? "";
        }

        /// <summary />
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Overflow in the multiply-and-XOR steps wraps instead of throwing, because of
            // unchecked.
            unchecked
            {
                // Only the base hash, the manifest and the software certificates feed the hash.
                // These are a subset of what Equals compares, so instances that Equals accepts
                // still get equal hashes, provided each part's hash agrees with its own equality.
                // Changing the manifest or the certificates changes the hash, so an instance used
                // as a dictionary key must not be modified while it is a key.
                var result = base.GetHashCode();
                result = (result*397) ^ ApplicationManifest.GetHashCode();
                result = (result*397) ^ SoftwareCertificates.HashCodeOfElements();
                return result;
            }
        }

        /// <summary />
        [ThrowsNothing]
        public virtual void Reset()
        {
            // HostNames is cleared in place, which keeps the same collection object. The manifest,
            // the generation parameters, the password dictionary and the software certificates are
            // instead replaced by new objects, so references taken before Reset no longer reach
            // the live settings. Reset is virtual and both public constructors call it, so an
            // override runs before the derived constructor's body.
            ResetHostNames();
            AllowHostExpansionToFqdn = true;
            AllowHostExpansionToIPAddress = true;
            ResetApplicationManifest();
            // Assigned through the setter; the constant is never null, so the setter's check
            // always passes here.
            ApplicationUriTemplateString = DefaultApplicationUriTemplateString;
            AutoGenerateInstanceCertificate = true;
            AutoTrustInstanceCertificate = true;
            ResetInstanceCertificateGenerationParameters();
            ResetInstanceCertificatePrivateKeyPasswordDictionary();
            RelaxedCertificateSearch = true;
            ResetSoftwareCertificates();
            ValidateOwnInstanceCertificate = false;
        }

        #region Implementation of ICloneable

        /// <summary />
        [ThrowsNothing]
        public override object Clone()
        {
            // DeepClone calls the copy constructor of this exact class, so the clone is a
            // UAClientServerApplicationParameters even when this instance is of a derived type.
            return DeepClone();
        }

        #endregion

        #region Implementation of ISerializable

        /// <summary />
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The base writes its entries first; the named entries added after it must match the
            // names read by the SerializationInfo constructor.
            base.GetObjectData(info, context);
            info.AddValue("AllowHostExpansionToFqdn", AllowHostExpansionToFqdn);
            info.AddValue("AllowHostExpansionToIPAddress", AllowHostExpansionToIPAddress);
            info.AddValue("ApplicationManifest", ApplicationManifest);
            info.AddValue("ApplicationUriTemplateString", ApplicationUriTemplateString);
            info.AddValue("AutoGenerateInstanceCertificate", AutoGenerateInstanceCertificate);
            info.AddValue("AutoTrustInstanceCertificate", AutoTrustInstanceCertificate);
            // HostNames is written here even though it is IgnoreDataMember; that attribute has no
            // effect on this ISerializable path.
            info.AddValue("HostNames", HostNames);
            info.AddValue("InstanceCertificateGenerationParameters", InstanceCertificateGenerationParameters);
            info.AddValue("InstanceCertificatePrivateKeyPasswordDictionary", InstanceCertificatePrivateKeyPasswordDictionary);
            info.AddValue("RelaxedCertificateSearch", RelaxedCertificateSearch);
            // Reads through the getter, so a collection is created under the lock if none existed
            // yet, and an empty collection is written rather than null.
            info.AddValue("SoftwareCertificates", SoftwareCertificates);
            info.AddValue("ValidateOwnInstanceCertificate", ValidateOwnInstanceCertificate);
        }
        #endregion

        #region Implementation of _UAClientServerApplicationParameters

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UAClientServerApplicationParameters.DisplayString
        {
            // Returns this object's ToString result to COM clients.
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string _UAClientServerApplicationParameters.StandardName
        {
            // Forwards to the base class's implementation of the COM _Parameters interface through
            // a cast, so both COM interfaces read and write the same StandardName.
            [ThrowsNothing]
            get { return ((BaseLib.ComTypes._Parameters)this).StandardName; }
            [Throws(typeof(ArgumentException))]
            set { ((BaseLib.ComTypes._Parameters)this).StandardName = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UAClientServerApplicationParameters.HostNamesString
        {
            get { return HostNamesString; }
            // COM clients can pass a null string, and it is turned into an empty string so that
            // the public setter's ArgumentNullException is not raised through COM.
            set { HostNamesString = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UAClientServerApplicationParameters.ApplicationUriTemplateString
        {
            get { return ApplicationUriTemplateString; }
            // A null template from COM is stored as an empty string instead of throwing.
            set { ApplicationUriTemplateString = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UAClientServerApplicationParameters.InstanceCertificatePrivateKeyPassword
        {
            get { return InstanceCertificatePrivateKeyPassword; }
            // A null password from COM becomes an empty string, which is stored under the empty
            // sub-id entry.
            set { InstanceCertificatePrivateKeyPassword = value ?? ""; }
        }

        [ThrowsNothing]
        string _UAClientServerApplicationParameters.FindInstanceCertificatePrivateKeyPassword(string certificateSubId)
        {
            // A null sub-id from COM is looked up as the empty sub-id, which is where the default
            // certificate password lives.
            return FindInstanceCertificatePrivateKeyPassword(certificateSubId ?? "");
        }

        Type _UAClientServerApplicationParameters.GetType()
        {
            // base.GetType() is object.GetType(), so COM clients get the runtime type, including a
            // derived type.
            return base.GetType();
        }

        #endregion // Implementation of _UAClientServerApplicationParameters

        /// <summary />
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UAClientServerApplicationParameters other)
        {
            // Every stored setting is compared here. HostNames and SoftwareCertificates are
            // compared in order, so ["a","b"] and ["b","a"] are not equal. The password dictionary
            // is compared pair by pair in its enumeration order, so the result depends on the
            // order in which the dictionary yields its entries.
            Always.RequiresNotNull(other, nameof(other));
            return
                base.Equals(other) &&
                AllowHostExpansionToFqdn == other.AllowHostExpansionToFqdn &&
                AllowHostExpansionToIPAddress == other.AllowHostExpansionToIPAddress &&
                ApplicationManifest.Equals(other.ApplicationManifest) &&
                ApplicationUriTemplateString == other.ApplicationUriTemplateString &&
                AutoGenerateInstanceCertificate == other.AutoGenerateInstanceCertificate &&
                AutoTrustInstanceCertificate == other.AutoTrustInstanceCertificate &&
                HostNames.SequenceEqual(other.HostNames) &&
                InstanceCertificateGenerationParameters.Equals(other.InstanceCertificateGenerationParameters) &&
                InstanceCertificatePrivateKeyPasswordDictionary.SequenceEqual(other.InstanceCertificatePrivateKeyPasswordDictionary, KeyValuePairEqualityComparer<string, string>.Default) &&
                RelaxedCertificateSearch == other.RelaxedCertificateSearch &&
                SoftwareCertificates.SequenceEqual(other.SoftwareCertificates) &&
                ValidateOwnInstanceCertificate == other.ValidateOwnInstanceCertificate;
        }

        /// <summary />
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            // The reader is forward-only, so the elements below must be read in exactly the order
            // that WriteXmlElement writes them. Each element left out by the writer gets the same
            // default the writer compared against.
            base.ReadXmlElement(reader);
            AllowHostExpansionToFqdn = reader.ReadElementContentAsBooleanWithDefault("AllowHostExpansionToFqdn", XmlNs, true);
            AllowHostExpansionToIPAddress = reader.ReadElementContentAsBooleanWithDefault("AllowHostExpansionToIPAddress", XmlNs, true);
            ApplicationManifest = reader.DeserializeWithDefault("ApplicationManifest", XmlNs, DefaultApplicationManifest);
            ApplicationUriTemplateString = reader.ReadElementContentAsStringWithDefault("ApplicationUriTemplateString", XmlNs, DefaultApplicationUriTemplateString);
            AutoGenerateInstanceCertificate = reader.ReadElementContentAsBooleanWithDefault("AutoGenerateInstanceCertificate", XmlNs, true);
            AutoTrustInstanceCertificate = reader.ReadElementContentAsBooleanWithDefault("AutoTrustInstanceCertificate", XmlNs, true);
            // A missing HostNames element gives an empty collection; this matches the writer,
            // which leaves the element out when the collection is empty.
            HostNames = reader.DeserializeWithDefault("HostNames", XmlNs, new StringCollection());
            InstanceCertificateGenerationParameters = reader.DeserializeWithDefault("InstanceCertificateGenerationParameters", XmlNs, DefaultInstanceCertificateGenerationParameters);
            // IsStartElement only checks whether the current element has this name, without
            // consuming it. When the dictionary element is absent, an empty dictionary is put in
            // place so that no passwords remain from an earlier state.
            if (reader.IsStartElement(nameof(InstanceCertificatePrivateKeyPasswordDictionary), XmlNs))
                _instanceCertificatePrivateKeyPasswordDictionary = reader.DeserializeNotNull<StringStringDictionary>(nameof(InstanceCertificatePrivateKeyPasswordDictionary), XmlNs);
            else
                ResetInstanceCertificatePrivateKeyPasswordDictionary();
            RelaxedCertificateSearch = reader.ReadElementContentAsBooleanWithDefault("RelaxedCertificateSearch", XmlNs, true);
            // SoftwareCertificates is not read here, and the existing collection is left
            // unchanged.
            ValidateOwnInstanceCertificate = reader.ReadElementContentAsBooleanWithDefault("ValidateOwnInstanceCertificate", XmlNs, false);
        }

        /// <summary />
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            // Each element is left out when its value equals the default. For example,
            // AllowHostExpansionToFqdn set to true writes nothing and reads back as true, while
            // false writes an element that reads back as false.
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsBooleanWithDefault("AllowHostExpansionToFqdn", XmlNs, AllowHostExpansionToFqdn, true);
            writer.WriteElementStringAsBooleanWithDefault("AllowHostExpansionToIPAddress", XmlNs, AllowHostExpansionToIPAddress, true);
            writer.SerializeWithDefault("ApplicationManifest", XmlNs, ApplicationManifest, DefaultApplicationManifest);
            writer.WriteElementStringWithDefault("ApplicationUriTemplateString", XmlNs, ApplicationUriTemplateString, DefaultApplicationUriTemplateString);
            writer.WriteElementStringAsBooleanWithDefault("AutoGenerateInstanceCertificate", XmlNs, AutoGenerateInstanceCertificate, true);
            writer.WriteElementStringAsBooleanWithDefault("AutoTrustInstanceCertificate", XmlNs, AutoTrustInstanceCertificate, true);
            // An empty HostNames produces no element; the reader then supplies a new empty
            // collection, so the round trip still gives an empty list.
            if (ShouldSerializeHostNames())
                writer.Serialize("HostNames", XmlNs, HostNames);
            writer.SerializeWithDefault("InstanceCertificateGenerationParameters", XmlNs, InstanceCertificateGenerationParameters, DefaultInstanceCertificateGenerationParameters);
            // Written only when the dictionary has entries. Setting
            // InstanceCertificatePrivateKeyPassword is enough to create an entry, so that password
            // alone causes the dictionary element to appear.
            if (ShouldSerializeInstanceCertificatePrivateKeyPasswordDictionary())
                writer.Serialize(nameof(InstanceCertificatePrivateKeyPasswordDictionary), XmlNs, InstanceCertificatePrivateKeyPasswordDictionary);
            writer.WriteElementStringAsBooleanWithDefault("RelaxedCertificateSearch", XmlNs, RelaxedCertificateSearch, true);
            writer.WriteElementStringAsBooleanWithDefault("ValidateOwnInstanceCertificate", XmlNs, ValidateOwnInstanceCertificate, false);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ThrowsNothing]
        internal string ApplicationNameTemplateString
        {
            // Returns the same one-character string on every read; nothing in this class reads it.
            get { return "!"; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // Worked out on each read from the data contract namespace of this class.
            // ReadXmlElement and WriteXmlElement both use it for every element, so both sides look
            // for the same namespace.
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace<UAClientServerApplicationParameters>(this); }
        }

        /// <summary />
        [NotNull]
        [ThrowsNothing]
        private UAClientServerApplicationParameters DeepClone()
        {
            // Relies on the copy constructor, which resets and then copies each setting.
            return new UAClientServerApplicationParameters(this);
        }

        /// <summary />
        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Clears the existing collection, unlike the other Reset helpers, which assign new
        /// objects.
        /// </summary>
        [ThrowsNothing]
        private void ResetHostNames()
        {
            HostNames.Clear();
        }

        /// <summary>
        /// The private ShouldSerialize and Reset pairs follow the System.ComponentModel naming
        /// convention that designers find through reflection. WriteXmlElement also calls this one
        /// and the dictionary one directly.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeHostNames()
        {
            return HostNames.Count != 0;
        }

        [ThrowsNothing]
        private void ResetApplicationManifest()
        {
            // Gets a newly built manifest each time, so resetting never shares an object with
            // another instance.
            ApplicationManifest = DefaultApplicationManifest;
        }

        [ThrowsNothing]
        private bool ShouldSerializeApplicationManifest()
        {
            // True only when the manifest differs from a freshly built default, which depends on
            // UAApplicationManifest.Equals comparing values.
            return !ApplicationManifest.Equals(DefaultApplicationManifest);
        }

        [ThrowsNothing]
        private void ResetInstanceCertificateGenerationParameters()
        {
            // Replaces the generation parameters with a new default object through the
            // null-checked setter.
            InstanceCertificateGenerationParameters = DefaultInstanceCertificateGenerationParameters;
        }

        [ThrowsNothing]
        private bool ShouldSerializeInstanceCertificateGenerationParameters()
        {
            // Compares against a fresh default object, in the same way as the manifest check.
            return !InstanceCertificateGenerationParameters.Equals(DefaultInstanceCertificateGenerationParameters);
        }

        [ThrowsNothing]
        private void ResetInstanceCertificatePrivateKeyPasswordDictionary()
        {
            // Replaces the dictionary with a new empty one, which also removes the default
            // password stored under the empty sub-id.
            _instanceCertificatePrivateKeyPasswordDictionary = new StringStringDictionary();
        }

        [ThrowsNothing]
        private bool ShouldSerializeInstanceCertificatePrivateKeyPasswordDictionary()
        {
            // A dictionary holding only the default password still counts as non-empty.
            return InstanceCertificatePrivateKeyPasswordDictionary.Count != 0;
        }

        [ThrowsNothing]
        private void ResetSoftwareCertificates()
        {
            // Goes through the private setter, so the new collection is stored under the lock.
            SoftwareCertificates = DefaultSoftwareCertificates;
        }

        [ThrowsNothing]
        private bool ShouldSerializeSoftwareCertificates()
        {
            // Compares element by element against a freshly built default collection.
            return !SoftwareCertificates.SequenceEqual(DefaultSoftwareCertificates);
        }
    }
}
