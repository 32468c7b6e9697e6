using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Internal;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Contains parameters that influence the behavior of the client/server component on the application level.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances(typeof(UAClientServerEngineParameters))]
    [Instances(
        "BriviNex.EasyOpcFactory.UA.Engine.UAClientServerEngineParametersInstances, BriviNex.EasyOpcFactory, " +
        "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " +
        "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, " +
        "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ExceptionContractAnnotation(true)]
    [Guid("CC6B49C1-A40F-42EE-AA83-097EA654D3EA")]
    [DisplayName("OPC-UA Client/Server Engine Parameters")]
    [Description("Contains parameters that influence the behavior of the client/server component " +
                 "on the application level.")]
    [Designable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAClientServerEngineParameters))]
    [ComVisible(true)]
    [Serializable]
    public class UAClientServerEngineParameters :
        Parameters,
        ComTypes._UAClientServerEngineParameters
    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        [ThrowsNothing]
        public UAClientServerEngineParameters()
        {
            // Reset puts every property at its documented default, so a new instance matches
            // Default.
            Reset();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="clientServerEngineParameters"/> is <see langword="null"/>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public UAClientServerEngineParameters([NotNull] UAClientServerEngineParameters clientServerEngineParameters)
            : base(Always.PassThroughNonNull(clientServerEngineParameters, nameof(clientServerEngineParameters)))
        {
            Always.RequiresNotNull(clientServerEngineParameters, nameof(clientServerEngineParameters));

            // Reset runs first so that every field holds a valid default before the values are
            // copied over from the source.
            Reset();
            AllowEccSecurityPolicies = clientServerEngineParameters.AllowEccSecurityPolicies;
            AllowNoneSecurityPolicy = clientServerEngineParameters.AllowNoneSecurityPolicy;
            AllowObsoleteSecurityPolicies = clientServerEngineParameters.AllowObsoleteSecurityPolicies;
            AllowRsaSecurityPolicies = clientServerEngineParameters.AllowRsaSecurityPolicies;
            _certificateAcceptancePolicy =
                new UACertificateAcceptancePolicy(clientServerEngineParameters.CertificateAcceptancePolicy);
            // A new dictionary is built so that later edits to this instance's overrides do not
            // show up in the source instance.
            _configurationPropertyOverrides = new StringObjectDictionary(
                clientServerEngineParameters.ConfigurationPropertyOverrides.ToDictionary(pair => pair.Key,
                    pair => ObjectUtilities.WeakClone(pair.Value)));
            // ConfigurationSources and DebuggerDetectionOverride are enum values, so plain
            // assignment copies them.
            ConfigurationSources = clientServerEngineParameters.ConfigurationSources;
            DebuggerDetectionOverride = clientServerEngineParameters.DebuggerDetectionOverride;
            _gdsEndpointDescriptor = new UAEndpointDescriptor(clientServerEngineParameters.GdsEndpointDescriptor);
            RetrialDelay = clientServerEngineParameters.RetrialDelay;
            ReconnectionPeriod = clientServerEngineParameters.ReconnectionPeriod;
            _userInteractionParameters = new UAUserInteractionParameters(
                clientServerEngineParameters.UserInteractionParameters);
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UAClientServerEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Keys are the property names, the same ones GetObjectData writes; renaming a property
            // changes its key and breaks reading previously serialized data.
            AllowEccSecurityPolicies = info.GetBoolean(nameof(AllowEccSecurityPolicies));
            AllowNoneSecurityPolicy = info.GetBoolean(nameof(AllowNoneSecurityPolicy));
            AllowObsoleteSecurityPolicies = info.GetBoolean(nameof(AllowObsoleteSecurityPolicies));
            AllowRsaSecurityPolicies = info.GetBoolean(nameof(AllowRsaSecurityPolicies));
            // GetObjectNotNull is used for the reference-typed fields because the properties
            // reject null, and these fields are assigned directly, bypassing the property setters.
            _certificateAcceptancePolicy = info.GetObjectNotNull<UACertificateAcceptancePolicy>(
                nameof(CertificateAcceptancePolicy));
            _configurationPropertyOverrides = info.GetObjectNotNull<StringObjectDictionary>(
                nameof(ConfigurationPropertyOverrides));
            ConfigurationSources = info.GetObject<UAConfigurationSources>(nameof(ConfigurationSources));
            DebuggerDetectionOverride = info.GetObject<Sign>(nameof(DebuggerDetectionOverride));
            _gdsEndpointDescriptor = info.GetObjectNotNull<UAEndpointDescriptor>(nameof(GdsEndpointDescriptor));
            // RetrialDelay and ReconnectionPeriod go through their setters, so a stored value of
            // zero or less fails the positive-value check.
            RetrialDelay = info.GetInt32(nameof(RetrialDelay));
            ReconnectionPeriod = info.GetInt32(nameof(ReconnectionPeriod));
            _userInteractionParameters = info.GetObjectNotNull<UAUserInteractionParameters>(
                nameof(UserInteractionParameters));
        }

        #endregion

        #region Comparison

        /// <summary>
        /// Equality operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UAClientServerEngineParameters left,
            [CanBeNull] UAClientServerEngineParameters right)
        {
            // Delegates to object.Equals, which handles null on either side before calling the
            // Equals override.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAClientServerEngineParameters left,
            [CanBeNull] UAClientServerEngineParameters right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Predefined

        /// <summary>
        /// Default parameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAClientServerEngineParameters Default
        {
            [ThrowsNothing]
            get => new UAClientServerEngineParameters();
        }

        /// <summary>
        /// Parameters set for OPC compliance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAClientServerEngineParameters OpcCompliance
        {
            [ThrowsNothing]
            get => new UAClientServerEngineParameters
            {
                AllowObsoleteSecurityPolicies = false,
            };
        }

        #endregion

        #region Default values

        /// <summary>
        /// The default value of the <see cref="CertificateAcceptancePolicy" /> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static UACertificateAcceptancePolicy DefaultCertificateAcceptancePolicy
        {
            [ThrowsNothing]
            get => UACertificateAcceptancePolicy.Default;
        }

        /// <summary>
        /// The default value of the <see cref="ConfigurationSources" /> property.
        /// </summary>
        public const UAConfigurationSources DefaultConfigurationSources =
            UAConfigurationSources.Internal | UAConfigurationSources.AppConfig;

        /// <summary>
        /// The default value of the <see cref="DebuggerDetectionOverride" /> property.
        /// </summary>
        public const Sign DefaultDebuggerDetectionOverride = Sign.Indeterminate;

        /// <summary>
        /// The default value of the <see cref="GdsEndpointDescriptor" /> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static UAEndpointDescriptor DefaultGdsEndpointDescriptor
        {
            [ThrowsNothing]
            get => new UAEndpointDescriptor("opc.tcp://localhost:58810/GlobalDiscoveryServer");
        }

        /// <summary>
        /// The default value of the <see cref="RetrialDelay" /> property.
        /// </summary>
        public const int DefaultRetrialDelay = 600_000;

        /// <summary>
        /// The default value of the <see cref="ReconnectionPeriod" /> property.
        /// </summary>
        public const int DefaultReconnectionPeriod = 5_000;

        /// <summary>
        /// The default value of the <see cref="UserInteractionParameters" /> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static UAUserInteractionParameters DefaultUserInteractionParameters
        {
            [ThrowsNothing]
            get => UAUserInteractionParameters.Default;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Determines whether security policies based on ECC will be allowed.
        /// </summary>
        [DefaultValue(true)]
        [DisplayName("Allow ECC Security Policies")]
        [Description("Determines whether security policies based on ECC will be allowed.")]
        [PropertyBehavior(true)]
        public bool AllowEccSecurityPolicies { get; set; } = true;

        /// <summary>
        /// Determines whether security policy None will be allowed.
        /// </summary>
        [DefaultValue(true)]
        [DisplayName("Allow None Security Policy")]
        [Description("Determines whether security policy None will be allowed.")]
        [PropertyBehavior(true)]
        public bool AllowNoneSecurityPolicy { get; set; } = true;

        /// <summary>
        /// Determines whether security policies that are obsolete will be allowed.
        /// </summary>
        [DefaultValue(true)]
        [DisplayName("Allow Obsolete Security Policies")]
        [Description("Determines whether security policies that are obsolete will be allowed.")]
        [PropertyBehavior(true)]
        public bool AllowObsoleteSecurityPolicies { get; set; } = true;

        /// <summary>
        /// Determines whether security policies based on RSA will be allowed.
        /// </summary>
        [DefaultValue(true)]
        [DisplayName("Allow RSA Security Policies")]
        [Description("Determines whether security policies based on RSA will be allowed.")]
        [PropertyBehavior(true)]
        public bool AllowRsaSecurityPolicies { get; set; } = true;

        /// <summary>
        /// Determines which server certificates are accepted.
        /// </summary>
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Certificate Acceptance Policy")]
        [Description("Determines which server certificates are accepted.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [ValidValues(typeof(UACertificateAcceptancePolicy))]
        [ValidValues(
            "BriviNex.EasyOpcFactory.UA.Engine.UACertificateAcceptancePolicyInstances, BriviNex.EasyOpcFactory, " +
            "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UACertificateAcceptancePolicy CertificateAcceptancePolicy
        {
            [ThrowsNothing]
            [Pure]
            get => _certificateAcceptancePolicy;

            [Throws(typeof(ArgumentNullException))]
            set
            {
                // The getter never returns null because null is rejected here and every
                // constructor assigns a non-null value.
                Always.RequiresNotNull(value, nameof(value));

                _certificateAcceptancePolicy = value;
            }
        }

        /// <summary>
        /// Specifies override values for configuration properties.
        /// </summary>
        [PropertyBehavior(true)]
        [Category("Advanced")]
        [DisplayName("Configuration Property Overrides")]
        [Description("Specifies override values for configuration properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [ElementsCanBeNull]
        public StringObjectDictionary ConfigurationPropertyOverrides
        {
            get => _configurationPropertyOverrides;

            // Null is rejected; an empty dictionary means no overrides.
            set => _configurationPropertyOverrides = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// Determines the sources of the UA configuration.
        /// </summary>
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DataMember]
        [Category("Advanced")]
        [DefaultValue(DefaultConfigurationSources)]
        [DisplayName("Configuration Sources")]
        [Description("Determines the sources of the UA configuration.")]
        [ValidValues(typeof(UAConfigurationSources))]
        public UAConfigurationSources ConfigurationSources
        {
            [ThrowsNothing]
            get => _configurationSources;

            [Throws(typeof(InvalidEnumArgumentException))]
            set => _configurationSources = value;
        }

        /// <summary>
        /// If 'Positive', the behavior is always as if the debugger was attached. If 'Negative', the behavior is always as if the debugger was not attached.
        /// </summary>
        [DefaultValue(Sign.Indeterminate)]
        [DisplayName("Debugger Detection Override")]
        [Description("If 'Positive', the behavior is always as if the debugger was attached. If 'Negative', the behavior is always as if the debugger was not attached.")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(Sign))]
        [ThrowsNothing]
        public Sign DebuggerDetectionOverride { get; set; }

        /// <summary>
        /// The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the discovery.
        /// </summary>
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("GDS Endpoint Descriptor")]
        [Description("The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the discovery.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [ValidValues(typeof(UAEndpointDescriptor))]
        [ValidValues(
            "BriviNex.EasyOpcFactory.UA.UAEndpointDescriptorInstances, BriviNex.EasyOpcFactory, " +
            "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public UAEndpointDescriptor GdsEndpointDescriptor
        {
            [ThrowsNothing]
            [Pure]
            get => _gdsEndpointDescriptor;

            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                _gdsEndpointDescriptor = value;
            }
        }

        /// <summary>
        /// A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultRetrialDelay)]
        [DisplayName("Retrial Delay")]
        [Description("A delay before the component will try to re-initialize itself " +
                     "if a serious failure occurs during startup (in milliseconds).")]
        [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibForms, " +
                "Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, " +
            "Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2_000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [UnitOfMeasure("ms")]
        [ValidValue(1)]
        [ValidValue(2_000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, int.MaxValue)]
        public int RetrialDelay
        {
            [ThrowsNothing]
            [Pure]
            get => _retrialDelay;

            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Zero and negative values are rejected, matching ValueLimits(1, int.MaxValue)
                // above.
                Always.Requires<ArgumentOutOfRangeException>(value > 0,
                    nameof(value));

                _retrialDelay = value;
            }
        }

        /// <summary>
        /// How often the component checks and processes the list of objects that may need reconnection. In milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultReconnectionPeriod)]
        [DisplayName("Reconnection Period")]
        [Description("How often the component checks and processes the list of objects that may need reconnection. " +
                     "In milliseconds.")]
        [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibForms, " +
                "Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, " +
            "Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2_000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [UnitOfMeasure("ms")]
        [ValidValue(1)]
        [ValidValue(2_000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, int.MaxValue)]
        public int ReconnectionPeriod
        {
            [ThrowsNothing]
            [Pure]
            get => _reconnectionPeriod;

            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Zero and negative values are rejected, matching ValueLimits(1, int.MaxValue)
                // above.
                Always.Requires<ArgumentOutOfRangeException>(value > 0,
                    nameof(value));

                _reconnectionPeriod = value;
            }
        }

        /// <summary>
        /// Contains parameters that influence the interaction of the component with the user.
        /// </summary>
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("User Interaction Parameters")]
        [Description("Contains parameters that influence the interaction of the component with the user.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [ValidValues(typeof(UAUserInteractionParameters))]
        [ValidValues(
            "BriviNex.EasyOpcFactory.UA.Engine.UAUserInteractionParametersInstances, BriviNex.EasyOpcFactory, " +
            "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UAUserInteractionParameters UserInteractionParameters
        {
            [ThrowsNothing]
            [Pure]
            get => _userInteractionParameters;

            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                _userInteractionParameters = value;
            }
        }

        #endregion

        #region Object overrides

        /// <summary>
        /// Determines whether the specified object is equal to the current instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with the current instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="object" /> is equal to the current instance;
        /// otherwise, <c>false</c>.
        /// </returns>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // The type check below makes a derived instance never equal to a base instance, which
            // keeps equality symmetric between the two types.
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            // The cast cannot fail because the types were checked to be identical just above.
            return Equals((UAClientServerEngineParameters) obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            const int factor = 397;
            // The hash mixes only the base hash, ConfigurationSources, GdsEndpointDescriptor,
            // RetrialDelay and ReconnectionPeriod, a subset of the fields compared in Equals, so
            // equal objects still hash alike. Any field added here must also take part in Equals.
            // Multiplying by 397 before each XOR spreads the bits; int overflow wraps silently,
            // since the default compiler context is unchecked.
            return (((((((base.GetHashCode() * factor) ^ (int) ConfigurationSources) * factor) ^
                GdsEndpointDescriptor.GetHashCode()) * factor) ^ RetrialDelay) * factor) ^
                ReconnectionPeriod;
        }

        /// <summary>
        /// Resets all product parameters to their default values.
        /// </summary>
        [ThrowsNothing]
        public virtual void Reset()
        {
            AllowEccSecurityPolicies = true;
            AllowNoneSecurityPolicy = true;
            AllowObsoleteSecurityPolicies = true;
            AllowRsaSecurityPolicies = true;
            CertificateAcceptancePolicy = DefaultCertificateAcceptancePolicy;
            // The field is assigned directly to a new dictionary so this instance never shares an
            // override collection with another one.
            _configurationPropertyOverrides = new StringObjectDictionary();
            ConfigurationSources = DefaultConfigurationSources;
            DebuggerDetectionOverride = DefaultDebuggerDetectionOverride;
            GdsEndpointDescriptor = DefaultGdsEndpointDescriptor;
            // Both periodic values are set through their setters, so the defaults must remain
            // greater than zero.
            ReconnectionPeriod = DefaultReconnectionPeriod;
            RetrialDelay = DefaultRetrialDelay;
            UserInteractionParameters = DefaultUserInteractionParameters;
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents the current <see cref="object" />.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents the current <see cref="object" />.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        public override string ToString()
        {
            // Only two of the properties are shown; equal strings do not imply equal objects.
            return $"{{RetrialDelay={RetrialDelay}, ConfigurationSources={ConfigurationSources}}}";
        }

        /// <summary>
        /// Creates a clone of this object.
        /// </summary>
        /// <returns>The clone.</returns>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }
        #endregion

        #region ISerializable methods

        /// <summary>
        /// Gets object data for serialization.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written first; the serialization constructor passes info to the
            // base constructor before reading the fields of this class.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue(nameof(AllowEccSecurityPolicies), AllowEccSecurityPolicies);
            info.AddValue(nameof(AllowNoneSecurityPolicy), AllowNoneSecurityPolicy);
            info.AddValue(nameof(AllowObsoleteSecurityPolicies), AllowObsoleteSecurityPolicies);
            info.AddValue(nameof(AllowRsaSecurityPolicies), AllowRsaSecurityPolicies);
            info.AddValue(nameof(CertificateAcceptancePolicy), CertificateAcceptancePolicy);
            info.AddValue(nameof(ConfigurationPropertyOverrides), ConfigurationPropertyOverrides);
            info.AddValue(nameof(ConfigurationSources), ConfigurationSources);
            info.AddValue(nameof(DebuggerDetectionOverride), DebuggerDetectionOverride);
            info.AddValue(nameof(GdsEndpointDescriptor), GdsEndpointDescriptor);
            info.AddValue(nameof(RetrialDelay), RetrialDelay);
            info.AddValue(nameof(ReconnectionPeriod), ReconnectionPeriod);
            info.AddValue(nameof(UserInteractionParameters), UserInteractionParameters);
        }
        #endregion

        #region ComTypes._UAClientServerEngineParameters Interface Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._UAClientServerEngineParameters.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string ComTypes._UAClientServerEngineParameters.StandardName
        {
            // Delegates to the base class's COM interface so that both interfaces expose the same
            // StandardName.
            [ThrowsNothing]
            get => ((BriviNex.BaseLib.ComTypes._Parameters) this).StandardName;

            [Throws(typeof(ArgumentException))]
            set => ((BriviNex.BaseLib.ComTypes._Parameters) this).StandardName = value;
        }

        /// <summary>
        /// Explicit implementation so COM clients can obtain the runtime type through this
        /// interface.
        /// </summary>
        Type ComTypes._UAClientServerEngineParameters.GetType()
        {
            return GetType();
        }

        #endregion

        #region Equality members

        /// <summary>
        /// Determines whether the specified <see cref="UAClientServerEngineParameters" /> is equal to the current instance.
        /// </summary>
        /// <param name="other">The <see cref="UAClientServerEngineParameters" /> to compare with the current instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="UAClientServerEngineParameters" /> is equal to the current instance;
        /// otherwise, <c>false</c>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UAClientServerEngineParameters other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Every persisted field takes part here; the overrides dictionary is compared by
            // content, not by reference, so two separately built dictionaries with the same pairs
            // are equal.
            return base.Equals(other)
                && AllowEccSecurityPolicies == other.AllowEccSecurityPolicies
                && AllowNoneSecurityPolicy == other.AllowNoneSecurityPolicy
                && AllowObsoleteSecurityPolicies == other.AllowObsoleteSecurityPolicies
                && AllowRsaSecurityPolicies == other.AllowRsaSecurityPolicies
                && CertificateAcceptancePolicy.Equals(other.CertificateAcceptancePolicy)
                && ConfigurationPropertyOverrides.ContentEquals(other.ConfigurationPropertyOverrides)
                && ConfigurationSources == other.ConfigurationSources
                && DebuggerDetectionOverride == other.DebuggerDetectionOverride
                && GdsEndpointDescriptor.Equals(other.GdsEndpointDescriptor)
                && RetrialDelay == other.RetrialDelay
                && ReconnectionPeriod == other.ReconnectionPeriod
                && UserInteractionParameters.Equals(other.UserInteractionParameters);
        }
        #endregion

        #region XML serialization methods

        /// <summary>
        /// Reads the class data from XML element.
        /// </summary>
        /// <param name="reader">The XML reader.</param>
        /// <exception cref="ArgumentException">"String length cannot be zero.</exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="reader" /> is <see langword="null" />.</exception>
        /// <exception cref="InvalidOperationException">
        /// The reader is not positioned on a start element.</exception>
        /// <exception cref="XmlException">Namespace prefix is badly formed -or- Bad XML syntax.</exception>
        /// <exception cref="XmlException">String cannot be parsed as a value of the given type.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            // Elements are read in a fixed order that must match WriteXmlElement; each reader call
            // falls back to the given default when its element is absent, which is how defaults
            // left out by the writer come back.
            AllowEccSecurityPolicies = reader.ReadElementContentAsBooleanWithDefault(
                nameof(AllowEccSecurityPolicies), XmlNs, true);
            AllowNoneSecurityPolicy = reader.ReadElementContentAsBooleanWithDefault(
                nameof(AllowNoneSecurityPolicy), XmlNs, true);
            AllowObsoleteSecurityPolicies = reader.ReadElementContentAsBooleanWithDefault(
                nameof(AllowObsoleteSecurityPolicies), XmlNs, true);
            AllowRsaSecurityPolicies = reader.ReadElementContentAsBooleanWithDefault(
                nameof(AllowRsaSecurityPolicies), XmlNs, true);
            CertificateAcceptancePolicy = reader.DeserializeWithDefault<UACertificateAcceptancePolicy>(
                nameof(CertificateAcceptancePolicy), XmlNs, DefaultCertificateAcceptancePolicy);
            // Assigning the shared Empty instance by reference could let later edits reach that
            // shared dictionary, unless its own code prevents changes.
            ConfigurationPropertyOverrides = reader.DeserializeWithDefault<StringObjectDictionary>(
                nameof(ConfigurationPropertyOverrides), XmlNs, StringObjectDictionary.Empty);
            ConfigurationSources = reader.ReadElementContentAsEnumWithDefault<UAConfigurationSources>(
                nameof(ConfigurationSources), XmlNs, DefaultConfigurationSources);
            DebuggerDetectionOverride = reader.ReadElementContentAsEnumWithDefault<Sign>(
                nameof(DebuggerDetectionOverride), XmlNs, DefaultDebuggerDetectionOverride);
            GdsEndpointDescriptor = reader.DeserializeWithDefault<UAEndpointDescriptor>(
                nameof(GdsEndpointDescriptor), XmlNs, DefaultGdsEndpointDescriptor);
            RetrialDelay = reader.ReadElementContentAsIntWithDefault(nameof(RetrialDelay), XmlNs, DefaultRetrialDelay);
            ReconnectionPeriod =
                reader.ReadElementContentAsIntWithDefault(nameof(ReconnectionPeriod), XmlNs, DefaultReconnectionPeriod);
            // This element is read and its value discarded so that XML written with a
            // UseParallelNotifier element still parses; dropping the line would leave the reader
            // positioned on that element, and the UserInteractionParameters read below would not
            // find its element.
            reader.ReadElementContentAsBooleanIfPresent("UseParallelNotifier", XmlNs);
            UserInteractionParameters = reader.DeserializeWithDefault<UAUserInteractionParameters>(
                nameof(UserInteractionParameters), XmlNs, DefaultUserInteractionParameters);
        }

        /// <summary>
        /// Writes the class data to an XML element.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // Each writer call passes the same default that ReadXmlElement uses, so a value equal
            // to its default can be left out of the XML and still read back as the same value;
            // changing a default on one side only would alter round-tripped settings.
            writer.WriteElementStringAsBooleanWithDefault(nameof(AllowEccSecurityPolicies), XmlNs,
                AllowEccSecurityPolicies, true);
            writer.WriteElementStringAsBooleanWithDefault(nameof(AllowNoneSecurityPolicy), XmlNs,
                AllowNoneSecurityPolicy, true);
            writer.WriteElementStringAsBooleanWithDefault(nameof(AllowObsoleteSecurityPolicies), XmlNs,
                AllowObsoleteSecurityPolicies, true);
            writer.WriteElementStringAsBooleanWithDefault(nameof(AllowRsaSecurityPolicies), XmlNs,
                AllowRsaSecurityPolicies, true);
            writer.SerializeWithDefault(nameof(CertificateAcceptancePolicy), XmlNs, CertificateAcceptancePolicy,
                DefaultCertificateAcceptancePolicy);
            writer.SerializeWithDefault(nameof(ConfigurationPropertyOverrides), XmlNs, ConfigurationPropertyOverrides,
                StringObjectDictionary.Empty);
            writer.WriteElementStringAsEnumWithDefault(nameof(ConfigurationSources), XmlNs, ConfigurationSources,
                DefaultConfigurationSources);
            writer.WriteElementStringAsEnumWithDefault(nameof(DebuggerDetectionOverride), XmlNs,
                DebuggerDetectionOverride, DefaultDebuggerDetectionOverride);
            writer.SerializeWithDefault(nameof(GdsEndpointDescriptor), XmlNs, GdsEndpointDescriptor,
                DefaultGdsEndpointDescriptor);
            writer.WriteElementStringAsIntWithDefault(nameof(RetrialDelay), XmlNs, RetrialDelay,
                DefaultRetrialDelay);
            writer.WriteElementStringAsIntWithDefault(nameof(ReconnectionPeriod), XmlNs, ReconnectionPeriod,
                DefaultReconnectionPeriod);
            writer.SerializeWithDefault(nameof(UserInteractionParameters), XmlNs, UserInteractionParameters,
                DefaultUserInteractionParameters);
        }
        #endregion

        #region Internal implementation

        /// <summary>
        /// Configuration sources representing the actual internal field value.
        /// </summary>
        private UAConfigurationSources _configurationSources;

        /// <summary>
        /// Certificate acceptance policy representing the actual internal field value.
        /// Use this instead of the property in code for better performance and stability.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UACertificateAcceptancePolicy _certificateAcceptancePolicy;

        /// <summary>
        /// Gets the XML namespace to use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // The namespace depends on the runtime type, so derived classes may read and write
            // under a different namespace.
            [ThrowsNothing]
            get => ObjectUtilities.DataContractStaticNamespace<UAClientServerEngineParameters>(this);
        }

        /// <summary>
        /// Configuration property overrides representing the actual internal field value.
        /// Use this instead of the property in code for better performance and stability.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsCanBeNull]
        [NotNull]
        private StringObjectDictionary _configurationPropertyOverrides;

        /// <summary>
        /// GDS endpoint descriptor representing the actual internal field value.
        /// Use this instead of the property in code for better performance and stability.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAEndpointDescriptor _gdsEndpointDescriptor;

        /// <summary>
        /// Retrial delay representing the actual internal field value.
        /// Use this instead of the property in code for better performance and stability.
        /// </summary>
        /// <remarks>
        /// As an exception, do not use 'readonly' here because this would break the ability to deserialize.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _retrialDelay;

        /// <summary>
        /// Reconnection period representing the actual internal field value.
        /// Use this instead of the property in code for better performance and stability.
        /// </summary>
        /// <remarks>
        /// As an exception, do not use 'readonly' here because this would break the ability to deserialize.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _reconnectionPeriod;

        /// <summary>
        /// User interaction parameters representing the actual internal field value.
        /// Use this instead of the property in code for better performance and stability.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAUserInteractionParameters _userInteractionParameters;

        /// <summary>
        /// Implements deep clone function.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private UAClientServerEngineParameters DeepClone()
        {
            return new UAClientServerEngineParameters(this);
        }

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion

        #region Code for serialization

        [ThrowsNothing]
        private void ResetCertificateAcceptancePolicy()
        {
            CertificateAcceptancePolicy = DefaultCertificateAcceptancePolicy;
        }

        [ThrowsNothing]
        private bool ShouldSerializeCertificateAcceptancePolicy()
        {
            // This is a reference comparison through the operator unless the policy type defines
            // its own operator.
            return CertificateAcceptancePolicy != DefaultCertificateAcceptancePolicy;
        }

        [ThrowsNothing]
        private void ResetConfigurationPropertyOverrides()
        {
            // Clears in place; the dictionary instance stays the same.
            ConfigurationPropertyOverrides.Clear();
        }

        [ThrowsNothing]
        private bool ShouldSerializeConfigurationPropertyOverrides()
        {
            // An empty dictionary is not written by the designer, which matches the empty value
            // set by Reset.
            return ConfigurationPropertyOverrides.Count != 0;
        }

        [ThrowsNothing]
        private void ResetGdsEndpointDescriptor()
        {
            GdsEndpointDescriptor = DefaultGdsEndpointDescriptor;
        }

        [ThrowsNothing]
        private bool ShouldSerializeGdsEndpointDescriptor()
        {
            // Compares by value with a newly made default descriptor, because each access to the
            // default yields a new instance and a reference comparison would never match.
            return !GdsEndpointDescriptor.Equals(DefaultGdsEndpointDescriptor);
        }

        [ThrowsNothing]
        private void ResetUserInteractionParameters()
        {
            UserInteractionParameters = DefaultUserInteractionParameters;
        }

        [ThrowsNothing]
        private bool ShouldSerializeUserInteractionParameters()
        {
            // This is a reference comparison through the operator unless the parameters type
            // defines its own operator.
            return UserInteractionParameters != DefaultUserInteractionParameters;
        }
        #endregion
    }
}
