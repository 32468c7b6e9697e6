using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

using BriviNex.EasyOpc.UA.Engine.ComTypes;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.Security.Internal;
using BriviNex.EasyOpc.UA.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.Engine;

/// <summary>
/// Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.
/// </summary>
[Serializable]
[Description("Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.")]
[Designable]
[DisplayName("OPC-UA Endpoint Selection Policy")]
[TypeConverter(typeof(UAEndpointSelectionPolicyConverter))]
[Guid("ED7D4313-690E-4241-B95D-754FD7D283FF")]
[Instances("BriviNex.EasyOpcFactory.UA.UAEndpointSelectionPolicyInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(UAEndpointSelectionPolicy))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ValueControl("BriviNex.EasyOpc.UA.Forms.Implementation.UAEndpointSelectionPolicyBasicControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", PageId = 100)]
[ValueControl("BriviNex.EasyOpc.UA.Forms.Implementation.UAEndpointSelectionPolicyAdvancedControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", PageId = 900)]
[ToolboxBitmap(typeof(UAEndpointSelectionPolicy), "node-select-next.png")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UAEndpointSelectionPolicy))]
[ComVisible(true)]
public sealed class UAEndpointSelectionPolicy : Parameters, _UAEndpointSelectionPolicy
{
    /// <summary>
    /// Default value for the <see cref="AllowZeroSecurityLevel"/> property.
    /// </summary>
    public const bool DefaultAllowZeroSecurityLevel = true;

    /// <summary>
    /// Default value for the <see cref="EnforceSamePort"/> property.
    /// </summary>
    public const bool DefaultEnforceSamePort = true;

    /// <summary>
    /// Default value for the <see cref="EnforceSameSite"/> property.
    /// </summary>
    public const bool DefaultEnforceSameSite = true;

    /// <summary>
    /// Default value for the <see cref="MessageSecurityPreference"/> property.
    /// </summary>
    public const Sign DefaultMessageSecurityPreference = Sign.Negative;

    /// <summary>
    /// Default value for the <see cref="RejectObsoleteSecurityPolicies"/> property.
    /// </summary>
    public const bool DefaultRejectObsoleteSecurityPolicies = false;

    /// <summary>
    /// Default value for the <see cref="RequireAuthentication"/> property.
    /// </summary>
    public const bool DefaultRequireAuthentication = false;

    /// <summary>
    /// Default value for the <see cref="RequireConfidentiality"/> property.
    /// </summary>
    public const bool DefaultRequireConfidentiality = false;

    /// <summary>
    /// Default value for the <see cref="RequireIntegrity"/> property.
    /// </summary>
    public const bool DefaultRequireIntegrity = false;

    // Fields
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UACommunicationProfile _communicationProfile;

    // Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="T:UAEndpointSelectionPolicy"/> class.
    /// </summary>
    [ThrowsNothing]
    public UAEndpointSelectionPolicy()
    {
        AllowZeroSecurityLevel = DefaultAllowZeroSecurityLevel;
        // The field is set directly, not through the property. A fresh profile is never null, so
        // the null check is not needed.
        _communicationProfile = new UACommunicationProfile();
        EnforceSamePort = DefaultEnforceSamePort;
        EnforceSameSite = DefaultEnforceSameSite;
        MessageSecurityPreference = DefaultMessageSecurityPreference;
        RejectObsoleteSecurityPolicies = DefaultRejectObsoleteSecurityPolicies;
        RequireAuthentication = DefaultRequireAuthentication;
        RequireConfidentiality = DefaultRequireConfidentiality;
        RequireIntegrity = DefaultRequireIntegrity;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:UAEndpointSelectionPolicy"/> class based on a communication profile specifier string.
    /// </summary>
    /// <param name="communicationProfileSpecifier">Communication profile specifier string.</param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public UAEndpointSelectionPolicy([NotNull] string communicationProfileSpecifier)
        : this()
    {
        // Null is rejected before parsing. The specifier setter would also throw on malformed text
        // such as a wrong number of colon-separated parts.
        Always.RequiresNotNull(communicationProfileSpecifier, nameof(communicationProfileSpecifier));

        // This parses the specifier into the profile over the defaults set by the chained
        // constructor. Parts left empty keep the fresh profile's values.
        CommunicationProfileSpecifier = communicationProfileSpecifier;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:UAEndpointSelectionPolicy"/> class based on another instance.
    /// </summary>
    /// <param name="endpointSelectionPolicy">The instance of <see cref="UAEndpointSelectionPolicy"/> to use.</param>
    [Throws(typeof(ArgumentNullException))]
    public UAEndpointSelectionPolicy([NotNull] UAEndpointSelectionPolicy endpointSelectionPolicy)
        : base(Always.PassThroughNonNull(endpointSelectionPolicy, nameof(endpointSelectionPolicy)))
    {
        Always.RequiresNotNull(endpointSelectionPolicy, nameof(endpointSelectionPolicy));

        // Every setting is copied one by one. This constructor is what Clone and DeepClone rely
        // on, so a new setting must be copied here too.
        AllowZeroSecurityLevel = endpointSelectionPolicy.AllowZeroSecurityLevel;
        // The source profile is copied into a new instance rather than shared. Changing the copy's
        // profile therefore does not affect the source policy.
        _communicationProfile = new UACommunicationProfile(endpointSelectionPolicy.CommunicationProfile);
        EnforceSamePort = endpointSelectionPolicy.EnforceSamePort;
        EnforceSameSite = endpointSelectionPolicy.EnforceSameSite;
        MessageSecurityPreference = endpointSelectionPolicy.MessageSecurityPreference;
        RejectObsoleteSecurityPolicies = endpointSelectionPolicy.RejectObsoleteSecurityPolicies;
        RequireAuthentication = endpointSelectionPolicy.RequireAuthentication;
        RequireConfidentiality = endpointSelectionPolicy.RequireConfidentiality;
        RequireIntegrity = endpointSelectionPolicy.RequireIntegrity;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:UAEndpointSelectionPolicy"/> class based on information within
    /// a <see cref="UAMessageSecurityModes"/> enumeration instance.
    /// </summary>
    /// <param name="allowedMessageSecurityModes">Message security modes to use.</param>
    [Throws(typeof(InvalidEnumArgumentException))]
    public UAEndpointSelectionPolicy(UAMessageSecurityModes allowedMessageSecurityModes)
        : this() =>
        CommunicationProfile.MessageSecurityModes = allowedMessageSecurityModes;

    /// <summary>
    /// Initializes a new instance of the <see cref="T:UAEndpointSelectionPolicy"/> class based on information within
    /// the parameters.
    /// </summary>
    /// <param name="allowedMessageSecurityModes">Message security modes to use.</param>
    /// <param name="securityPolicyUriString">String with the security policy URI.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    public UAEndpointSelectionPolicy(UAMessageSecurityModes allowedMessageSecurityModes,
        [NotNull] string securityPolicyUriString)
        : this()
    {
        // Null is rejected here, while the Uri overloads accept null. Use the Uri form to leave
        // the policy URI unset.
        Always.RequiresNotNull(securityPolicyUriString, nameof(securityPolicyUriString));

        CommunicationProfile.MessageSecurityModes = allowedMessageSecurityModes;
        CommunicationProfile.SecurityPolicyUriString = securityPolicyUriString;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:UAEndpointSelectionPolicy"/> class based on information within
    /// the parameters.
    /// </summary>
    /// <param name="allowedMessageSecurityModes">Message security modes to use.</param>
    /// <param name="securityPolicyUriString">String with the security policy URI.</param>
    /// <param name="transportProfileUriString">String with the transport profile URI.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    public UAEndpointSelectionPolicy(UAMessageSecurityModes allowedMessageSecurityModes,
        [NotNull] string securityPolicyUriString, [NotNull] string transportProfileUriString)
        : this()
    {
        Always.RequiresNotNull(securityPolicyUriString, nameof(securityPolicyUriString));
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

        CommunicationProfile.MessageSecurityModes = allowedMessageSecurityModes;
        CommunicationProfile.SecurityPolicyUriString = securityPolicyUriString;
        CommunicationProfile.TransportProfileUriString = transportProfileUriString;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:UAEndpointSelectionPolicy"/> class based on information within
    /// the parameters.
    /// </summary>
    /// <param name="allowedMessageSecurityModes">Message security modes to use.</param>
    /// <param name="securityPolicyUri">Security policy URI to use.</param>
    [Throws(typeof(InvalidEnumArgumentException))]
    public UAEndpointSelectionPolicy(UAMessageSecurityModes allowedMessageSecurityModes, [CanBeNull] Uri securityPolicyUri)
        : this(allowedMessageSecurityModes) =>
        CommunicationProfile.SecurityPolicyUri = securityPolicyUri;

    /// <summary>
    /// Initializes a new instance of the <see cref="T:UAEndpointSelectionPolicy"/> class based on information within
    /// the parameters.
    /// </summary>
    /// <param name="allowedMessageSecurityModes">Message security modes to use.</param>
    /// <param name="securityPolicyUri">Security policy URI to use.</param>
    /// <param name="transportProfileUri">Transport profile URI to use.</param>
    [Throws(typeof(InvalidEnumArgumentException))]
    public UAEndpointSelectionPolicy(UAMessageSecurityModes allowedMessageSecurityModes,
        [CanBeNull] Uri securityPolicyUri, [CanBeNull] Uri transportProfileUri)
        : this(allowedMessageSecurityModes, securityPolicyUri) =>
        CommunicationProfile.TransportProfileUri = transportProfileUri;

    /// <summary>
    /// Initializes a new instance of the <see cref="T:UAEndpointSelectionPolicy"/> class based on serialization data.
    /// </summary>
    /// <param name="info">Object that holds all the data needed to serialize or deserialize this instance.</param>
    /// <param name="context">Describes the source and destination of the serialized stream specified by info.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    private UAEndpointSelectionPolicy([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // Every key written by GetObjectData is required here. A stream missing any of them throws
        // rather than falling back to a default.
        AllowZeroSecurityLevel = info.GetBoolean("AllowZeroSecurityLevel");
        // The profile must be present and non-null in the stream. This keeps the field's non-null
        // rule for deserialized instances.
        _communicationProfile = info.GetObjectNotNull<UACommunicationProfile>("CommunicationProfile");
        EnforceSamePort = info.GetBoolean("EnforceSamePort");
        EnforceSameSite = info.GetBoolean("EnforceSameSite");
        // The enum is stored as an object, not a primitive, so it is read back through GetObject.
        MessageSecurityPreference = info.GetObject<Sign>("MessageSecurityPreference");
        RejectObsoleteSecurityPolicies = info.GetBoolean("RejectObsoleteSecurityPolicies");
        RequireAuthentication = info.GetBoolean("RequireAuthentication");
        RequireConfidentiality = info.GetBoolean("RequireConfidentiality");
        RequireIntegrity = info.GetBoolean("RequireIntegrity");
    }

    /// <summary>
    /// Gets an instance of <see cref="T:UAEndpointSelectionPolicy"/> with default settings.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAEndpointSelectionPolicy Default
    {
        // Each call returns a new instance, so callers may change the result without affecting
        // later calls to Default.
        [ThrowsNothing]
        get => new UAEndpointSelectionPolicy();
    }

    /// <summary>
    /// Gets an instance of <see cref="T:UAEndpointSelectionPolicy"/> with settings that require the most-secured connection.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAEndpointSelectionPolicy FullySecured
    {
        // This is the strictest preset. Zero security level is excluded and all three security
        // properties are required. The same-port and same-site values already equal their defaults
        // and are set only to make the preset explicit.
        [ThrowsNothing]
        get => new UAEndpointSelectionPolicy
        {
            AllowZeroSecurityLevel = false,
            EnforceSamePort = true,
            EnforceSameSite = true,
            RejectObsoleteSecurityPolicies = true,
            RequireAuthentication = true,
            RequireConfidentiality = true,
            RequireIntegrity = true
        };
    }

    /// <summary>
    /// Gets an instance of <see cref="T:UAEndpointSelectionPolicy"/> with settings that require the guaranteed integrity of communication.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAEndpointSelectionPolicy GuaranteedIntegrity
    {
        // Only integrity is raised. Zero security level and obsolete policies remain allowed, as
        // in Default.
        [ThrowsNothing]
        get => new UAEndpointSelectionPolicy
        {
            RequireIntegrity = true
        };
    }

    /// <summary>
    /// Gets an instance of <see cref="T:UAEndpointSelectionPolicy"/> with settings that require the guaranteed integrity
    /// and guaranteed confidentiality of communication.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAEndpointSelectionPolicy GuaranteedIntegrityAndConfidentiality
    {
        // This matches FullySecured except that RequireAuthentication keeps its default of false.
        [ThrowsNothing]
        get => new UAEndpointSelectionPolicy
        {
            AllowZeroSecurityLevel = false,
            EnforceSamePort = true,
            EnforceSameSite = true,
            RejectObsoleteSecurityPolicies = true,
            // Do not demand authentication here.
            RequireConfidentiality = true,
            RequireIntegrity = true
        };
    }

    /// <summary>
    /// Gets an instance of <see cref="T:UAEndpointSelectionPolicy"/> with settings that require the guaranteed integrity
    /// of communication, and also, that do not allow obsolete security policies.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAEndpointSelectionPolicy GuaranteedIntegrityExcludingObsolete
    {
        // This differs from GuaranteedIntegrity by excluding zero security level and obsolete
        // policies. Port and site keep their defaults.
        [ThrowsNothing]
        get => new()
        {
            AllowZeroSecurityLevel = false,
            RejectObsoleteSecurityPolicies = true,
            RequireIntegrity = true
        };
    }

    /// <summary>
    /// Gets an instance of <see cref="T:UAEndpointSelectionPolicy"/> with settings that forces using a
    /// non-secured UA communication channel.
    /// This is unsafe. Use only if you know what you are doing!
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAEndpointSelectionPolicy NoMessageSecurity
    {
        // Both the mode and the policy URI are pinned to None. MayDemandOwnCertificate is
        // therefore false for this preset.
        [ThrowsNothing]
        get => new()
        {
            CommunicationProfile =
            {
                MessageSecurityModes = UAMessageSecurityModes.SecurityNone,
                SecurityPolicyUriString = "http://opcfoundation.org/UA/SecurityPolicy#None"
            }
        };
    }

    /// <summary>
    /// Gets an instance of the <see cref="T:UAEndpointSelectionPolicy"/> that provides compliance with the
    /// OPC Specification UA Part 4 5.6.3.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAEndpointSelectionPolicy OpcCompliance
    {
        // Only the preference flips to Positive, so endpoints with message security rank ahead. No
        // filter is tightened.
        [ThrowsNothing]
        get => new UAEndpointSelectionPolicy
        {
            MessageSecurityPreference = Sign.Positive
        };
    }

    /// <summary>
    /// Indicates whether the first endpoint selection policy parameter is the same
    /// as the second endpoint selection policy parameter.
    /// </summary>
    /// <param name="left">The first <see cref="T:UAEndpointSelectionPolicy"/> to compare.</param>
    /// <param name="right">The second <see cref="T:UAEndpointSelectionPolicy"/> to compare.</param>
    /// <returns>True, if the left parameter has the same parameter values as right. False, otherwise.</returns>
    [ThrowsNothing]
    public static bool operator ==(
        [CanBeNull] UAEndpointSelectionPolicy left, [CanBeNull] UAEndpointSelectionPolicy right) =>
        Equals(left, right);

    /// <summary>
    /// Indicates whether the first endpoint selection policy parameter is different from
    /// the second endpoint selection policy parameter.
    /// </summary>
    /// <param name="left">The first <see cref="T:UAEndpointSelectionPolicy"/> to compare.</param>
    /// <param name="right">The second <see cref="T:UAEndpointSelectionPolicy"/> to compare.</param>
    /// <returns>True, if the left parameter has the different parameter values as right. False, otherwise.</returns>
    [ThrowsNothing]
    public static bool operator !=(
        [CanBeNull] UAEndpointSelectionPolicy left, [CanBeNull] UAEndpointSelectionPolicy right) =>
        !Equals(left, right);

    /// <summary>
    /// Defines an implicit conversion of a <see cref="UAMessageSecurityModes"/> enumeration value to <see cref="T:UAEndpointSelectionPolicy" />.
    /// </summary>
    /// <param name="messageSecurityModes">Message security modes to use.</param>
    /// <returns>A new instance of the class.</returns>
    [CanBeNull]
    public static implicit operator UAEndpointSelectionPolicy(UAMessageSecurityModes messageSecurityModes) =>
        FromUAMessageSecurityModes(messageSecurityModes);

    /// <summary>
    /// Returns an instance of the <see cref="T:UAEndpointSelectionPolicy"/> class configured to select
    /// endpoints with the specified message security modes.
    /// </summary>
    /// <remarks>
    /// Since UAEndpointSelectionPolicy has an implicit conversion from a UAMessageSecurityModes enumeration value,
    /// calling use of this method is normally not necessary.
    /// </remarks>
    [NotNull]
    public static UAEndpointSelectionPolicy FromUAMessageSecurityModes(
        UAMessageSecurityModes messageSecurityModes) =>
        new UAEndpointSelectionPolicy(messageSecurityModes);

    // Any non-empty URI counts as precise. An empty string means any policy, which makes the whole
    // policy imprecise.
    [ThrowsNothing]
    internal static bool IsPreciseSecurityPolicyUriString([NotNull] string securityPolicyUriString) =>
        !string.IsNullOrEmpty(securityPolicyUriString);

    // Any non-empty URI counts as precise. An empty string means any transport.
    [ThrowsNothing]
    internal static bool IsPreciseTransportProfileUriString([NotNull] string transportProfileUriString) =>
        !string.IsNullOrEmpty(transportProfileUriString);

    #region Designer Support

    // This supplies the standard-values list for the specifier property's type converter, sorted
    // by ordinal string order for display. It is found by name, so do not rename it.
    [NotNull]
    [ItemNotNull]
    [ThrowsNothing]
    [UsedImplicitly]
    private static TypeConverter.StandardValuesCollection GetCommunicationProfileSpecifierValues() =>
        new TypeConverter.StandardValuesCollection(UAInternalUtilities.GetStandardCommunicationProfileSpecifiers().
            OrderBy(s => s).ToList());

    #endregion

    #region Public Properties

    /// <summary>
    /// Specifies whether an endpoint with zero security level can be selected.
    /// </summary>
    /// <value>Specifies whether an endpoint with zero security level can be selected.</value>
    [Category("Filter - Core")]
    [DefaultValue(DefaultAllowZeroSecurityLevel)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DisplayName("Allow Zero Security Level")]
    [Description("Specifies whether an endpoint with zero security level can be selected.")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing]
    public bool AllowZeroSecurityLevel { get; set; }

    /// <summary>
    /// The security ranking of the UA channel.
    /// </summary>
    /// <value>The security ranking of the UA channel.</value>
    [Category("Ranking")]
    [DisplayName("Channel Security Ranking")]
    [Description("The security ranking of the UA channel.")]
    public CommunicationSecurityRanking ChannelSecurityRanking
    {
        [ThrowsNothing]
        get
        {
            // The channel ranking depends only on the profile's modes and security policy URI. The
            // Require flags do not affect it.
            UAMessageSecurityModes messageSecurityModes = CommunicationProfile.MessageSecurityModes;
            string securityPolicyUriString = CommunicationProfile.SecurityPolicyUriString;
            return UASecurityUtilities.CalculateChannelSecurityRanking(messageSecurityModes, securityPolicyUriString);
        }
    }

    /// <summary>
    /// The required communication profile of an OPC-UA endpoint.
    /// </summary>
    /// <value>The communication profile of an OPC-UA endpoint.</value>
    [Category("Filter - Core")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName("Communication Profile")]
    [Description("The required communication profile of an OPC-UA endpoint.")]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    public UACommunicationProfile CommunicationProfile
    {
        get => _communicationProfile;
        // Null is rejected so that readers of this property can always dereference the profile.
        set => _communicationProfile = Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Communication profile specifier in string form,
    /// <![CDATA[<MessageSecurityMode>:<SecurityPolicy>:<DataEncoding>]]>.
    /// </summary>
    /// <value>Communication profile specifier in string form.</value>
    [Category("Filter - Derived")]
    [DefaultValue("")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Communication Profile Specifier")]
    [Description("Communication profile specifier in string form, <MessageSecurityMode>:<SecurityPolicy>:<DataEncoding>.")]
    [IgnoreDataMember]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [InvalidValue("xyz", typeof(ArgumentException))]
    [InvalidValue("xyz:None:Binary", typeof(ArgumentException))]
    [InvalidValue("None:None:Binary:xyz", typeof(ArgumentException))]
    [ValidValue("NONE:NONE:BINARY")]
    [ValidValue("None:None:Binary")]
    [ValidValue("none:none:binary")]
    [ValidValue("")]
    [ValidValue("None")]
    [ValidValue(":")]
    [ValidValue(":None")]
    [ValidValue("Sign:")]
    [ValidValue("Sign:Basic128Rsa15")]
    [ValidValue("::")]
    [ValidValue("::Binary")]
    [ValidValue(":None:")]
    [ValidValue(":None:Binary")]
    [ValidValue("SignAndEncrypt::")]
    [ValidValue("SignAndEncrypt::XML")]
    [ValidValue("SignAndEncrypt:Basic256Sha256:")]
    [ValidValue("SignAndEncrypt:Basic256Sha256:XML")]
    [TypeConverter(typeof(ValuesStandardPropertyConverter))]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(false)]
    [XmlIgnore]
    [NotNull]
    public string CommunicationProfileSpecifier
    {
        // This is derived from the profile and is not stored on its own. It is therefore excluded
        // from data-contract and XML serialization.
        [ThrowsNothing]
        get => CommunicationProfile.Specifier;
        // Null throws here. The COM-facing setter turns null into an empty string first.
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        set => CommunicationProfile.Specifier = Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// The security ranking of the communication provided by this policy (as a whole).
    /// </summary>
    /// <value>The security ranking of the communication provided by this policy (as a whole).</value>
    [Category("Ranking")]
    [DisplayName("Communication Security Ranking")]
    [Description("The security ranking of the communication provided by this policy (as a whole).")]
    [ThrowsNothing]
    public CommunicationSecurityRanking CommunicationSecurityRanking =>
        CommunicationSecurityRanking.Max(RequiredSecurityRanking, OrganicSecurityRanking);

    /// <summary>
    /// Specifies whether to replace the port number in the selected endpoint by the discovery one.
    /// </summary>
    /// <value>Specifies whether to replace the port number in the selected endpoint by the discovery one.</value>
    [Category("Transform")]
    [DefaultValue(DefaultEnforceSamePort)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DisplayName("Enforce Same Port")]
    [Description("When enabled, replaces the port number in the selected endpoint by the value used for discovery.")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing]
    public bool EnforceSamePort { get; set; }

    /// <summary>
    /// Specifies whether to replace the host name in the selected endpoint by the discovery one.
    /// </summary>
    /// <value>Specifies whether to replace the host name in the selected endpoint by the discovery one.</value>
    [Category("Transform")]
    [DefaultValue(DefaultEnforceSameSite)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DisplayName("Enforce Same Site")]
    [Description("When enabled, replaces the host name in the selected endpoint by the value used for discovery.")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing]
    public bool EnforceSameSite { get; set; }

    /// <summary>
    /// Whether the endpoint selection policy determines an endpoint with precise security and transport parameters.
    /// </summary>
    [Category("Classification")]
    [DefaultValue(false)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DisplayName("Is Precise")]
    [Description("Whether the endpoint selection policy determines an endpoint with precise security and transport parameters.")]
    [ThrowsNothing]
    public bool IsPrecise =>
        CommunicationProfile.MessageSecurityModes.ArePrecise() &&
        IsPreciseSecurityPolicyUriString(CommunicationProfile.SecurityPolicyUriString) &&
        IsPreciseTransportProfileUriString(CommunicationProfile.TransportProfileUriString);

    /// <summary>
    /// Determines whether the endpoint selection policy may demand providing an own application certificate.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(true)]
    [DisplayName("May Demand Own Certificate")]
    [Description("Determines whether the endpoint selection policy may demand providing an own application certificate.")]
    [ThrowsNothing]
    public bool MayDemandOwnCertificate =>
        CommunicationProfile.SecurityPolicyUriString != "http://opcfoundation.org/UA/SecurityPolicy#None" &&
        (CommunicationProfile.MessageSecurityModes.HasFlag(UAMessageSecurityModes.SecuritySign) ||
        CommunicationProfile.MessageSecurityModes.HasFlag(UAMessageSecurityModes.SecuritySignAndEncrypt));

    /// <summary>
    /// Gets or sets the message security level preference.
    /// </summary>
    /// <value>The message security level preference..</value>
    [Category("Order")]
    [DefaultValue(DefaultMessageSecurityPreference)]
    [ValidValues(typeof(Sign))]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(true)]
    [DisplayName("Message Security Preference")]
    [Description("If 'Positive', endpoints that provide message security are preferred for selection. " +
        "If 'Negative', endpoints that do not provide message security are preferred for selection.")]
    [ThrowsNothing]
    public Sign MessageSecurityPreference { get; set; }

    /// <summary>
    /// Gets the minimum security level required by this endpoint selection policy.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(default(byte))]
    [DisplayName("Minimum Security Level")]
    [Description("Gets the minimum security level required by this endpoint selection policy.")]
    [ThrowsNothing]
    public byte MinimumSecurityLevel =>
        AllowZeroSecurityLevel
        ? (byte)0
        : (byte)1;

    /// <summary>
    /// Gets the organic security ranking of the communication.
    /// </summary>
    [Category("Ranking")]
    [DisplayName("Organic Security Ranking")]
    [Description("The security ranking of the channel and transport combined.")]
    [ThrowsNothing]
    public CommunicationSecurityRanking OrganicSecurityRanking =>
        CommunicationSecurityRanking.Max(TransportSecurityRanking, ChannelSecurityRanking);

    /// <summary>
    /// Specifies whether to reject endpoints with obsolete security policies.
    /// </summary>
    /// <value>Specifies whether to reject endpoints with obsolete security policies.</value>
    [Category("Filter - Core")]
    [DefaultValue(DefaultRejectObsoleteSecurityPolicies)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DisplayName("Reject Obsolete Security Policies")]
    [Description("Specifies whether endpoints with obsolete security policies will be rejected.")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing]
    public bool RejectObsoleteSecurityPolicies { get; set; }

    /// <summary>
    /// Specifies whether authentication of the communication parties is required.
    /// </summary>
    /// <value>Specifies whether authentication of the communication parties is required.</value>
    [Category("Filter - Core")]
    [DefaultValue(DefaultRequireAuthentication)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DisplayName("Require Authentication")]
    [Description("Specifies whether authentication of the communication parties is required.")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing]
    public bool RequireAuthentication { get; set; }

    /// <summary>
    /// Specifies whether communication confidentiality is required (usually provided by encryption).
    /// </summary>
    /// <value>Specifies whether communication confidentiality is required (usually provided by encryption).</value>
    [Category("Filter - Core")]
    [DefaultValue(DefaultRequireConfidentiality)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DisplayName("Require Confidentiality")]
    [Description("Specifies whether communication confidentiality is required (usually provided by encryption).")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing]
    public bool RequireConfidentiality { get; set; }

    /// <summary>
    /// Specifies whether communication integrity is required (usually provided by signing).
    /// </summary>
    /// <value>Specifies whether communication integrity is required (usually provided by signing).</value>
    [Category("Filter - Core")]
    [DefaultValue(DefaultRequireIntegrity)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DisplayName("Require Integrity")]
    [Description("Specifies whether communication integrity is required (usually provided by signing).")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing]
    public bool RequireIntegrity { get; set; }

    /// <summary>
    /// The security ranking of the transport profile.
    /// </summary>
    /// <value>The security ranking of the transport profile.</value>
    [Category("Ranking")]
    [DisplayName("Transport Security Ranking")]
    [Description("The security ranking of the transport profile.")]
    public CommunicationSecurityRanking TransportSecurityRanking
    {
        // The ranking is computed from profile fields on each read, so it changes whenever the
        // profile changes.
        [ThrowsNothing]
        get
        {
            string transportProfileUriString = CommunicationProfile.ProtocolName;
            string securityPolicyUriString = CommunicationProfile.TransportProfileUriString;
            return UASecurityUtilities.CalculateTransportSecurityRanking(transportProfileUriString, securityPolicyUriString);
        }
    }

    #endregion

    #region Object Members

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified object.
    /// </summary>
    /// <param name="obj">An object to compare with this instance. May be null.</param>
    /// <returns>
    /// true if obj is an instance of <see cref="T:UAEndpointSelectionPolicy"/> and equals the value of this instance; otherwise, false.
    /// </returns>
    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        // Null never equals an instance. The reference check then short-circuits comparison with
        // itself.
        if (ReferenceEquals(null, obj))
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // An exact type match is required rather than an "is" test. This keeps equality symmetric
        // if another type ever shares this base.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((UAEndpointSelectionPolicy)obj);
    }

    /// <summary>
    /// Determines whether the endpoint selection policy instance is equal to another
    /// endpoint selection policy instance.
    /// </summary>
    /// <param name="other">The endpoint selection policy instance to compare with.</param>
    /// <returns>True if the endpoint selection policy instances share the same settings. False, otherwise.</returns>
    [ThrowsNothing]
    public bool Equals([CanBeNull] UAEndpointSelectionPolicy other)
    {
        // A null argument is unequal. The == operator handles the case where both sides are null
        // through the static Equals.
        if (other is null)
        {
            return false;
        }

        // Every setting that is copied, serialized and written to XML is compared here. A new
        // setting must be added to this list as well as to the copy constructor, GetObjectData,
        // the serialization constructor and the XML read and write methods.
        return
            AllowZeroSecurityLevel.Equals(other.AllowZeroSecurityLevel) &&
            CommunicationProfile.Equals(other.CommunicationProfile) &&
            EnforceSamePort.Equals(other.EnforceSamePort) &&
            EnforceSameSite.Equals(other.EnforceSameSite) &&
            MessageSecurityPreference.Equals(other.MessageSecurityPreference) &&
            RejectObsoleteSecurityPolicies.Equals(other.RejectObsoleteSecurityPolicies) &&
            RequireAuthentication.Equals(other.RequireAuthentication) &&
            RequireConfidentiality.Equals(other.RequireConfidentiality) &&
            RequireIntegrity.Equals(other.RequireIntegrity);
    }

    /// <summary>
    /// Returns the hash code for this object.
    /// </summary>
    /// <returns>A 32-bit signed integer hash code.</returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        unchecked
        {
            // Only some settings are mixed into the hash. That is allowed only while every field
            // used here is also compared in Equals, so that equal instances still hash alike. Do
            // not mix in a field that Equals ignores.
            int hashCode = base.GetHashCode();
            // The multiply-and-xor step with 397 spreads bits between fields. The unchecked block
            // lets the product wrap around instead of throwing on overflow.
            hashCode = (hashCode*397) ^ AllowZeroSecurityLevel.GetHashCode();
            hashCode = (hashCode*397) ^ CommunicationProfile.GetHashCode();
            hashCode = (hashCode*397) ^ MessageSecurityPreference.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// Returns a string representation of this instance of <see cref="T:UAEndpointSelectionPolicy"/>.
    /// </summary>
    /// <returns>
    /// String representation of this instance.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    public override string ToString()
    {
        // A set standard name takes priority over the settings, so two presets with the same name
        // print the same even if their settings differ.
        if (!StandardName.IsEmpty())
        {
            return StandardName;
        }

        string specifier = CommunicationProfile.Specifier;

        // A non-empty specifier prints in brackets with the invariant culture. An empty specifier
        // falls through to the preference form.
        if (!specifier.IsEmpty())
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}]", specifier);
        }

        // Doubled braces print as literal braces, for example
        // "{MessageSecurityPreference=Negative}".
        return string.Format(CultureInfo.CurrentCulture,
            "{{MessageSecurityPreference={0}}}",
            MessageSecurityPreference);
    }

