using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Sdk;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

#region Class

/// <summary>
/// Represents Connection Data for the OPC UA Toolkit PubSub Connection.
/// </summary>
/// <remarks>
/// <para>
/// The settings are kept as custom properties in the connection properties of the PubSub connection data.
/// </para>
/// </remarks>
[Serializable]
[CLSCompliant(false)]
[ComVisible(false)]
[BriviNex.BaseLib.Annotations.Designable(false)]
[DisplayName("Toolkit PubSub Connection Data Custom Properties")]
public class ToolkitPubSubConnectionDataCustomProperties : Info
{
    #region Public

    #region Constants

    /// <summary>
    /// Default value of the <see cref="CustomCertificateSecurity"/> property.
    /// </summary>
    public const bool DefaultCustomCertificateSecurity = true;

    /// <summary>
    /// Default value of the <see cref="FillInCyclicTimestamps"/> property.
    /// </summary>
    public const bool DefaultFillInCyclicTimestamps = true;

    /// <summary>
    /// Default value of the <see cref="MqttCleanSession"/> property.
    /// </summary>
    public const bool DefaultMqttCleanSession = true;

    /// <summary>
    /// Default value of the <see cref="PublisherClockAheadIncrease"/> property.
    /// </summary>
    public const int DefaultPublisherClockAheadIncrease = 60000;

    /// <summary>
    /// Default value of the <see cref="PublisherStatusTimeoutIncrease"/> property.
    /// </summary>
    public const int DefaultPublisherStatusTimeoutIncrease = 2000;

    /// <summary>
    /// Default value of the <see cref="UdpLocalPort"/> property.
    /// </summary>
    public const int DefaultUdpLocalPort = -1;

