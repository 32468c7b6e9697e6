// System
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Diagnostics.Contracts;
using System.Security;
using System.Security.Permissions;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;

// BriviNex
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine.ComTypes;


namespace BriviNex.EasyOpc.UA.Engine
{
///////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.
/// </summary>
///
/// <seealso cref="UAClient.ConnectOptions.EndpointSelectionPolicy"/>
///
/// <seealso cref="IUAClient.ConnectAsync"/>
/// <seealso cref="IUAClient.Connect"/>
///
/// <seealso cref="UAEndpointDescription.SelectWithPolicy(UAEndpointSelectionPolicy, IEnumerable&lt;UAEndpointDescription&gt;)"/>
/// <seealso cref="UAEndpointDescriptionCollection.SelectWithPolicy"/>
///
[Description("Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.")]
[Designable]
[Instances(typeof(UAEndpointSelectionPolicy))]
[Instances("BriviNex.EasyOpcFactory.UA.UAEndpointSelectionPolicyInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[ComVisible(true), Guid("ED7D4313-690E-4241-B95D-754FD7D283FF"), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_UAEndpointSelectionPolicy))]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[Serializable]
public sealed partial class UAEndpointSelectionPolicy : Parameters, _UAEndpointSelectionPolicy
{
    /// <summary>
    /// Each Default... constant is the value the constructor assigns and the value that XML reading
    /// falls back to and XML writing omits, so changing one changes what older stored XML means.
    /// </summary>
    public const UAMessageSecurityModes DefaultAllowedMessageSecurityModes = UAMessageSecurityModes.All;
    public const bool DefaultAllowZeroSecurityLevel = true;
    public const bool DefaultEnforceSamePort = true;
    public const bool DefaultEnforceSameSite = true;
    /// <summary>
    /// A negative preference means endpoints without message security are preferred by default.
    /// </summary>
    public const Sign DefaultMessageSecurityPreference = Sign.Negative;
    /// <summary>
    /// An empty string means no particular security policy is required.
    /// </summary>
    public const string DefaultSecurityPolicyUriString = "";

    /// <summary>
    /// Kept non-null by the property setter and the contract invariant, so Equals and GetHashCode
    /// can call into it without a null check.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _securityPolicyUriString;

    /// <overloads>Constructs a new instance.</overloads>
    /// <summary>
    /// Constructs a new instance of <b>UAEndpointSelectionPolicy</b>.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UAEndpointSelectionPolicy()
        : this(UAMessageSecurityModes.All)
    {
    }

    /// <summary>
    /// Constructs a new instance of <b>UAEndpointSelectionPolicy</b>
    /// with specified component properties.
    /// </summary>
    /// <param name="allowedMessageSecurityModes">See <see cref="AllowedMessageSecurityModes"/>.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UAEndpointSelectionPolicy(UAMessageSecurityModes allowedMessageSecurityModes)
    {
        // The property setters are assigned directly here, which is why the overridable-call
        // warning is suppressed on this constructor.
        AllowedMessageSecurityModes = allowedMessageSecurityModes;
        AllowZeroSecurityLevel = DefaultAllowZeroSecurityLevel;
        EnforceSamePort = DefaultEnforceSamePort;
        EnforceSameSite = DefaultEnforceSameSite;
        MessageSecurityPreference = DefaultMessageSecurityPreference;
        // Assigned to the field rather than the property, so the setter's non-null check is not
        // run for the constant.
        _securityPolicyUriString = DefaultSecurityPolicyUriString;
    }

    /// <summary>
    /// Constructs a new instance of <b>UAEndpointSelectionPolicy</b>
    /// as a copy of another instance.
    /// </summary>
    /// <param name="endpointSelectionPolicy">A UAEndpointSelectionPolicy instance to copy from.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UAEndpointSelectionPolicy([NotNull] UAEndpointSelectionPolicy endpointSelectionPolicy)
    {
        // The argument is validated and its property values are copied here, so DeepClone
        // and Clone rely on this constructor for their result.
        ContractUtils.RequiresNotNull(endpointSelectionPolicy, nameof(endpointSelectionPolicy));
        AllowedMessageSecurityModes = endpointSelectionPolicy.AllowedMessageSecurityModes;
        AllowZeroSecurityLevel = endpointSelectionPolicy.AllowZeroSecurityLevel;
        EnforceSamePort = endpointSelectionPolicy.EnforceSamePort;
        EnforceSameSite = endpointSelectionPolicy.EnforceSameSite;
        MessageSecurityPreference = endpointSelectionPolicy.MessageSecurityPreference;
        _securityPolicyUriString = endpointSelectionPolicy._securityPolicyUriString;
    }

    /// <summary>
    /// Deserialization constructor used by binary serialization; the base reads its own state from
    /// info before this body runs.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    private UAEndpointSelectionPolicy([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // Runs after the base constructor has already used info, so a null info reaches the base
        // call before this check.
        ContractUtils.RequiresNotNull(info, nameof(info));
        AllowedMessageSecurityModes = (UAMessageSecurityModes)info.GetValue("AllowedMessageSecurityModes", typeof(UAMessageSecurityModes));
        AllowZeroSecurityLevel = info.GetBoolean("AllowZeroSecurityLevel");
        EnforceSamePort = info.GetBoolean("EnforceSamePort");
        EnforceSameSite = info.GetBoolean("EnforceSameSite");
        MessageSecurityPreference = (Sign)info.GetValue("MessageSecurityPreference", typeof(Sign));
        SecurityPolicyUriString = info.GetString("SecurityPolicyUriString");
    }

    // ----------------- Static properties -----------------

    /// <summary>
    /// Gets value that contains default values of component parameters.
    /// </summary>
    [NotNull]
    public static UAEndpointSelectionPolicy Default
    {
        [DebuggerHidden]
        get
        {
            // The getter promises a non-null instance to static contract checking.
            ContractUtils.EnsuresNotNullResult<UAEndpointSelectionPolicy>();

            return _default;
        }
    }

    /// <summary>
    /// Gets standard value for parameters effective in OPC-Compliance mode.
    /// </summary>
    [NotNull]
    public static UAEndpointSelectionPolicy OpcCompliance
    {
        [DebuggerHidden]
        get
        {
            ContractUtils.EnsuresNotNullResult<UAEndpointSelectionPolicy>();

            return _opcCompliance;
        }
    }

    /// <summary>
    /// Tests parameters for equality.
    /// </summary>
    public static bool operator ==([CanBeNull] UAEndpointSelectionPolicy left, [CanBeNull] UAEndpointSelectionPolicy right)
    {
        // object.Equals handles a null on either side and reference identity before it reaches the
        // virtual Equals, so a null operand never throws.
        return object.Equals(left, right);
    }

    /// <summary>
    /// Tests parameters for inequality.
    /// </summary>
    public static bool operator !=([CanBeNull] UAEndpointSelectionPolicy left, [CanBeNull] UAEndpointSelectionPolicy right)
    {
        // Defined through == so both operators always agree.
        return (!(left == right));
    }

    // ----------------- Public properties -----------------

    /// <summary>
    /// Specifies whether an endpoint with zero security level can be selected.
    /// </summary>
    [DefaultValue(DefaultAllowZeroSecurityLevel)]
    [Description("Specifies whether an endpoint with zero security level can be selected.")]
    [DisplayName("Allow Zero Security Level")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool AllowZeroSecurityLevel
    {
        [DebuggerHidden]
        get;
        [DebuggerHidden]
        set;
    }

    /// <summary>
    /// Gets or sets allowed message security modes.
    /// </summary>
    [Description("Specifies which message security modes are allowed.")]
    [DisplayName("Allowed Message Security Modes")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValues(typeof(UAMessageSecurityModes))]
    public UAMessageSecurityModes AllowedMessageSecurityModes
    {
        [DebuggerHidden]
        get;
        [DebuggerHidden]
        set;
    }

    /// <summary>
    /// Specifies whether the port numbers from the endpoint URL returned by the UA server shall be ignored
    /// and the original port number as specified in client code shall be enforced.
    /// </summary>
    [DefaultValue(DefaultEnforceSamePort)]
    [Description("When enabled, replaces the port number in the selected endpoint by the value used for discovery.")]
    [DisplayName("Enforce Same Port")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool EnforceSamePort
    {
        [DebuggerHidden]
        get;
        [DebuggerHidden]
        set;
    }

    /// <summary>
    /// Specifies whether the host names in the endpoint URLs returned by the UA server shall not be used
    /// but only the original URL as specified in the client shall be used.
    /// </summary>
    [DefaultValue(DefaultEnforceSameSite)]
    [Description("When enabled, replaces the host name number in the selected endpoint by the values used for discovery.")]
    [DisplayName("Enforce Same Site")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool EnforceSameSite
    {
        [DebuggerHidden]
        get;
        [DebuggerHidden]
        set;
    }

    /// <summary>
    /// If Positive (either 0 or +1), endpoints that provide security are preferred for selection.
    /// If Negative (either 0 or -1), endpoints that do not provide security are preferred for selection.
    /// In either case they are also the preferred ones from the list of endpoints that comply
    /// to other settings in this class.
    /// If Zero, there is no preference towards or away from message security.
    /// </summary>
    [DefaultValue(DefaultMessageSecurityPreference)]
    [Description("If 'Positive', endpoints that provide message security are preferred for selection." +
        "If 'Negative', endpoints that do not provide message security are preferred for selection.")]
    [DisplayName("Message Security Preference")]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(true)]
    [ValidValues(typeof(Sign))]
    public Sign MessageSecurityPreference
    {
        [DebuggerHidden]
        get;
        [DebuggerHidden]
        set;
    }

    /// <summary>
    /// If not an empty string, value specifies the required security policy URI string of the endpoint.
    /// </summary>
    [DefaultValue(DefaultSecurityPolicyUriString)]
    [Description("When not an empty string, specifies the required security policy URI string of the endpoint.")]
    [DisplayName("Security Policy URI String")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public string SecurityPolicyUriString
    {
        [DebuggerStepThrough]
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return _securityPolicyUriString;
        }
        [DebuggerStepThrough]
        set
        {
            ContractUtils.RequiresNotNull(value, nameof(value));

            _securityPolicyUriString = value;
        }
    }

    // ----------------- System.Object overrides -----------------

    /// <summary>
    /// Determines whether two objects are equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        // Type comparison uses the runtime type; with a sealed class this only rejects unrelated
        // objects.
        if (obj == null)
            return false;

        // Return true if the objects are identical.
        if (ReferenceEquals(this, obj))
            return true;

        // If this and obj do not refer to the same type, then they are not equal.
        if (obj.GetType() != GetType())
            return false;

        // Return true if stuff matches
        return Equals((UAEndpointSelectionPolicy)obj);
    }

    /// <summary>
    /// Determines whether another instance of the same class has all parameters equal to this one.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public bool Equals([CanBeNull] UAEndpointSelectionPolicy other)
    {
        // The cast to object avoids calling the overloaded == operator, which would recurse back
        // into Equals.
        if ((object) other == null)
            return false;

        // Every property that GetHashCode mixes in is compared here; adding a property means
        // updating Equals, GetHashCode, GetObjectData and both XML methods together.
        return (AllowedMessageSecurityModes.Equals(other.AllowedMessageSecurityModes))
            && (AllowZeroSecurityLevel.Equals(other.AllowZeroSecurityLevel))
            && (EnforceSamePort.Equals(other.EnforceSamePort))
            && (EnforceSameSite.Equals(other.EnforceSameSite))
            && (MessageSecurityPreference.Equals(other.MessageSecurityPreference))
            && (SecurityPolicyUriString.Equals(other.SecurityPolicyUriString))
            ;
    }

    /// <summary>
    /// Serves as a hash function for this type.
    /// </summary>
    public override int GetHashCode()
    {
        // Unchecked so that the multiply-and-xor chain wraps on overflow instead of throwing.
        unchecked
        {
            var result = 0;
            // Multiplying by the odd prime 397 before each xor makes the hash depend on the order
            // of fields; for example, swapping the EnforceSamePort and EnforceSameSite values
            // changes the result.
            result = (result * 397) ^ AllowedMessageSecurityModes.GetHashCode();
            result = (result * 397) ^ AllowZeroSecurityLevel.GetHashCode();
            result = (result * 397) ^ EnforceSamePort.GetHashCode();
            result = (result * 397) ^ EnforceSameSite.GetHashCode();
            result = (result * 397) ^ MessageSecurityPreference.GetHashCode();
            result = (result * 397) ^ SecurityPolicyUriString.GetHashCode();
            return result;
        }
    }

    /// <summary>
    /// Returns string representation of the object.
    /// </summary>
    /// <returns>
    /// A <see cref="String"/> that represents the current <b>Object</b>.
    /// </returns>
    [NotNull]
    public override string ToString()
    {
        // Only MessageSecurityPreference is shown, so two unequal policies can produce the same
        // text; the doubled braces emit literal braces around it.
        return String.Format(CultureInfo.CurrentCulture,
            "{{MessageSecurityPreference={0}}}",
            MessageSecurityPreference);
    }

    /// <summary>
    /// Creates perfect copy of the object.
    /// </summary>
    public override object Clone()
    {
        // Clone and DeepClone both go through the copy constructor, which copies all six
        // properties.
        return DeepClone();
    }

    /// <summary>
    /// Demands the serialization formatter permission from callers, as required for overriding
    /// ISerializable.GetObjectData.
    /// </summary>
    [SecurityCritical]
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, nameof(info));

        // Base data goes first; the key names added below must stay stable because existing
        // serialized streams are read back by them.
        base.GetObjectData(info, context);
        info.AddValue("AllowedMessageSecurityModes", AllowedMessageSecurityModes);
        info.AddValue("AllowZeroSecurityLevel", AllowZeroSecurityLevel);
        info.AddValue("EnforceSamePort", EnforceSamePort);
        info.AddValue("EnforceSameSite", EnforceSameSite);
        info.AddValue("MessageSecurityPreference", MessageSecurityPreference);
        info.AddValue("SecurityPolicyUriString", SecurityPolicyUriString);
    }

    #region _UAEndpointSelectionPolicy implementation

    /// <summary>
    /// COM clients see the same text as ToString.
    /// </summary>
    string _UAEndpointSelectionPolicy.DisplayString
    {
        [DebuggerStepThrough]
        get
        {
            return ToString();
        }
    }

    string _UAEndpointSelectionPolicy.StandardName
    {
        [DebuggerStepThrough]
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // Delegates to the base interface implementation so COM and .NET callers share one
            // stored name.
            return ((_Parameters)this).StandardName;
        }
        [DebuggerStepThrough]
        set
        {
            ((_Parameters)this).StandardName = value;
        }
    }