    #endregion

    #region ICloneable Members

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    [ThrowsNothing]
    public override object Clone() => DeepClone();

    #endregion

    #region ISerializable Members

    /// <summary>
    /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // Base data is added first. The serialization constructor hands the same info to the base
        // before reading these keys.
        base.GetObjectData(info, context);

        // The key names here must match those read in the serialization constructor exactly.
        // Renaming one breaks loading of previously saved binary data with a
        // SerializationException.
        info.AddValue("AllowZeroSecurityLevel", AllowZeroSecurityLevel);
        info.AddValue("CommunicationProfile", CommunicationProfile);
        info.AddValue("EnforceSamePort", EnforceSamePort);
        info.AddValue("EnforceSameSite", EnforceSameSite);
        info.AddValue("MessageSecurityPreference", MessageSecurityPreference);
        info.AddValue("RejectObsoleteSecurityPolicies", RejectObsoleteSecurityPolicies);
        info.AddValue("RequireAuthentication", RequireAuthentication);
        info.AddValue("RequireConfidentiality", RequireConfidentiality);
        info.AddValue("RequireIntegrity", RequireIntegrity);
    }

    #endregion

    #region _UAEndpointSelectionPolicy Members

    // COM clients cannot call ToString, so the display text is exposed through this property
    // instead.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string _UAEndpointSelectionPolicy.DisplayString =>
        ToString();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string _UAEndpointSelectionPolicy.StandardName
    {
        // The standard name lives on the base interface. The cast reaches that explicit
        // implementation.
        [ThrowsNothing]
        get =>
            ((_Parameters)this).StandardName;
        [Throws(typeof(ArgumentException))]
        set =>
            ((_Parameters)this).StandardName = value;
    }

    // Rankings are returned as object so that COM clients can receive the value through a variant.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    object _UAEndpointSelectionPolicy.ChannelSecurityRanking =>
        ChannelSecurityRanking;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string _UAEndpointSelectionPolicy.CommunicationProfileSpecifier
    {
        [ThrowsNothing]
        get =>
            CommunicationProfileSpecifier;
        // COM callers may pass null. It is mapped to an empty string instead of the
        // ArgumentNullException the public setter throws.
        [Throws(typeof(ArgumentException))]
        set =>
            CommunicationProfileSpecifier = value ?? "";
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    object _UAEndpointSelectionPolicy.CommunicationSecurityRanking =>
        CommunicationSecurityRanking;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    object _UAEndpointSelectionPolicy.OrganicSecurityRanking =>
        OrganicSecurityRanking;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    object _UAEndpointSelectionPolicy.TransportSecurityRanking =>
        TransportSecurityRanking;

    // This exposes the runtime type to COM clients, because the inherited GetType is not part of
    // the COM interface.
    Type _UAEndpointSelectionPolicy.GetType() => GetType();

    #endregion

    #region Parameters Members

    /// <summary>
    /// Reads instance XML representation of an XML element with a specified reader.
    /// </summary>
    /// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> instance to use.</param>
    /// <remarks>
    /// Does not read the element itself. Does not need to be wrapped in the
    /// <see cref="T:BriviNex.BaseLib.Parameters"/> element.
    /// </remarks>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(System.Xml.XmlException))]
    protected override void ReadXmlElement(System.Xml.XmlReader reader)
    {
        // The base content must be read before the settings below, because the writer emits it
        // first.
        base.ReadXmlElement(reader);

        // The XML elements are read in a fixed order because the reader moves forward through
        // sibling elements. Each element falls back to its default when absent. This order must
        // match the order the writer emits, with the legacy elements sitting at their alphabetical
        // positions.
        UAMessageSecurityModes allowedMessageSecurityModes = reader.ReadElementContentAsEnumWithDefault(
            "AllowedMessageSecurityModes", XmlNs, UAMessageSecurityModes.All);
        AllowZeroSecurityLevel = reader.ReadElementContentAsBooleanWithDefault(
            "AllowZeroSecurityLevel", XmlNs, DefaultAllowZeroSecurityLevel);
        // This yields null when the document has no CommunicationProfile element. The flat legacy
        // elements read below are then used to build the profile.
        UACommunicationProfile newCommunicationProfile = reader.Deserialize<UACommunicationProfile>(
            "CommunicationProfile", XmlNs);
        // DataEncodingName, ProtocolName, SecurityPolicyUriString and TransportProfileUriString
        // are only read, never written. They matter only when the CommunicationProfile element is
        // missing.
        string dataEncodingName = reader.ReadElementContentAsStringWithDefault(
            "DataEncodingName", XmlNs, ""); // compatibility
        EnforceSamePort = reader.ReadElementContentAsBooleanWithDefault(
            "EnforceSamePort", XmlNs, DefaultEnforceSamePort);
        EnforceSameSite = reader.ReadElementContentAsBooleanWithDefault(
            "EnforceSameSite", XmlNs, DefaultEnforceSameSite);
        MessageSecurityPreference = reader.ReadElementContentAsEnumWithDefault(
            "MessageSecurityPreference", XmlNs, DefaultMessageSecurityPreference);
        string protocolName = reader.ReadElementContentAsStringWithDefault(
            "ProtocolName", XmlNs, ""); // compatibility
        RejectObsoleteSecurityPolicies = reader.ReadElementContentAsBooleanWithDefault(
            "RejectObsoleteSecurityPolicies", XmlNs, DefaultRejectObsoleteSecurityPolicies);
        RequireAuthentication = reader.ReadElementContentAsBooleanWithDefault(
            "RequireAuthentication", XmlNs, DefaultRequireAuthentication);
        RequireConfidentiality = reader.ReadElementContentAsBooleanWithDefault(
            "RequireConfidentiality", XmlNs, DefaultRequireConfidentiality);
        RequireIntegrity = reader.ReadElementContentAsBooleanWithDefault(
            "RequireIntegrity", XmlNs, DefaultRequireIntegrity);
        string securityPolicyUriString = reader.ReadElementContentAsStringWithDefault(
            "SecurityPolicyUriString", XmlNs, "");
        string transportProfileUriString = reader.ReadElementContentAsStringWithDefault(
            "TransportProfileUriString", XmlNs, "");

        // Make new communication profile instance from saved settings, if needed.
        UACommunicationProfile communicationProfile = newCommunicationProfile ?? new UACommunicationProfile
        {
            MessageSecurityModes = allowedMessageSecurityModes,
            DataEncodingName = dataEncodingName,
            ProtocolName = protocolName,
            SecurityPolicyUriString = securityPolicyUriString,
            TransportProfileUriString = transportProfileUriString
        };

        // Assignment goes through the property, so a null profile here would throw
        // ArgumentNullException. The null-coalescing step above ensures a value is always present.
        CommunicationProfile = communicationProfile;
    }

    /// <summary>
    /// Writes instance XML representation to a specified XML writer.
    /// </summary>
    /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/> instance to use.</param>
    /// <remarks>
    /// Does not write the element itself. Does not need to be wrapped in the
    /// <see cref="T:BriviNex.BaseLib.Parameters"/> element.
    /// </remarks>
    [SuppressMessage("ReSharper", "BitwiseOperatorOnEnumWithoutFlags")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(System.Xml.XmlWriter writer)
    {
        // The base element content comes first, matching the read side, which also lets the base
        // consume its elements first.
        base.WriteXmlElement(writer);

        // Each boolean and enum is written only when it differs from its default. A reader
        // supplying the same default restores the same value, so both sides must use the same
        // Default constants.
        writer.WriteElementStringAsBooleanWithDefault(
            "AllowZeroSecurityLevel", XmlNs, AllowZeroSecurityLevel, DefaultAllowZeroSecurityLevel);
        // The profile is always written, even when it equals a fresh profile. This keeps the
        // reader on the non-legacy path for any document written by this class.
        writer.Serialize("CommunicationProfile", XmlNs, CommunicationProfile);
        writer.WriteElementStringAsBooleanWithDefault(
            "EnforceSamePort", XmlNs, EnforceSamePort, DefaultEnforceSamePort);
        writer.WriteElementStringAsBooleanWithDefault(
            "EnforceSameSite", XmlNs, EnforceSameSite, DefaultEnforceSameSite);
        writer.WriteElementStringAsEnumWithDefault(
            "MessageSecurityPreference", XmlNs, MessageSecurityPreference, DefaultMessageSecurityPreference);
        writer.WriteElementStringAsBooleanWithDefault(
            "RejectObsoleteSecurityPolicies", XmlNs, RejectObsoleteSecurityPolicies,
            DefaultRejectObsoleteSecurityPolicies);
        writer.WriteElementStringAsBooleanWithDefault(
            "RequireAuthentication", XmlNs, RequireAuthentication, DefaultRequireAuthentication);
        writer.WriteElementStringAsBooleanWithDefault(
            "RequireConfidentiality", XmlNs, RequireConfidentiality, DefaultRequireConfidentiality);
        writer.WriteElementStringAsBooleanWithDefault(
            "RequireIntegrity", XmlNs, RequireIntegrity, DefaultRequireIntegrity);
    }

    #endregion

    #region Private Properties

    // The Require flags are turned into a ranking, so false and true map through ToSign onto the
    // ranking's sign values.
    [Category("Ranking")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    private CommunicationSecurityRanking RequiredSecurityRanking =>
        new CommunicationSecurityRanking
        {
            Authentication = RequireAuthentication.ToSign(),
            Confidentiality = RequireConfidentiality.ToSign(),
            Integrity = RequireIntegrity.ToSign()
        };

    // The namespace comes from this type's data contract. Reading and writing use the same value,
    // so saved XML round-trips.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        [ThrowsNothing]
        get => ObjectUtilities.DataContractStaticNamespace(this);
    }

    #endregion

    #region Private Methods

    // The copy constructor creates a new profile instance, so the clone shares no mutable state
    // with the original.
    [NotNull]
    [ThrowsNothing]
    private UAEndpointSelectionPolicy DeepClone() =>
        new UAEndpointSelectionPolicy(this);

    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    // The designer's Reset finds this by name and restores a fresh default profile.
    [ThrowsNothing]
    private void ResetCommunicationProfile() =>
        CommunicationProfile = new UACommunicationProfile();

    // The designer finds this by name. The profile is persisted only when it differs from a fresh
    // default, compared through the != operator.
    [ThrowsNothing]
    private bool ShouldSerializeCommunicationProfile() =>
        CommunicationProfile != new UACommunicationProfile();

    #endregion
}