    /// <summary>
    /// Default value of the <see cref="UdpPreferIpv6"/> property.
    /// </summary>
    public const bool DefaultUdpPreferIpv6 = false;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    /// <param name="dataTypeSchemaHeader">The data type schema header that provides the namespaces.</param>
    /// <param name="pubSubConnectionData">The PubSub connection data that provides the connection properties.</param>
    public ToolkitPubSubConnectionDataCustomProperties([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
        [NotNull] PubSubConnectionDataType pubSubConnectionData)
    {
        // Both arguments are checked before either is dereferenced, so a null argument fails here
        // rather than while building the map.
        Always.RequiresNotNull(dataTypeSchemaHeader);
        Always.RequiresNotNull(pubSubConnectionData);

        // The map is built over the connection's own ConnectionProperties, so every setter below
        // writes straight into the PubSub connection data; this instance holds no separate copy of
        // the values.
        PropertyMap = PropertyMap.Create(pubSubConnectionData.ConnectionProperties, dataTypeSchemaHeader.Namespaces);
    }

    /// <summary>
    /// Intializes a new instance of the <b>ToolkitPubSubConnectionDataCustomProperties</b> class.
    /// </summary>
    /// <param name="toolkitPubSubConnectionDataCustomProperties">The data from which the properties of the new instance values are to be
    /// obtained.</param>
    /// <remarks>Creates a copy.</remarks>
    public ToolkitPubSubConnectionDataCustomProperties(
        [NotNull] ToolkitPubSubConnectionDataCustomProperties toolkitPubSubConnectionDataCustomProperties)
    {
        Always.RequiresNotNull(toolkitPubSubConnectionDataCustomProperties);

        // The copy gets a fresh map that shares only the namespaces, so writes to the copy never
        // reach the source connection's ConnectionProperties.
        PropertyMap = new(toolkitPubSubConnectionDataCustomProperties.PropertyMap.Namespaces);

        // Each property is copied through its public getter and setter, so default-valued
        // properties are stored explicitly in the new map. A property added to the class must also
        // be added here, or the copy silently drops it.
        AutoDecompressGZip = toolkitPubSubConnectionDataCustomProperties.AutoDecompressGZip;
        CustomCertificateSecurity = toolkitPubSubConnectionDataCustomProperties.CustomCertificateSecurity;
        FillInCyclicTimestamps = toolkitPubSubConnectionDataCustomProperties.FillInCyclicTimestamps;
        MessageChannelBang = toolkitPubSubConnectionDataCustomProperties.MessageChannelBang;
        MqttCleanSession = toolkitPubSubConnectionDataCustomProperties.MqttCleanSession;
        MqttClientId = toolkitPubSubConnectionDataCustomProperties.MqttClientId;
        MqttFileCopyReceivedRoot = toolkitPubSubConnectionDataCustomProperties.MqttFileCopyReceivedRoot;
        MqttFileCopySentRoot = toolkitPubSubConnectionDataCustomProperties.MqttFileCopySentRoot;
        // These setters validate their input; values read from the source pass the same checks, so
        // a source whose map holds an out-of-range value makes the copy throw.
        PublisherClockAheadIncrease = toolkitPubSubConnectionDataCustomProperties.PublisherClockAheadIncrease;
        PublisherStatusTimeoutIncrease = toolkitPubSubConnectionDataCustomProperties.PublisherStatusTimeoutIncrease;
        UdpLocalPort = toolkitPubSubConnectionDataCustomProperties.UdpLocalPort;
        UdpPreferIpv6 = toolkitPubSubConnectionDataCustomProperties.UdpPreferIpv6;
    }

    #endregion

    #region Operators

    /// <summary>
    /// Compares two instances for equality.
    /// </summary>
    /// <param name="left">The first operand.</param>
    /// <param name="right">The second operand.</param>
    /// <returns>True if the operands are equal, false otherwise.</returns>
    public static bool operator ==([CanBeNull] ToolkitPubSubConnectionDataCustomProperties left,
        [CanBeNull] ToolkitPubSubConnectionDataCustomProperties right)
    {
        // This goes through the static object.Equals, which handles null operands and then calls
        // the overridden Equals below.
        return Equals(left, right);
    }

    /// <summary>
    /// Compares two instances for inequality.
    /// </summary>
    /// <param name="left">The first operand.</param>
    /// <param name="right">The second operand.</param>
    /// <returns>True if the operands are not equal, false otherwise.</returns>
    public static bool operator !=([CanBeNull] ToolkitPubSubConnectionDataCustomProperties left,
        [CanBeNull] ToolkitPubSubConnectionDataCustomProperties right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets a value indicating whether payloads received over the MQTT transport that are marked with GZip content type
    /// should be automatically decompressed.
    /// </summary>
    /// <value><b>true</b> if the payloads should be automatically decompressed; <b>false</b> if they should not;
    /// <b>null</b> means that the configuration value inherited from a parent instance is in effect.</value>
    [DefaultValue(null)]
    [DisplayName("Auto-Decompress GZip")]
    [PropertyBehavior(true)]
    public bool? AutoDecompressGZip
    {
        // Null is a real value here, meaning the setting is inherited, so the getter has no
        // default to fall back on.
        get => PropertyMap.GetBooleanValueOrNull(ToolkitPubSubConnectionDataCustomPropertyNames.AutoDecompressGZip);
        set => PropertyMap.SetValue(ToolkitPubSubConnectionDataCustomPropertyNames.AutoDecompressGZip, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the security flags in the non-standard <b>ConnectionProperties</b> have
    /// custom semantics, i.e. have no regard for the underlying protocol.
    /// </summary>
    /// <value><b>true</b> if they have custom semantics; <b>false</b> if they have standard semantics.</value>
    /// <remarks>
    /// If <b>true</b>, signing complies with OPCUA, Part 14, Annex A, Table A.1.
    /// However, encryption (despite its name) does not comply. The combination of "Publisher requires encryption" = <b>true</b>
    /// and "Subscriber does not support encryption" = <b>true</b> is interpreted as <i>cannot process a non-encrypted message</i>,
    /// as opposed to the standard semantic of "cannot process an encrypted message" semantics.
    /// </remarks>
    [DefaultValue(DefaultCustomCertificateSecurity)]
    [DisplayName("Custom Certificate Security")]
    [PropertyBehavior(true)]
    public bool CustomCertificateSecurity
    {
        // When the key is absent from the map, the default is returned. Equality compares getter
        // results, so an absent key and an explicit value equal to the default compare equal.
        get => PropertyMap.GetBooleanValueWithDefault(ToolkitPubSubConnectionDataCustomPropertyNames.CustomCertificateSecurity,
            DefaultCustomCertificateSecurity);
        set => PropertyMap.SetValue(ToolkitPubSubConnectionDataCustomPropertyNames.CustomCertificateSecurity, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether cyclic timestamps of messages received through this connection should be filled in
    /// in case the message does not specify them.
    /// </summary>
    /// <value><b>true</b> if they should be filled in; otherwise, <b>false</b>.</value>
    [DefaultValue(DefaultFillInCyclicTimestamps)]
    [DisplayName("Fill In Cyclic Timestamps")]
    [PropertyBehavior(true)]
    public bool FillInCyclicTimestamps
    {
        get => PropertyMap.GetBooleanValueWithDefault(ToolkitPubSubConnectionDataCustomPropertyNames.FillInCyclicTimestamps,
            DefaultFillInCyclicTimestamps);
        set => PropertyMap.SetValue(ToolkitPubSubConnectionDataCustomPropertyNames.FillInCyclicTimestamps, value);
    }

    /// <summary>
    /// Gets or sets the value of the "MessageChannel!" custom property.
    /// </summary>
    /// <value>A <see cref="string"/> value, or <b>null</b> if the value is not specified.</value>
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Message Channel Bang")]
    [PropertyBehavior(true)]
    public string? MessageChannelBang
    {
        // The stored key name ends with "!", as shown in the property-name table; the property
        // name spells it out as Bang.
        get => PropertyMap.GetStringValueOrNull(ToolkitPubSubConnectionDataCustomPropertyNames.MessageChannelBang);
        set => PropertyMap.SetValue(ToolkitPubSubConnectionDataCustomPropertyNames.MessageChannelBang, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether a session established over MQTT transport of a connection is not persisted after the client disconnect.
    /// </summary>
    /// <value><b>true</b> if the session should be clean; <b>false</b> if it should not.</value>
    [DefaultValue(DefaultMqttCleanSession)]
    [DisplayName("MQTT Clean Session")]
    [PropertyBehavior(true)]
    public bool MqttCleanSession
    {
        get => PropertyMap.GetBooleanValueWithDefault(ToolkitPubSubConnectionDataCustomPropertyNames.MqttCleanSession,
            DefaultMqttCleanSession);
        set => PropertyMap.SetValue(ToolkitPubSubConnectionDataCustomPropertyNames.MqttCleanSession, value);
    }

    /// <summary>
    /// Gets or sets a value for the client ID used when communicating with the MQTT broker in this connection.
    /// </summary>
    /// <value>A <see cref="string"/> value, or <b>null</b> if the value is not specified.</value>
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("MQTT Client Id")]
    [PropertyBehavior(true)]
    public string? MqttClientId
    {
        get => PropertyMap.GetStringValueOrNull(ToolkitPubSubConnectionDataCustomPropertyNames.MqttClientId);
        set => PropertyMap.SetValue(ToolkitPubSubConnectionDataCustomPropertyNames.MqttClientId, value);
    }

    /// <summary>
    /// Gets or sets a value indicating a root directory for storing files copied from received data sets.
    /// </summary>
    /// <value>The name of the directory as a <see cref="string"/> value; <b>null</b> if not set.</value>
    /// <remarks>
    /// <para>
    /// The component must have permission to make file and directory accesses in this directory.
    /// </para>
    /// </remarks>
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("MQTT File Copy Received Root")]
    [PropertyBehavior(true)]
    public string? MqttFileCopyReceivedRoot
    {
        get => PropertyMap.GetStringValueOrNull(ToolkitPubSubConnectionDataCustomPropertyNames.MqttFileCopyReceivedRoot);
        set => PropertyMap.SetValue(ToolkitPubSubConnectionDataCustomPropertyNames.MqttFileCopyReceivedRoot, value);
    }

    /// <summary>
    /// Gets or sets a value indicating a root directory for locating files to be copied as part of sent data sets.
    /// </summary>
    /// <value>The name of the directory as a <see cref="string"/> value; <b>null</b> if not set.</value>
    /// <remarks>
    /// <para>
    /// The component must have permission to make file and directory accesses in this directory.
    /// </para>
    /// </remarks>
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("MQTT File Copy Sent Root")]
    [PropertyBehavior(true)]
    public string? MqttFileCopySentRoot
    {
        get => PropertyMap.GetStringValueOrNull(ToolkitPubSubConnectionDataCustomPropertyNames.MqttFileCopySentRoot);
        set => PropertyMap.SetValue(ToolkitPubSubConnectionDataCustomPropertyNames.MqttFileCopySentRoot, value);
    }

    /// <summary>
    /// Gets or sets a value indicating a potential increase, in milliseconds, of the clock in effect for the remote publisher,
    /// relatively to our keep-alive timer.
    /// </summary>
    /// <value>The value in milliseconds.</value>
    [DefaultValue(DefaultPublisherClockAheadIncrease)]
    [DisplayName("Publisher Clock Ahead Increase")]
    [PropertyBehavior(true)]
    public int PublisherClockAheadIncrease
    {
        // No range check is made on this setter, unlike the other timing margin, so negative
        // values are accepted and stored.
        get => PropertyMap.GetInt32ValueWithDefault(ToolkitPubSubConnectionDataCustomPropertyNames.PublisherClockAheadIncrease,
            DefaultPublisherClockAheadIncrease);
        set => PropertyMap.SetValue(ToolkitPubSubConnectionDataCustomPropertyNames.PublisherClockAheadIncrease, value);
    }

    /// <summary>
    /// Gets or sets a value indicating an additional time period we wait until a remote publisher is considered "dead".
    /// </summary>
    /// <value>The timeout value in milliseconds.</value>
    /// <remarks>
    /// This serves to account for inevitable latencies, possibly at multiple levels, between a remote publisher with its own
    /// PublisherStatusTimeout value, and our evaluation of dead status.
    /// </remarks>
    /// <exception cref="ArgumentOutOfRangeException">value is negative</exception>
    [DefaultValue(DefaultPublisherStatusTimeoutIncrease)]
    [DisplayName("Publisher Status Timeout Increase")]
    [PropertyBehavior(true)]
    public int PublisherStatusTimeoutIncrease
    {
        get => PropertyMap.GetInt32ValueWithDefault(ToolkitPubSubConnectionDataCustomPropertyNames.PublisherStatusTimeoutIncrease,
            DefaultPublisherStatusTimeoutIncrease);
        set
        {
            // Zero is allowed and adds no extra wait; only negative values are rejected.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0);
            PropertyMap.SetValue(ToolkitPubSubConnectionDataCustomPropertyNames.PublisherStatusTimeoutIncrease, value);
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether UDP transport of this connection should use a specific, non-default, local port.
    /// </summary>
    /// <value>A local port number for use with this connection, or -1 to leave it up to the system (default).</value>
    /// <exception cref="ArgumentOutOfRangeException">value is less than -1 or greater than 65535.</exception>
    [DefaultValue(DefaultUdpLocalPort)]
    [DisplayName("UDP Local Port")]
    [PropertyBehavior(true)]
    public int UdpLocalPort
    {
        get => PropertyMap.GetInt32ValueWithDefault(ToolkitPubSubConnectionDataCustomPropertyNames.UdpLocalPort, DefaultUdpLocalPort);
        set
        {
            // -1 is the sentinel for "let the system choose". Otherwise, 0 to 65535 covers the
            // full UDP port range; for example, 65536 or -2 throws.
            Always.Requires<ArgumentOutOfRangeException>(-1 <= value && value <= 65535);
            PropertyMap.SetValue(ToolkitPubSubConnectionDataCustomPropertyNames.UdpLocalPort, value);
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether IPv6 address (instead of IPv4) should be preferred, which applies to the UDP
    /// transport in particular.
    /// </summary>
    /// <value><b>true</b> if IPv6 address is preferred instead of IPv4 (which is the default); otherwise, <b>false</b>.</value>
    [DefaultValue(DefaultUdpPreferIpv6)]
    [Description(@"Prefer IPv6 address over IPv4 in UDP transport.")]
    [DisplayName("UDP Prefer IPv6")]
    [PropertyBehavior(true)]
    public bool UdpPreferIpv6
    {
        get => PropertyMap.GetBooleanValueWithDefault(ToolkitPubSubConnectionDataCustomPropertyNames.UdpPreferIpv6, DefaultUdpPreferIpv6);
        set => PropertyMap.SetValue(ToolkitPubSubConnectionDataCustomPropertyNames.UdpPreferIpv6, value);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Creates a copy of this instance.
    /// </summary>
    /// <returns>A new instance that holds the same values as this one, but is independent of this one.</returns>
    public override object Clone() => DeepClone();

    #endregion

    #region Overrides of Object

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns><b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.</returns>
    public override bool Equals(object? obj)
    {
        // Null never equals an instance, and the same reference is always equal; the shortcut
        // skips comparing every property.
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // Matching the exact runtime type keeps a derived instance from comparing equal to a base
        // instance, which keeps equality symmetric.
        return obj.GetType() == GetType() && Equals((ToolkitPubSubConnectionDataCustomProperties)obj);
    }

    /// <summary>
    /// Serves as the default hash function.
    /// </summary>
    /// <returns>A hash code for the current object.</returns>
    public override int GetHashCode() => HashCode.Combine(base.GetHashCode(), MessageChannelBang, MqttClientId, MqttFileCopyReceivedRoot,
        MqttFileCopySentRoot, UdpLocalPort);

    #endregion

    #endregion

    #region Protected

    /// <summary>
    /// Gets the property map.
    /// </summary>
    /// <value>The property map that holds the custom properties.</value>
    [NotNull]
    protected PropertyMap PropertyMap { get; }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns><b>true</b> if the current object is equal to the other parameter; otherwise, <b>false</b>.</returns>
    protected bool Equals([NotNull] ToolkitPubSubConnectionDataCustomProperties other)
    {
        // Base equality is checked first, so fields held by the base class also decide the result
        // before any property is compared.
        Always.RequiresNotNull(other);

        if (!base.Equals(other)) return false;
        // Strings are compared with ordinal ==, so a difference in case makes two otherwise equal
        // instances unequal.
        return AutoDecompressGZip == other.AutoDecompressGZip &&
            CustomCertificateSecurity == other.CustomCertificateSecurity &&
            FillInCyclicTimestamps == other.FillInCyclicTimestamps &&
            MessageChannelBang == other.MessageChannelBang &&
            MqttCleanSession == other.MqttCleanSession &&
            MqttClientId == other.MqttClientId &&
            MqttFileCopyReceivedRoot == other.MqttFileCopyReceivedRoot &&
            MqttFileCopySentRoot == other.MqttFileCopySentRoot &&
            PublisherClockAheadIncrease == other.PublisherClockAheadIncrease &&
            PublisherStatusTimeoutIncrease == other.PublisherStatusTimeoutIncrease &&
            UdpLocalPort == other.UdpLocalPort &&
            UdpPreferIpv6 == other.UdpPreferIpv6;
    }

    #endregion

    #region Private

    /// <summary>
    /// Returns a deep copy of "this" instance.
    /// </summary>
    [NotNull]
    private ToolkitPubSubConnectionDataCustomProperties DeepClone() => new(this);

    #endregion
}

#endregion
