/*
 * Holds the application-level settings of an OPC-UA client engine: certificate store locations,
 * application identity strings, configuration sources, retry and reconnection timings, the
 * notifier mode and a software certificate collection. Values enter through the public constructor
 * (which calls Reset), the copy constructor, binary deserialization or ReadXmlElement, and leave
 * through GetObjectData or WriteXmlElement, so the key and element names in each pair must stay
 * matched. String properties reject null at their setters, while the explicit COM interface
 * members turn null into an empty string before calling them. Equality and hashing cover all
 * twelve settings, and the certificate collection is compared element by element.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

using BriviNex.EasyOpc.UA.Engine.ComTypes;


namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Contains parameters that influence the behavior of the component on the application level.
    /// </summary>
    [DesignableAttribute]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UAClientEngineParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UAClientEngineParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAClientEngineParameters))]
    [ComVisible(true)]
    [Guid("2128889E-747F-44F3-807F-874BA51887DC")]
    [Description("Contains parameters that influence the behavior of the component on the application level.")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Serializable]
    public class UAClientEngineParameters : Parameters, _UAClientEngineParameters
    {
        /// <summary>
        /// Default value of the <see cref="AllowCertificatePrompt"/> property.
        /// </summary>
        public const bool DefaultAllowCertificatePrompt = true;

        /// <summary>
        /// Path where the application will store its application instance certificate.
        /// </summary>
        public const string DefaultApplicationCertificateStore = @"%CommonApplicationData%\OPC Foundation\CertificateStores\MachineDefault";

        /// <exclude/>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Obsolete("It is strongly recommended to use the AplicationName property instead of ApplicationCertificateSubject.")]
        public const string DefaultApplicationCertificateSubject = "";

        /// <summary>
        /// Default value of the <see cref="ApplicationName"/> property.
        /// </summary>
        public const string DefaultApplicationName = "";

        /// <summary>
        /// Default value of the <see cref="ApplicationUriString"/> property.
        /// </summary>
        public const string DefaultApplicationUriString = "";

        /// <summary>
        /// Default value of the <see cref="ConfigurationSources"/> property.
        /// </summary>
        public const UAConfigurationSources DefaultConfigurationSources = UAConfigurationSources.Internal | UAConfigurationSources.AppConfig;

        /// <summary>
        /// Default value of the <see cref="ProductUriString"/> property.
        /// </summary>
        public const string DefaultProductUriString = "";

        /// <summary>
        /// Default value of the <see cref="ReconnectionPeriod"/> property.
        /// </summary>
        public const int DefaultReconnectionPeriod = 5000;

        /// <summary>
        /// Default value of the <see cref="RetrialDelay"/> property.
        /// </summary>
        public const int DefaultRetrialDelay = 600000;

        /// <summary>
        /// Default value of the <see cref="TrustedPeersCertificateStore"/> property.
        /// </summary>
        public const string DefaultTrustedPeersCertificateStore = @"%CommonApplicationData%\OPC Foundation\CertificateStores\UA Applications";

        /// <summary>
        /// Default value of the <see cref="UseParallelNotifier"/> property.
        /// </summary>
        public const bool DefaultUseParallelNotifier = true;

        [NotNull]
        private readonly object _serialize = new object();

        private bool _allowCertificatePrompt;

        /// <summary>
        /// This string field and the other string fields below are kept non-null only by their
        /// property setters and are checked by ObjectInvariant; any new constructor that writes a
        /// field directly instead of going through the setter must still give it a non-null value.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _applicationCertificateStore;

        [NotNull, Obsolete, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _applicationCertificateSubject;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _applicationName;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _applicationUriString;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _productUriString;

        /// <summary>
        /// The retrial delay is in milliseconds; its default of 600000 comes to ten minutes.
        /// </summary>
        private int _retrialDelay;
        /// <summary>
        /// The reconnection period is in milliseconds; its default of 5000 comes to five seconds.
        /// </summary>
        private int _reconnectionPeriod;

        /// <summary>
        /// Stays null until SoftwareCertificates is first read or restored by deserialization. Always go through the property
        /// rather than this field.
        /// </summary>
        [NonSerialized, CanBeNull]
        private PkiCertificateCollection _softwareCertificates;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _trustedPeersCertificateStore;

        private bool _useParallelNotifier;

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAClientEngineParameters()
        {
            // Reset is overridable, as the suppressed analyser warning notes, so an override in a
            // derived class runs before that class's own constructor body and sees its fields
            // still at their default values.
            Reset();
        }

        /// <summary>
        /// Copies each setting through its public setter, so the same not-null rules apply as for
        /// direct assignment. Reset is not called here, and SoftwareCertificates is not assigned,
        /// so the new instance builds its own collection through the lazy getter on first read
        /// instead of sharing the source's collection.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAClientEngineParameters(
            [NotNull] UAClientEngineParameters clientEngineParameters)
        {
            ContractUtils.RequiresNotNull(clientEngineParameters, nameof(clientEngineParameters));
            // These contract checks declare that every string property of the source is non-null;
            // each value below is still checked again by the setter it passes through.
            Contract.Requires<ArgumentException>(clientEngineParameters.ApplicationCertificateStore != null);
            Contract.Requires<ArgumentException>(clientEngineParameters.ApplicationCertificateSubject != null);
            Contract.Requires<ArgumentException>(clientEngineParameters.ApplicationName != null);
            Contract.Requires<ArgumentException>(clientEngineParameters.ApplicationUriString != null);
            Contract.Requires<ArgumentException>(clientEngineParameters.ProductUriString != null);
            Contract.Requires<ArgumentException>(clientEngineParameters.TrustedPeersCertificateStore != null);
            AllowCertificatePrompt = clientEngineParameters.AllowCertificatePrompt;
            ApplicationCertificateStore = clientEngineParameters.ApplicationCertificateStore;
            ApplicationCertificateSubject = clientEngineParameters.ApplicationCertificateSubject;
            ApplicationName = clientEngineParameters.ApplicationName;
            ApplicationUriString = clientEngineParameters.ApplicationUriString;
            ConfigurationSources = clientEngineParameters.ConfigurationSources;
            ProductUriString = clientEngineParameters.ProductUriString;
            RetrialDelay = clientEngineParameters.RetrialDelay;
            ReconnectionPeriod = clientEngineParameters.ReconnectionPeriod;
            TrustedPeersCertificateStore = clientEngineParameters.TrustedPeersCertificateStore;
            UseParallelNotifier = clientEngineParameters.UseParallelNotifier;
        }

        /// <summary>
        /// Reads back the twelve values that GetObjectData stores, using the same key names.
        /// SerializationInfo throws when a key is missing, so renaming a key on only one side
        /// breaks the round trip. The base constructor runs first and restores the base class's own
        /// entries.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAClientEngineParameters(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
            AllowCertificatePrompt = info.GetBoolean(@"AllowCertificatePrompt");
            ApplicationCertificateStore = info.GetString(@"ApplicationCertificateStore");
            ApplicationCertificateSubject = info.GetString(@"ApplicationCertificateSubject");
            ApplicationName = info.GetString(@"ApplicationName");
            ApplicationUriString = info.GetString(@"ApplicationUriString");
            // SerializationInfo has no typed getter for enums, so the value comes back through
            // GetValue with the enum type and is then cast.
            ConfigurationSources = (UAConfigurationSources) info.GetValue(@"ConfigurationSources", typeof(UAConfigurationSources));
            ProductUriString = info.GetString(@"ProductUriString");
            RetrialDelay = info.GetInt32(@"RetrialDelay");
            ReconnectionPeriod = info.GetInt32(@"ReconnectionPeriod");
            SoftwareCertificates = (PkiCertificateCollection) info.GetValue(@"SoftwareCertificates", typeof(PkiCertificateCollection));
            TrustedPeersCertificateStore = info.GetString(@"TrustedPeersCertificateStore");
            UseParallelNotifier = info.GetBoolean(@"UseParallelNotifier");
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// True if the operands are equal, false otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] UAClientEngineParameters left, [CanBeNull] UAClientEngineParameters right)
        {
            // The static object.Equals returns true for the same reference or for two nulls, and
            // false when only one side is null. Otherwise it calls the virtual Equals(object)
            // below, so neither operator throws on a null operand.
            return (Equals(left, right));
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// True if the operangs are not equal, false otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] UAClientEngineParameters left, [CanBeNull] UAClientEngineParameters right)
        {
            // Negates the same null-tolerant comparison that operator == uses, so the two
            // operators always give opposite answers.
            return (!Equals(left, right));
        }

        /// <summary>
        /// Gets the default client engine parameters object.
        /// </summary>
        [NotNull]
        public static UAClientEngineParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAClientEngineParameters>();
                // The factory's default instance is cast to this type; if it held an object of
                // another type, the cast would throw InvalidCastException.
                return ((UAClientEngineParameters) Factory.DefaultInstance);
            }
        }

        /// <summary>
        /// This is the value that ResetSoftwareCertificates assigns and the baseline that
        /// ShouldSerializeSoftwareCertificates compares against. Each read calls
        /// Views.SoftwareCertificates() again; nothing is cached here.
        /// </summary>
        [NotNull]
        private static PkiCertificateCollection DefaultSoftwareCertificates
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<PkiCertificateCollection>();
                return (Views.SoftwareCertificates());
            }
        }

        /// <summary>
        /// Determines whether the component can interact with the user when checking or creating an application instance certificate.
        /// </summary>
        [DataMember, DefaultValue(DefaultAllowCertificatePrompt)]
        [PropertyBehavior(true)]
        [ValidValue(false), ValidValue(true)]
        [Description("Determines whether the component can interact with the user when checking or creating an application instance certificate.")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Allow Certificate Prompt")]
        public bool AllowCertificatePrompt
        {
            // RefreshProperties.All on this property makes a property grid re-query every property
            // after it changes.
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return (_allowCertificatePrompt); }
            set { _allowCertificatePrompt = value; }
        }

        /// <summary>
        /// The store containing application instance certificate (or where the application instance certificate will be created).
        /// </summary>
        [DataMember, DefaultValue(DefaultApplicationCertificateStore)]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("The store containing application instance certificate (or where the application instance certificate will be created).")]
        [DisplayName("Application Certificate Store")]
        public string ApplicationCertificateStore
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                // The setter's not-null check and the object invariant keep the field non-null
                // after construction, so this postcondition holds without a fallback.
                ContractUtils.EnsuresNotNullResult<string>();
                return (_applicationCertificateStore);
            }
            set
            {
                // Only null is refused; an empty string is accepted. COM callers reach this setter
                // through the explicit interface member, which substitutes an empty string for
                // null first.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _applicationCertificateStore = value;
            }
        }

        /// <summary>
        /// The subject name of the client application certificate. When empty, the component will make a subject name automatically.
        /// </summary>
        [DataMember, DefaultValue(DefaultApplicationCertificateSubject)]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("The subject name of the client application certificate. When empty, the component will make a subject name automatically.")]
        [DisplayName("Application Certificate Subject")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Obsolete("It is strongly recommended to use the AplicationName property instead.")]
        public string ApplicationCertificateSubject
        {
            // Although it is hidden from property grids and IntelliSense, this setting is still
            // copied, serialized, read from and written to XML, hashed and compared like the other
            // settings, so its value survives every round trip.
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return (_applicationCertificateSubject);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _applicationCertificateSubject = value;
            }
        }

        /// <summary>
        /// The OPC-UA client application name. When empty, the component will make an application name automatically.
        /// </summary>
        [DataMember, DefaultValue(DefaultApplicationName)]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("The OPC-UA client application name. When empty, the component will make an application name automatically.")]
        [DisplayName("Application Name")]
        public string ApplicationName
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return (_applicationName);
            }
            set
            {
                // An empty string is accepted and is the declared default; only null is rejected.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _applicationName = value;
            }
        }

        /// <summary>
        /// The OPC-UA client application URI string. When empty, the component will make a URI string automatically.
        /// </summary>
        [DataMember, DefaultValue(DefaultApplicationUriString)]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [Description("The OPC-UA client application URI string. When empty, the component will make a URI string automatically.")]
        [DisplayName("Application URI string")]
        public string ApplicationUriString
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return (_applicationUriString);
            }
            set
            {
                // No URI syntax is checked here; any non-null string is stored as given.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _applicationUriString = value;
            }
        }

        /// <summary>
        /// <para>
        /// Determines the sources of the UA configuration.
        /// </para>
        /// </summary>
        [DataMember, DefaultValue(DefaultConfigurationSources)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UAConfigurationSources))]
        [Description("Determines the sources of the UA configuration.")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Configuration Sources")]
        public UAConfigurationSources ConfigurationSources { get; set; }

        /// <summary>
        /// The OPC-UA client product URI string. When empty, the component will make a URI string automatically.
        /// </summary>
        [DataMember, DefaultValue(DefaultProductUriString)]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [Description("The OPC-UA client product URI string. When empty, the component will make a URI string automatically.")]
        [DisplayName("Product URI string")]
        public string ProductUriString
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return (_productUriString);
            }
            set
            {
                // As with the application URI, any non-null text is stored without parsing it as a
                // URI.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _productUriString = value;
            }
        }

        /// <summary>
        /// A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).
        /// </summary>
        [DataMember, DefaultValue(DefaultRetrialDelay)]
        [PropertyBehavior(true)]
        [ValidValue(1), ValidValue(2000), ValidValue(int.MaxValue)]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [Description("A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).")]
        [DisplayName("Retrial Delay")]
        [Editor("BriviNex.BaseLib.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        public int RetrialDelay
        {
            // The value is in milliseconds, matching the NonZeroMillisecondsInt32Editor that the
            // designer uses for it.
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return (_retrialDelay); }
            set
            {
                _retrialDelay = value;
            }
        }

        /// <summary>
        /// How often the component checks and processes the list of objects that may need reconnection. In milliseconds.
        /// </summary>
        [DataMember, DefaultValue(DefaultReconnectionPeriod)]
        [PropertyBehavior(true)]
        [ValidValue(1), ValidValue(2000), ValidValue(int.MaxValue)]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [Description("How often the component checks and processes the list of objects that may need reconnection. In milliseconds.")]
        [DisplayName("Reconnection Period")]
        [Editor("BriviNex.BaseLib.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        public int ReconnectionPeriod
        {
            // The value is in milliseconds; the default of 5000 means the list of objects needing
            // reconnection is processed every five seconds.
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return (_reconnectionPeriod); }
            set
            {
                _reconnectionPeriod = value;
            }
        }

        /// <summary>
        /// The software certificate collection of this OPC-UA client engine.
        /// </summary>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [XmlIgnore]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        [NotNull]
        [Description("The software certificate collection of this OPC-UA client engine.")]
        [DisplayName("Software Certificates")]
        public PkiCertificateCollection SoftwareCertificates
        {
            // The first read assigns the backing field, so GetHashCode, Equals, GetObjectData and
            // ShouldSerializeSoftwareCertificates all create the collection when they touch this
            // property, even on an instance that has just been constructed or copied.
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<PkiCertificateCollection>();
                // The field is marked NonSerialized; the deserialization constructor restores it.
                // The getter builds the collection on first access and caches it, which is why
                // callers never see null here.
                return (_softwareCertificates ?? (_softwareCertificates = ViewDictionaries.SoftwareCertificates()));
            }
            private set
            {
                // Reset and the deserialization constructor assign through this setter, and it
                // requires a non-null collection.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _softwareCertificates = value;
            }
        }

        /// <summary>
        /// The store containing any trusted peer certificates.
        /// </summary>
        [DataMember, DefaultValue(DefaultTrustedPeersCertificateStore)]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("The store containing any trusted peer certificates.")]
        [DisplayName("Trusted Peers Certificate Store")]
        public string TrustedPeersCertificateStore
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return (_trustedPeersCertificateStore);
            }
            set
            {
                // As with the application certificate store, an empty path is accepted here; only
                // null is rejected.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _trustedPeersCertificateStore = value;
            }
        }

        /// <summary>
        /// Determines whether to show notifications to the user in parallel, in one common dialog.
        /// </summary>
        [DataMember, DefaultValue(DefaultUseParallelNotifier)]
        [PropertyBehavior(true)]
        [ValidValue(false), ValidValue(true)]
        [Description("Determines whether to show notifications to the user in parallel, in one common dialog.")]
        [DisplayName("Use Parallel Notifier")]
        public bool UseParallelNotifier
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return (_useParallelNotifier); }
            set { _useParallelNotifier = value; }
        }

        /// <summary>
        /// Compares the assigned object against this one for equality.
        /// </summary>
        /// <param name="obj">The object to compare against.</param>
        /// <exclude />
        /// <returns>True if the "obj" parameter contains an object equal to this one, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // Null is rejected first, and identity then short-cuts the work. The exact GetType
            // comparison means an instance of a derived class never equals a plain
            // UAClientEngineParameters, which keeps a.Equals(b) and b.Equals(a) in agreement.
            if (obj == null) return (false);
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            // The cast cannot fail here, because the runtime type of obj already matches the
            // runtime type of this instance.
            return (Equals((UAClientEngineParameters) obj));
        }

        /// <summary>
        /// Calculates the hash code.
        /// </summary>
        /// <returns>
        /// Hash code of the object.
        /// </returns>
        public override int GetHashCode()
        {
            // Folds the twelve settings in the same order Equals compares them: the running value
            // is multiplied by 397 and XOR-ed with the next field's hash. For example, with
            // AllowCertificatePrompt true the first step gives (0 * 397) ^ 1 = 1, because a true
            // bool hashes to 1. The next step computes 1 * 397 = 397 and XORs in the hash of the
            // store path. Base class state is left out, which still keeps equal objects at equal
            // hashes, because Equals only narrows the base result further.
            int hashCode = 0;
            // Multiplying by 397 overflows for typical string hashes; in C#'s default unchecked
            // context the result wraps around instead of throwing.
            hashCode = (hashCode * 397) ^ (AllowCertificatePrompt.GetHashCode());
            hashCode = (hashCode * 397) ^ (ApplicationCertificateStore.GetHashCode());
            hashCode = (hashCode * 397) ^ (ApplicationCertificateSubject.GetHashCode());
            hashCode = (hashCode * 397) ^ (ApplicationName.GetHashCode());
            hashCode = (hashCode * 397) ^ (ApplicationUriString.GetHashCode());
            // The enum's underlying integer is XOR-ed in directly, so a flag combination such as
            // Internal | AppConfig contributes the OR of the two flag values.
            hashCode = (hashCode * 397) ^ ((int) ConfigurationSources);
            hashCode = (hashCode * 397) ^ (ProductUriString.GetHashCode());
            // An int needs no GetHashCode call; the value itself is mixed in.
            hashCode = (hashCode * 397) ^ (RetrialDelay);
            hashCode = (hashCode * 397) ^ (ReconnectionPeriod);
            // Equals compares this collection element by element, so whatever HashCodeOfElements
            // computes has to agree for two collections that hold equal elements in the same
            // order, even when they are separate objects.
            hashCode = (hashCode * 397) ^ (SoftwareCertificates.HashCodeOfElements());
            hashCode = (hashCode * 397) ^ (TrustedPeersCertificateStore.GetHashCode());
            hashCode = (hashCode * 397) ^ (UseParallelNotifier.GetHashCode());
            return (hashCode);
        }

        /// <summary>
        /// Returns the string representation of this object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [NotNull]
        public override string ToString()
        {
            // Only three of the twelve settings appear, so two instances can print the same text
            // and still be unequal. With RetrialDelay 600000 and AllowCertificatePrompt true, the
            // text begins "{RetrialDelay=600000, AllowCertificatePrompt=True, ", because a bool
            // formats as True.
            return ("{RetrialDelay=" + RetrialDelay + ", " + "AllowCertificatePrompt=" + AllowCertificatePrompt + ", " + "ConfigurationSources=" + ConfigurationSources + "}");
        }

        /// <summary>
        /// Creates a new object that is a deep copy of the current one.
        /// </summary>
        /// <returns>
        /// A new instance of object that is the copy of the current one.
        /// </returns>
        public override object Clone()
        {
            // Returns object so that it can override the base signature; the typed copy comes from
            // DeepClone.
            return (DeepClone());
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // The base class adds its own entries first. The keys added below must not clash with
            // those entries and must match the reads in the protected constructor one for one.
            base.GetObjectData(info, context);
            info.AddValue(@"AllowCertificatePrompt", AllowCertificatePrompt);
            info.AddValue(@"ApplicationCertificateStore", ApplicationCertificateStore);
#pragma warning disable 612
            info.AddValue(@"ApplicationCertificateSubject", ApplicationCertificateSubject);
#pragma warning restore 612
            info.AddValue(@"ApplicationName", ApplicationName);
            info.AddValue(@"ApplicationUriString", ApplicationUriString);
            // The enum is stored as a boxed value of its own type, which the constructor reads
            // back with GetValue and a cast.
            info.AddValue(@"ConfigurationSources", ConfigurationSources);
            info.AddValue(@"ProductUriString", ProductUriString);
            info.AddValue(@"RetrialDelay", RetrialDelay);
            info.AddValue(@"ReconnectionPeriod", ReconnectionPeriod);
            // Reading the property here creates the cached collection if it was still null, so the
            // stream always holds a collection object.
            info.AddValue(@"SoftwareCertificates", SoftwareCertificates);
            info.AddValue(@"TrustedPeersCertificateStore", TrustedPeersCertificateStore);
            info.AddValue(@"UseParallelNotifier", UseParallelNotifier);
        }

        /// <summary>
        /// The explicit members below make up the COM default interface named by
        /// ComDefaultInterface. They delegate to the public members, and COM clients get the same
        /// short three-setting text that ToString builds.
        /// </summary>
        string _UAClientEngineParameters.DisplayString
        {
            get { return (ToString()); }
        }

        string _UAClientEngineParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // StandardName is implemented explicitly on the base class's _Parameters
                // interface, so the call has to go through a cast to that interface to reach it.
                return (((_Parameters) this).StandardName);
            }
            // The value is passed on unchanged, including null; whatever the base implementation
            // does with null applies here.
            set { ((_Parameters) this).StandardName = value; }
        }

        string _UAClientEngineParameters.ApplicationCertificateStore
        {
            get { return (ApplicationCertificateStore); }
            // A null from a COM caller becomes an empty string, so the public setter's not-null
            // requirement is met; reading the property back then returns the empty string, not
            // null.
            set { ApplicationCertificateStore = value ?? ""; }
        }

        string _UAClientEngineParameters.ApplicationCertificateSubject
        {
            get { return (ApplicationCertificateSubject); }
            // This uses the same null-to-empty mapping as the store path above; for this obsolete
            // subject, an empty value is also the declared default.
            set { ApplicationCertificateSubject = value ?? ""; }
        }

        string _UAClientEngineParameters.ApplicationName
        {
            get { return (ApplicationName); }
            // The null-to-empty mapping applies here too, and the empty string it produces equals
            // DefaultApplicationName.
            set { ApplicationName = value ?? ""; }
        }

        string _UAClientEngineParameters.ApplicationUriString
        {
            get { return (ApplicationUriString); }
            // The null-to-empty mapping applies here too, so a COM client cannot leave this URI
            // null.
            set { ApplicationUriString = value ?? ""; }
        }

        string _UAClientEngineParameters.ProductUriString
        {
            get { return (ProductUriString); }
            // The null-to-empty mapping applies here too, matching DefaultProductUriString.
            set { ProductUriString = value ?? ""; }
        }

        string _UAClientEngineParameters.TrustedPeersCertificateStore
        {
            get { return (TrustedPeersCertificateStore); }
            // The null-to-empty mapping applies here too, but for this store path the empty string
            // differs from the declared default path.
            set { TrustedPeersCertificateStore = value ?? ""; }
        }

        /// <summary>
        /// Combines the base comparison with all twelve settings using short-circuit &amp;&amp;, so
        /// evaluation stops at the first difference. Strings are compared with string.Equals, which
        /// is ordinal and case-sensitive, so store paths that differ only in letter case count as
        /// different. The certificate collections match only when they hold equal elements in the
        /// same order.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAClientEngineParameters other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            // The base result is taken before any setting is compared, so a difference in base
            // state alone makes the instances unequal.
            bool baseResult = base.Equals(other);
#pragma warning disable 162
            // ReSharper disable HeuristicUnreachableCode, ConditionIsAlwaysTrueOrFalse
            return
                baseResult &&
                AllowCertificatePrompt == other.AllowCertificatePrompt &&
                ApplicationCertificateStore.Equals(other.ApplicationCertificateStore) &&
                ApplicationCertificateSubject.Equals(other.ApplicationCertificateSubject) &&
                ApplicationName.Equals(other.ApplicationName) &&
                ApplicationUriString.Equals(other.ApplicationUriString) &&
                ConfigurationSources.Equals(other.ConfigurationSources) &&
                ProductUriString.Equals(other.ProductUriString) &&
                RetrialDelay.Equals(other.RetrialDelay) &&
                ReconnectionPeriod.Equals(other.ReconnectionPeriod) &&
                SoftwareCertificates.SequenceEqual(other.SoftwareCertificates) &&
                TrustedPeersCertificateStore.Equals(other.TrustedPeersCertificateStore) &&
                UseParallelNotifier.Equals(other.UseParallelNotifier);
            // ReSharper restore HeuristicUnreachableCode, ConditionIsAlwaysTrueOrFalse
#pragma warning restore 162
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));

            // After the base class's elements, the settings are read in the same order
            // WriteXmlElement writes them, and each read passes the matching Default constant;
            // keep the two lists in step. SoftwareCertificates has no XML element, so after an XML
            // load the instance keeps whatever collection it already held.
            base.ReadXmlElement(reader);
            AllowCertificatePrompt = reader.ReadElementContentAsBooleanWithDefault("AllowCertificatePrompt", XmlNs, DefaultAllowCertificatePrompt);
            ApplicationCertificateStore = reader.ReadElementContentAsStringWithDefault("ApplicationCertificateStore", XmlNs, DefaultApplicationCertificateStore);
            ApplicationCertificateSubject = reader.ReadElementContentAsStringWithDefault("ApplicationCertificateSubject", XmlNs, DefaultApplicationCertificateSubject);
            ApplicationName = reader.ReadElementContentAsStringWithDefault("ApplicationName", XmlNs, DefaultApplicationName);
            ApplicationUriString = reader.ReadElementContentAsStringWithDefault("ApplicationUriString", XmlNs, DefaultApplicationUriString);
            ConfigurationSources = reader.ReadElementContentAsEnumWithDefault<UAConfigurationSources>("ConfigurationSources", XmlNs, DefaultConfigurationSources);
            ProductUriString = reader.ReadElementContentAsStringWithDefault("ProductUriString", XmlNs, DefaultProductUriString);
            RetrialDelay = reader.ReadElementContentAsIntWithDefault("RetrialDelay", XmlNs, DefaultRetrialDelay);
            ReconnectionPeriod = reader.ReadElementContentAsIntWithDefault("ReconnectionPeriod", XmlNs, DefaultReconnectionPeriod);
            TrustedPeersCertificateStore = reader.ReadElementContentAsStringWithDefault("TrustedPeersCertificateStore", XmlNs, DefaultTrustedPeersCertificateStore);
            UseParallelNotifier = reader.ReadElementContentAsBooleanWithDefault("UseParallelNotifier", XmlNs, DefaultUseParallelNotifier);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));

            // Each write passes both the current value and its Default constant, the same
            // constants ReadXmlElement uses, which keeps the writer and the reader in agreement.
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsBooleanWithDefault("AllowCertificatePrompt", XmlNs, AllowCertificatePrompt, DefaultAllowCertificatePrompt);
            writer.WriteElementStringWithDefault("ApplicationCertificateStore", XmlNs, ApplicationCertificateStore, DefaultApplicationCertificateStore);
            writer.WriteElementStringWithDefault("ApplicationCertificateSubject", XmlNs, ApplicationCertificateSubject, DefaultApplicationCertificateSubject);
            writer.WriteElementStringWithDefault("ApplicationName", XmlNs, ApplicationName, DefaultApplicationName);
            writer.WriteElementStringWithDefault("ApplicationUriString", XmlNs, ApplicationUriString, DefaultApplicationUriString);
            writer.WriteElementStringAsEnumWithDefault("ConfigurationSources", XmlNs, ConfigurationSources, DefaultConfigurationSources);
            writer.WriteElementStringWithDefault("ProductUriString", XmlNs, ProductUriString, DefaultProductUriString);
            writer.WriteElementStringAsIntWithDefault("RetrialDelay", XmlNs, RetrialDelay, DefaultRetrialDelay);
            writer.WriteElementStringAsIntWithDefault("ReconnectionPeriod", XmlNs, ReconnectionPeriod, DefaultReconnectionPeriod);
            writer.WriteElementStringWithDefault("TrustedPeersCertificateStore", XmlNs, TrustedPeersCertificateStore, DefaultTrustedPeersCertificateStore);
            writer.WriteElementStringAsBooleanWithDefault("UseParallelNotifier", XmlNs, UseParallelNotifier, DefaultUseParallelNotifier);
        }

        /// <summary>
        /// Every element read or written by this class uses this one namespace value, so changing
        /// it moves all of them at once.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ("");
            }
        }

        [NotNull]
        private UAClientEngineParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAClientEngineParameters>();
            // Passes the runtime type rather than typeof(UAClientEngineParameters), so for an
            // instance of a derived class the derived type is the one handed on.
            return (PrivateDeepClone(GetType()));
        }

        /// <summary>
        /// With Code Contracts rewriting enabled, these conditions are checked on exit from public
        /// members. The six string fields and _serialize are listed; _softwareCertificates is not
        /// listed, because a null there is allowed until the lazy getter fills it.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_applicationCertificateStore != null);
            Contract.Invariant(_applicationCertificateSubject != null);
            Contract.Invariant(_applicationName != null);
            Contract.Invariant(_applicationUriString != null);
            Contract.Invariant(_productUriString != null);
            Contract.Invariant(_serialize != null);
            Contract.Invariant(_trustedPeersCertificateStore != null);
        }

        // ShouldSerialize + Reset
        private void ResetSoftwareCertificates()
        {
            // System.ComponentModel finds this method by name, and a property grid's Reset command
            // calls it. It replaces the cached collection with whatever
            // DefaultSoftwareCertificates returns at that moment.
            SoftwareCertificates = DefaultSoftwareCertificates;
        }

        // ShouldSerialize + Reset
        private bool ShouldSerializeSoftwareCertificates()
        {
            // Returns true whenever the collection differs from the default, comparing element by
            // element in order. The same certificates in a different order therefore still count
            // as changed and are serialized.
            return (!SoftwareCertificates.SequenceEqual(DefaultSoftwareCertificates));
        }

        Type _UAClientEngineParameters.GetType()
        {
            // Delegates to the base class's GetType, so COM clients can obtain the instance's type
            // through the interface as well.
            return (base.GetType());
        }
    }
}
