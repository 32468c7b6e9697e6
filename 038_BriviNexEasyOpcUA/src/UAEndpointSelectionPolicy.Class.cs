using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA
{
/// <summary>
/// Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_UAEndpointSelectionPolicy))]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[ComVisible(true)]
[Description(@"Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.")]
[Designable]
[Instances(
    "BriviNex.AlleRoFactory.UAEndpointSelectionPolicyInstances, BriviNex.AlleRoFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(UAEndpointSelectionPolicy))]
[Guid("ED7D4313-690E-4241-B95D-754FD7D283FF")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class UAEndpointSelectionPolicy : Parameters, _UAEndpointSelectionPolicy, ICloneable
{
    /// <summary>
    /// Each call returns a new instance, so changing the returned policy never affects other
    /// callers.
    /// </summary>
    [NotNull]
    public static UAEndpointSelectionPolicy Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<UAEndpointSelectionPolicy>();
            return new UAEndpointSelectionPolicy();
        }
    }

    /// <summary>
    /// Specifies the default value for <see cref="AllowedMessageSecurityModes"/>.
    /// </summary>
    public const UAMessageSecurityModes DefaultAllowedMessageSecurityModes = UAMessageSecurityModes.All;

    /// <summary>
    /// Sets the default value for the
    /// <see cref="AllowZeroSecurityLevel">UAEndpointSelectionPolicy.AllowZeroSecurityLevel Property</see>.
    /// </summary>
    public const bool DefaultAllowZeroSecurityLevel = true;

    /// <summary>
    /// Sets the default value for the
    /// <see cref="EnforceSameSite">UAEndpointSelectionPolicy.EnforceSameSite Property</see>.
    /// </summary>
    public const bool DefaultEnforceSameSite = true;

    /// <summary>
    /// Sets the default value for the
    /// <see cref="MessageSecurityPreference">UAEndpointSelectionPolicy.MessageSecurityPreference Property</see>.
    /// </summary>
    public const Sign DefaultMessageSecurityPreference = Sign.Negative;

    /// <summary>
    /// Sets the default value for the
    /// <see cref="SecurityPolicyUriString">UAEndpointSelectionPolicy.SecurityPolicyUriString Property</see>.
    /// </summary>
    public const string DefaultSecurityPolicyUriString = "";

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _securityPolicyUriString;

    /// <summary>
    /// Passes UAMessageSecurityModes.All, the same value as DefaultAllowedMessageSecurityModes, so
    /// a new instance serializes with no differing elements.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UAEndpointSelectionPolicy()
        : this(UAMessageSecurityModes.All)
    {
    }

    /// <summary>
    /// Only the allowed modes are taken from the caller; every other setting starts from its
    /// Default constant.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UAEndpointSelectionPolicy(UAMessageSecurityModes allowedMessageSecurityModes)
    {
        this.AllowedMessageSecurityModes = allowedMessageSecurityModes;
        this.AllowZeroSecurityLevel = DefaultAllowZeroSecurityLevel;
        this.EnforceSameSite = DefaultEnforceSameSite;
        this.MessageSecurityPreference = DefaultMessageSecurityPreference;
        // The field is set directly; the default "" already satisfies the not-null invariant.
        this._securityPolicyUriString = DefaultSecurityPolicyUriString;
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="endpointSelectionPolicy">The instance of this class to copy.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public UAEndpointSelectionPolicy([NotNull] UAEndpointSelectionPolicy endpointSelectionPolicy)
    {
        endpointSelectionPolicy.RequiresNotNull("endpointSelectionPolicy");
        this.AllowedMessageSecurityModes = endpointSelectionPolicy.AllowedMessageSecurityModes;
        this.AllowZeroSecurityLevel = endpointSelectionPolicy.AllowZeroSecurityLevel;
        this.EnforceSameSite = endpointSelectionPolicy.EnforceSameSite;
        this.MessageSecurityPreference = endpointSelectionPolicy.MessageSecurityPreference;
        // The field is copied directly, bypassing the setter; the source field is never null by
        // the class invariant, so no check is needed.
        this._securityPolicyUriString = endpointSelectionPolicy._securityPolicyUriString;
    }

    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    /// <param name="info">Serialization info.</param>
    /// <param name="context">Serialization context.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected UAEndpointSelectionPolicy([NotNull] SerializationInfo info, StreamingContext context) :
        base(info, context)
    {
        // The key names must match those written in GetObjectData; the base reads its own data
        // first, in the base(info, context) call.
        info.RequiresNotNull("info");
        this.AllowedMessageSecurityModes = (UAMessageSecurityModes)info.GetValue("AllowedMessageSecurityModes", typeof(UAMessageSecurityModes));
        this.AllowZeroSecurityLevel = info.GetBoolean("AllowZeroSecurityLevel");
        this.EnforceSameSite = info.GetBoolean("EnforceSameSite");
        this.MessageSecurityPreference = (Sign)info.GetValue("MessageSecurityPreference", typeof(Sign));
        // Assigns the field without the setter's null check; GetObjectData stores the value from
        // the not-null property.
        this._securityPolicyUriString = info.GetString("SecurityPolicyUriString");
    }

    #region Helper Object Cloning

    object ICloneable.Clone()
    {
        return this.Clone();
    }

    #endregion

    #region Equality

    /// <summary>
    /// Determines whether two <see cref="UAEndpointSelectionPolicy">UAEndpointSelectionPolicy</see>
    /// instances are equal.
    /// </summary>
    /// <param name="left">The first instance to compare.</param>
    /// <param name="right">The second instance to compare.</param>
    /// <returns>true if the instances are equal; otherwise, false.</returns>
    public static bool operator ==([CanBeNull] UAEndpointSelectionPolicy left, [CanBeNull] UAEndpointSelectionPolicy right)
    {
        // object.Equals treats two nulls as equal and one null as unequal before calling the
        // Equals override.
        return object.Equals(left, right);
    }

    /// <summary>
    /// Determines whether two <see cref="UAEndpointSelectionPolicy">UAEndpointSelectionPolicy</see>
    /// instances are not equal.
    /// </summary>
    /// <param name="left">The first instance to compare.</param>
    /// <param name="right">The second instance to compare.</param>
    /// <returns>true if the instances are not equal; otherwise, false.</returns>
    public static bool operator !=([CanBeNull] UAEndpointSelectionPolicy left, [CanBeNull] UAEndpointSelectionPolicy right)
    {
        return !object.Equals(left, right);
    }

    /// <summary>
    /// Determines whether the specified <see cref="UAEndpointSelectionPolicy">UAEndpointSelectionPolicy</see> is
    /// equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="Object">object</see> to compare with this instance.</param>
    /// <returns>true if the specified <see cref="UAEndpointSelectionPolicy">UAEndpointSelectionPolicy</see>
    /// is equal to this instance; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // An exact type match is required, so a derived instance never equals a base instance even
        // when all settings agree.
        if (obj.GetType() != this.GetType())
            return false;

        return this.Equals((UAEndpointSelectionPolicy) obj);
    }

    /// <summary>
    /// Determines whether the specified <see cref="UAEndpointSelectionPolicy">UAEndpointSelectionPolicy</see>
    /// is equal to this instance.
    /// </summary>
    /// <param name="other">The <see cref="UAEndpointSelectionPolicy">UAEndpointSelectionPolicy</see>
    /// to compare with this instance.</param>
    /// <returns>true if the specified <see cref="UAEndpointSelectionPolicy">UAEndpointSelectionPolicy</see>
    /// is equal to this instance; otherwise, false.</returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] UAEndpointSelectionPolicy other)
    {
        // A null other is rejected here; Equals(object) removes null before calling this.
        other.RequiresNotNull("other");

        return
            (this.AllowedMessageSecurityModes == other.AllowedMessageSecurityModes) &&
            (this.AllowZeroSecurityLevel == other.AllowZeroSecurityLevel) &&
            (this.EnforceSameSite == other.EnforceSameSite) &&
            (this.MessageSecurityPreference == other.MessageSecurityPreference) &&
            (this.SecurityPolicyUriString == other.SecurityPolicyUriString);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like
    /// a hash table.</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            int resultHashCode = 0;
            resultHashCode = (resultHashCode * 397) ^ this.AllowedMessageSecurityModes.GetHashCode();
            resultHashCode = (resultHashCode * 397) ^ this.AllowZeroSecurityLevel.GetHashCode();
            resultHashCode = (resultHashCode * 397) ^ this.EnforceSameSite.GetHashCode();
            resultHashCode = (resultHashCode * 397) ^ this.MessageSecurityPreference.GetHashCode();
            // Each step multiplies by 397 before XORing, so field order matters and unchecked lets
            // the multiplication wrap on overflow. With seed 0 the first step yields just the hash
            // of AllowedMessageSecurityModes.
            resultHashCode = (resultHashCode * 397) ^ this.SecurityPolicyUriString.GetHashCode();
            return resultHashCode;
        }
    }

    #endregion

    /// <summary>
    /// Returns a string that represents this instance.
    /// </summary>
    /// <returns>A string that represents this instance.</returns>
    [NotNull]
    public override string ToString()
    {
        // The doubled braces emit literal braces. With the default preference the result is
        // "{MessageSecurityPreference=Negative}". The COM DisplayString uses this text.
        return String.Format(CultureInfo.CurrentCulture, "{{MessageSecurityPreference={0}}}",
            this.MessageSecurityPreference);
    }

    #region Public Instance Properties - Taken From UAEndpointSelectionPolicy

    /// <summary>
    /// Specifies which message security modes are allowed.
    /// </summary>
    [Description(@"Specifies which message security modes are allowed.")]
    [PropertyBehavior(true)]
    [ValidValues(typeof(UAMessageSecurityModes))]
    public UAMessageSecurityModes AllowedMessageSecurityModes { get; set; }

    /// <summary>
    /// Specifies whether an endpoint with zero security level can be selected.
    /// </summary>
    [DefaultValue(DefaultAllowZeroSecurityLevel)]
    [Description("Specifies whether an endpoint with zero security level can be selected.")]
    [PropertyBehavior(true)]
    [ValidValue(true), ValidValue(false)]
    public bool AllowZeroSecurityLevel { get; set; }

    /// <summary>
    /// When enabled, replaces the host name and port number in the selected endpoint
    /// by the values used for discovery.
    /// </summary>
    [DefaultValue(DefaultEnforceSameSite)]
    [Description(@"When enabled, replaces the host name and port number in the selected endpoint " +
        @"by the values used for discovery.")]
    [PropertyBehavior(true)]
    [ValidValue(true), ValidValue(false)]
    public bool EnforceSameSite { get; set; }

    /// <summary>
    /// If 'Positive', endpoints that provide message security are preferred for selection.
    /// If 'Negative', endpoints that do not provide message security are preferred for selection.
    /// </summary>
    [DefaultValue(DefaultMessageSecurityPreference)]
    [Description(@"If 'Positive', endpoints that provide message security are preferred for selection." +
        @"If 'Negative', endpoints that do not provide message security are preferred for selection.")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValues(typeof(Sign))]
    public Sign MessageSecurityPreference { get; set; }

    /// <summary>
    /// When not an empty string, specifies the required security policy URI string of the endpoint.
    /// </summary>
    [DefaultValue(DefaultSecurityPolicyUriString)]
    [Description(@"When not an empty string, specifies the required security policy URI string of the endpoint.")]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
    [NotNull]
    public string SecurityPolicyUriString
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return this._securityPolicyUriString;
        }
        set
        {
            // Null is rejected; "" is the value that means no required security policy URI.
            value.RequiresNotNull("value");
            this._securityPolicyUriString = value;
        }
    }

    string _UAEndpointSelectionPolicy.SecurityPolicyUriString
    {
        get
        {
            return this.SecurityPolicyUriString;
        }
        set
        {
            // COM callers may pass null. It becomes "", which means no required security policy,
            // instead of the public setter throwing ArgumentNullException.
            this.SecurityPolicyUriString = value ?? "";
        }
    }

    #endregion

    #region Serialization

    /// <summary>
    /// Populates a <see cref="SerializationInfo" /> with the information needed to serialize the target object.
    /// </summary>
    /// <param name="info">Serialization info.</param>
    /// <param name="context">Serialization context.</param>
    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The not-null check comes before any use of info. The base data is then added first,
        // mirroring the deserialization constructor.
        NoContract.RequiresNotNull(info, "info");

        base.GetObjectData(info, context);
        info.AddValue("AllowedMessageSecurityModes", this.AllowedMessageSecurityModes);
        info.AddValue("AllowZeroSecurityLevel", this.AllowZeroSecurityLevel);
        info.AddValue("EnforceSameSite", this.EnforceSameSite);
        info.AddValue("MessageSecurityPreference", this.MessageSecurityPreference);
        info.AddValue("SecurityPolicyUriString", this.SecurityPolicyUriString);
    }

    /// <summary>
    /// Reads the element of the XML serialization of this instance.
    /// </summary>
    /// <param name="reader">The XML reader.</param>
    /// <remarks>
    /// Descendant classes should override both <b>ReadXmlElement</b> and
    /// <see cref="WriteXmlElement">WriteXmlElement</see>.
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);

        // Reads must follow the element order WriteXmlElement uses, because XmlReader only moves
        // forward. Each missing element falls back to the matching Default constant.
        this.AllowedMessageSecurityModes = reader.ReadElementContentAsEnumWithDefault(
            "AllowedMessageSecurityModes", this.XmlNs, DefaultAllowedMessageSecurityModes);
        this.AllowZeroSecurityLevel = reader.ReadElementContentAsBooleanWithDefault(
            "AllowZeroSecurityLevel", this.XmlNs, DefaultAllowZeroSecurityLevel);
        this.EnforceSameSite = reader.ReadElementContentAsBooleanWithDefault(
            "EnforceSameSite", this.XmlNs, DefaultEnforceSameSite);
        this.MessageSecurityPreference = reader.ReadElementContentAsEnumWithDefault(
            "MessageSecurityPreference", this.XmlNs, DefaultMessageSecurityPreference);
        // This goes through the setter, so the value read from XML is checked for null like any
        // other assignment.
        this.SecurityPolicyUriString = reader.ReadElementContentAsStringWithDefault(
            "SecurityPolicyUriString", this.XmlNs, DefaultSecurityPolicyUriString);
    }

    /// <summary>
    /// Writes the element of the XML serialization of this instance.
    /// </summary>
    /// <param name="writer">The XML writer.</param>
    /// <remarks>
    /// Descendant classes should override both <see cref="ReadXmlElement">ReadXmlElement</see> and
    /// <b>WriteXmlElement</b>.
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);

        writer.WriteElementStringAsEnumWithDefault(
            "AllowedMessageSecurityModes", this.XmlNs, this.AllowedMessageSecurityModes, DefaultAllowedMessageSecurityModes);
        writer.WriteElementStringAsBooleanWithDefault(
            "AllowZeroSecurityLevel", this.XmlNs, this.AllowZeroSecurityLevel, DefaultAllowZeroSecurityLevel);
        writer.WriteElementStringAsBooleanWithDefault(
            "EnforceSameSite", this.XmlNs, this.EnforceSameSite, DefaultEnforceSameSite);
        writer.WriteElementStringAsEnumWithDefault(
            "MessageSecurityPreference", this.XmlNs, this.MessageSecurityPreference, DefaultMessageSecurityPreference);
        writer.WriteElementStringWithDefault(
            "SecurityPolicyUriString", this.XmlNs, this.SecurityPolicyUriString, DefaultSecurityPolicyUriString);
    }

    /// <summary>
    /// Must match the namespace used by both ReadXmlElement and WriteXmlElement, or written
    /// elements are not found and the defaults apply on read.
    /// </summary>
    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return "http://brivinex.com/schemas/BriviNex/EasyOpc/UA";
        }
    }

    protected void ResetAllowedMessageSecurityModes()
    {
        this.AllowedMessageSecurityModes = DefaultAllowedMessageSecurityModes;
    }

    /// <summary>
    /// AllowedMessageSecurityModes has no DefaultValue attribute, so ComponentModel uses this
    /// method and ResetAllowedMessageSecurityModes, found by name, to decide on serialization and
    /// reset.
    /// </summary>
    protected bool ShouldSerializeAllowedMessageSecurityModes()
    {
        return (this.AllowedMessageSecurityModes != DefaultAllowedMessageSecurityModes);
    }

    #endregion

    #region Private Methods

    [NotNull]
    private UAEndpointSelectionPolicy Clone()
    {
        ContractUtils.EnsuresNotNullResult<UAEndpointSelectionPolicy>();
        return new UAEndpointSelectionPolicy(this);
    }

    /// <summary>
    /// Called only by the Code Contracts runtime, which is why it is marked as used implicitly.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // The setter, every constructor and the COM setter keep this field non-null; the getter's
        // contract and the not-null hashing in GetHashCode depend on it.
        Contract.Invariant(this._securityPolicyUriString != null);
    }

    #endregion

    System.Type _UAEndpointSelectionPolicy.GetType()
    {
        return base.GetType();
    }

    string _UAEndpointSelectionPolicy.DisplayString
    {
        get
        {
            return this.ToString();
        }
    }

    /// <summary>
    /// The standard name lives in the base class and is reached through its _Parameters
    /// implementation.
    /// </summary>
    string _UAEndpointSelectionPolicy.StandardName
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return ((_Parameters)this).StandardName;
        }
        set
        {
            ((_Parameters)this).StandardName = value;
        }
    }
}

}