    string _UAEndpointSelectionPolicy.SecurityPolicyUriString
    {
        [DebuggerStepThrough]
        get
        {
            return SecurityPolicyUriString;
        }
        [DebuggerStepThrough]
        set
        {
            // COM callers may pass null; it is turned into the empty default instead of tripping
            // the non-null requirement of the .NET setter.
            SecurityPolicyUriString = value ?? DefaultSecurityPolicyUriString;
        }
    }

    /// <summary>
    /// Gives COM clients access to the .NET type, which COM cannot reach through Object.GetType.
    /// </summary>
    Type _UAEndpointSelectionPolicy.GetType()
    {
        return base.GetType();
    }

    #endregion


    #region XML Serialization

    /// <summary>
    /// Reads parameters from an XML element, when deserializing.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Elements are read in the same fixed order they are written in WriteXmlElement;
        // reordering either side breaks reading of stored XML.
        base.ReadXmlElement(reader);
        // This default is the literal All rather than DefaultAllowedMessageSecurityModes; both
        // equal All, so keep them in step.
        AllowedMessageSecurityModes = reader.ReadElementContentAsEnumWithDefault(
            nameof(AllowedMessageSecurityModes), XmlNs, UAMessageSecurityModes.All);
        AllowZeroSecurityLevel = reader.ReadElementContentAsBooleanWithDefault(
            nameof(AllowZeroSecurityLevel), XmlNs, DefaultAllowZeroSecurityLevel);
        EnforceSamePort = reader.ReadElementContentAsBooleanWithDefault(
            nameof(EnforceSamePort), XmlNs, DefaultEnforceSamePort);
        EnforceSameSite = reader.ReadElementContentAsBooleanWithDefault(
            nameof(EnforceSameSite), XmlNs, DefaultEnforceSameSite);
        MessageSecurityPreference = reader.ReadElementContentAsEnumWithDefault(
            nameof(MessageSecurityPreference), XmlNs, DefaultMessageSecurityPreference);
        // A missing element yields the empty string, which keeps SecurityPolicyUriString non-null.
        SecurityPolicyUriString = reader.ReadElementContentAsStringWithDefault(
            nameof(SecurityPolicyUriString), XmlNs, DefaultSecurityPolicyUriString);
    }

    /// <summary>
    /// Writes parameters to an XML element, when serializing.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);
        // Writing with a default lets values that equal the default be left out of the output; the
        // read side then restores that same default.
        writer.WriteElementStringAsEnumWithDefault(
            nameof(AllowedMessageSecurityModes), XmlNs, AllowedMessageSecurityModes, UAMessageSecurityModes.All);
        writer.WriteElementStringAsBooleanWithDefault(
            nameof(AllowZeroSecurityLevel), XmlNs, AllowZeroSecurityLevel, DefaultAllowZeroSecurityLevel);
        writer.WriteElementStringAsBooleanWithDefault(
            nameof(EnforceSamePort), XmlNs, EnforceSamePort, DefaultEnforceSamePort);
        writer.WriteElementStringAsBooleanWithDefault(
            nameof(EnforceSameSite), XmlNs, EnforceSameSite, DefaultEnforceSameSite);
        writer.WriteElementStringAsEnumWithDefault(
            nameof(MessageSecurityPreference), XmlNs, MessageSecurityPreference, DefaultMessageSecurityPreference);
        writer.WriteElementStringWithDefault(
            nameof(SecurityPolicyUriString), XmlNs, SecurityPolicyUriString, DefaultSecurityPolicyUriString);
    }

    /// <summary>
    /// XML namespace used for XML serialization.
    /// </summary>
    [NotNull]
    private string XmlNs
    {
        [DebuggerStepThrough]
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // Shared configuration namespace, so this element sits alongside other parameter types
            // in the same XML vocabulary.
            return XmlNamespaces.Config;
        }
    }

    #endregion

    /// <summary>
    /// Creates a deep copy of this instance.
    /// </summary>
    [NotNull]
    private UAEndpointSelectionPolicy DeepClone()
    {
        // Result is promised non-null for static contract checking.
        ContractUtils.EnsuresNotNullResult<UAEndpointSelectionPolicy>();

        return new UAEndpointSelectionPolicy(this);
    }

    [UsedImplicitly]
    [ContractInvariantMethod]
    private void ObjectInvariant()
    {
        // The field must be non-null after every public member; the setter and both assigning
        // constructors uphold it.
        Contract.Invariant(_securityPolicyUriString != null);

    }

    // Allowed Message Security Modes

    private void ResetAllowedMessageSecurityModes()
    {
        // Used by designers through the ResetX naming convention to restore the default, which has
        // no DefaultValue attribute on its property.
        AllowedMessageSecurityModes = UAMessageSecurityModes.All;
    }

    private bool ShouldSerializeAllowedMessageSecurityModes()
    {
        // Designers and serializers persist the value only when it differs from All.
        return (AllowedMessageSecurityModes != UAMessageSecurityModes.All);
    }
}
}
