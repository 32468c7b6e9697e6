/*
 * Presents a PubSub connection's `ConnectionProperties` as twelve typed properties. Each property
 * reads or writes one named entry of a `PropertyMap` through the qualified name obtained from
 * `UAPubSubConnectionDataCustomPropertyNames`. Getters fall back to the `Default` constants when
 * an entry is absent, or to null for the nullable and string properties. Setters store values, and
 * two integer setters range-check first. The first constructor builds the map from the connection
 * data. The copy constructor, which `Clone` uses, starts a map with the same namespaces and
 * transfers each property through its getter and setter. Equality compares all twelve properties;
 * the hash uses a subset.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// Defines toolkit-specific connection extension properties (which we put into "connection properties" of the data).
/// </summary>
[Serializable]
[CLSCompliant(false)]
[ComVisible(false)]
[DisplayName("Toolkit PubSub Connection Data Custom Properties"), DesignableAttribute(false)]
public class ToolkitPubSubConnectionDataCustomProperties : Info
{
    // Defaults
    public const bool DefaultCustomCertificateSecurity = true;
    /// <summary>
    /// Returned by the `FillInCyclicTimestamps` getter when no entry is stored.
    /// </summary>
    public const bool DefaultFillInCyclicTimestamps = true;
    /// <summary>
    /// Returned by the `MqttCleanSession` getter when no entry is stored.
    /// </summary>
    public const bool DefaultMqttCleanSession = true;
    /// <summary>
    /// Returned by `PublisherClockAheadIncrease` when absent; unlike the status timeout, its setter
    /// applies no range check.
    /// </summary>
    public const int DefaultPublisherClockAheadIncrease = 60000;
    /// <summary>
    /// Returned by `PublisherStatusTimeoutIncrease` when absent; it satisfies that setter's
    /// non-negative rule.
    /// </summary>
    public const int DefaultPublisherStatusTimeoutIncrease = 2000;
    /// <summary>
    /// The lowest value `UdpLocalPort`'s setter accepts; its range is -1 through 65535.
    /// </summary>
    public const int DefaultUdpLocalPort = -1;
    /// <summary>
    /// Returned by the `UdpPreferIpv6` getter when no entry is stored.
    /// </summary>
    public const bool DefaultUdpPreferIpv6 = false;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="dataTypeSchemaHeader"></param>
    /// <param name="pubSubConnectionData"></param>
    public ToolkitPubSubConnectionDataCustomProperties([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
        [NotNull] PubSubConnectionDataType pubSubConnectionData)
    {
        // Both arguments are needed to build the map below.
        Always.RequiresNotNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader));
        Always.RequiresNotNull(pubSubConnectionData, nameof(pubSubConnectionData));

        // The schema namespaces are handed to the map together with the connection properties that
        // back all typed properties.
        PropertyMap = PropertyMap.Create(pubSubConnectionData.ConnectionProperties,
            dataTypeSchemaHeader.Namespaces);
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="toolkitPubSubConnectionDataCustomProperties"></param>
    public ToolkitPubSubConnectionDataCustomProperties(
        [NotNull] ToolkitPubSubConnectionDataCustomProperties toolkitPubSubConnectionDataCustomProperties)
    {
        // The source supplies both the namespaces and the values to copy.
        Always.RequiresNotNull(toolkitPubSubConnectionDataCustomProperties, nameof(toolkitPubSubConnectionDataCustomProperties));

        // A fresh map is created from the source's namespaces only, so the two instances do not
        // share storage and only the twelve typed properties are transferred below.
        PropertyMap = new PropertyMap(toolkitPubSubConnectionDataCustomProperties.PropertyMap.Namespaces);

        // Values pass through the getters and setters, so a default read from the source is
        // written into the copy. The setters' range checks also run: a source `UdpLocalPort` of
        // 70000 read from raw connection data would throw here.
        AutoDecompressGZip = toolkitPubSubConnectionDataCustomProperties.AutoDecompressGZip;
        CustomCertificateSecurity = toolkitPubSubConnectionDataCustomProperties.CustomCertificateSecurity;
        FillInCyclicTimestamps = toolkitPubSubConnectionDataCustomProperties.FillInCyclicTimestamps;
        MessageChannelBang = toolkitPubSubConnectionDataCustomProperties.MessageChannelBang;
        MqttCleanSession = toolkitPubSubConnectionDataCustomProperties.MqttCleanSession;
        MqttClientId = toolkitPubSubConnectionDataCustomProperties.MqttClientId;
        MqttFileCopyReceivedRoot = toolkitPubSubConnectionDataCustomProperties.MqttFileCopyReceivedRoot;
        MqttFileCopySentRoot = toolkitPubSubConnectionDataCustomProperties.MqttFileCopySentRoot;
        PublisherClockAheadIncrease = toolkitPubSubConnectionDataCustomProperties.PublisherClockAheadIncrease;
        PublisherStatusTimeoutIncrease = toolkitPubSubConnectionDataCustomProperties.PublisherStatusTimeoutIncrease;
        UdpLocalPort = toolkitPubSubConnectionDataCustomProperties.UdpLocalPort;
        UdpPreferIpv6 = toolkitPubSubConnectionDataCustomProperties.UdpPreferIpv6;
    }

    #region Properties

    /// <summary>
    /// Corresponds to the <see cref="UAPubSubConnectionDataCustomPropertyNames.AutoDecompressGZip" /> property.
    /// </summary>
    [DefaultValue(null), DisplayName("Auto-Decompress GZip")]
    [PropertyBehavior(true)]
    public bool? AutoDecompressGZip
    {
        // Nullable so an absent entry reads as null, distinct from an explicit false.
        get => PropertyMap.GetBooleanValueOrNull(UAPubSubConnectionDataCustomPropertyNames.AutoDecompressGZip.FromUAQualifiedName());
        set => PropertyMap.SetValue(UAPubSubConnectionDataCustomPropertyNames.AutoDecompressGZip.FromUAQualifiedName(), value);
    }

    /// <summary>
    /// Corresponds to the <see cref="UAPubSubConnectionDataCustomPropertyNames.CustomCertificateSecurity" /> property.
    /// </summary>
    [DefaultValue(DefaultCustomCertificateSecurity), DisplayName("Custom Certificate Security")]
    [PropertyBehavior(true)]
    public bool CustomCertificateSecurity
    {
        // An absent entry reads as `DefaultCustomCertificateSecurity` (true).
        get => PropertyMap.GetBooleanValueWithDefault(UAPubSubConnectionDataCustomPropertyNames.CustomCertificateSecurity.FromUAQualifiedName(),
            DefaultCustomCertificateSecurity);
        set => PropertyMap.SetValue(UAPubSubConnectionDataCustomPropertyNames.CustomCertificateSecurity.FromUAQualifiedName(), value);
    }
    
    /// <summary>
    /// Corresponds to the <see cref="UAPubSubConnectionDataCustomPropertyNames.FillInCyclicTimestamps" /> property.
    /// </summary>
    [DefaultValue(DefaultFillInCyclicTimestamps), DisplayName("Fill In Cyclic Timestamps")]
    [PropertyBehavior(true)]
    public bool FillInCyclicTimestamps
    {
        // An absent entry reads as `DefaultFillInCyclicTimestamps` (true).
        get => PropertyMap.GetBooleanValueWithDefault(UAPubSubConnectionDataCustomPropertyNames.FillInCyclicTimestamps.FromUAQualifiedName(),
            DefaultFillInCyclicTimestamps);
        set => PropertyMap.SetValue(UAPubSubConnectionDataCustomPropertyNames.FillInCyclicTimestamps.FromUAQualifiedName(), value);
    }

    /// <summary>
    /// Corresponds to the <see cref="UAPubSubConnectionDataCustomPropertyNames.MessageChannelBang" /> property.
    /// </summary>
    [CanBeNull, DefaultValue(null), DisplayName("Message Channel Bang")]
    [PropertyBehavior(true)]
    public string MessageChannelBang
    {
        // An absent entry reads as null.
        get => PropertyMap.GetStringValueOrNull(UAPubSubConnectionDataCustomPropertyNames.MessageChannelBang.FromUAQualifiedName());
        set => PropertyMap.SetValue(UAPubSubConnectionDataCustomPropertyNames.MessageChannelBang.FromUAQualifiedName(), value);
    }

    /// <summary>
    /// Corresponds to the <see cref="UAPubSubConnectionDataCustomPropertyNames.MqttCleanSession" /> property.
    /// </summary>
    [DefaultValue(DefaultMqttCleanSession), DisplayName("MQTT Clean Session")]
    [PropertyBehavior(true)]
    public bool MqttCleanSession
    {
        // An absent entry reads as `DefaultMqttCleanSession` (true).
        get => PropertyMap.GetBooleanValueWithDefault(UAPubSubConnectionDataCustomPropertyNames.MqttCleanSession.FromUAQualifiedName(),
            DefaultMqttCleanSession);
        set => PropertyMap.SetValue(UAPubSubConnectionDataCustomPropertyNames.MqttCleanSession.FromUAQualifiedName(), value);
    }

    /// <summary>
    /// Corresponds to the <see cref="UAPubSubConnectionDataCustomPropertyNames.MqttClientId" /> property.
    /// </summary>
    [CanBeNull, DefaultValue(null), DisplayName("MQTT Client Id")]
    [PropertyBehavior(true)]
    public string MqttClientId
    {
        // An absent entry reads as null.
        get => PropertyMap.GetStringValueOrNull(UAPubSubConnectionDataCustomPropertyNames.MqttClientId.FromUAQualifiedName());
        set => PropertyMap.SetValue(UAPubSubConnectionDataCustomPropertyNames.MqttClientId.FromUAQualifiedName(), value);
    }

    /// <summary>
    /// Corresponds to the <see cref="UAPubSubConnectionDataCustomPropertyNames.MqttFileCopyReceivedRoot" /> property.
    /// </summary>
    [CanBeNull, DefaultValue(null), DisplayName("MQTT File Copy Received Root")]
    [PropertyBehavior(true)]
    public string MqttFileCopyReceivedRoot
    {
        // An absent entry reads as null.
        get => PropertyMap.GetStringValueOrNull(UAPubSubConnectionDataCustomPropertyNames.MqttFileCopyReceivedRoot.FromUAQualifiedName());
        set => PropertyMap.SetValue(UAPubSubConnectionDataCustomPropertyNames.MqttFileCopyReceivedRoot.FromUAQualifiedName(), value);
    }

    /// <summary>
    /// Corresponds to the <see cref="UAPubSubConnectionDataCustomPropertyNames.MqttFileCopySentRoot" /> property.
    /// </summary>
    [CanBeNull, DefaultValue(null), DisplayName("MQTT File Copy Sent Root")]
    [PropertyBehavior(true)]
    public string MqttFileCopySentRoot
    {
        // An absent entry reads as null.
        get => PropertyMap.GetStringValueOrNull(UAPubSubConnectionDataCustomPropertyNames.MqttFileCopySentRoot.FromUAQualifiedName());
        set => PropertyMap.SetValue(UAPubSubConnectionDataCustomPropertyNames.MqttFileCopySentRoot.FromUAQualifiedName(), value);
    }

    /// <summary>
    /// Corresponds to the <see cref="UAPubSubConnectionDataCustomPropertyNames.PublisherClockAheadIncrease" /> property.
    /// </summary>
    [DefaultValue(DefaultPublisherClockAheadIncrease), DisplayName("Publisher Clock Ahead Increase")]
    [PropertyBehavior(true)]
    public int PublisherClockAheadIncrease
    {
        // An absent entry reads as 60000; the setter stores any int, negatives included.
        get => PropertyMap.GetInt32ValueWithDefault(UAPubSubConnectionDataCustomPropertyNames.PublisherClockAheadIncrease.FromUAQualifiedName(),
            DefaultPublisherClockAheadIncrease);
        set => PropertyMap.SetValue(UAPubSubConnectionDataCustomPropertyNames.PublisherClockAheadIncrease.FromUAQualifiedName(), value);
    }

    /// <summary>
    /// Corresponds to the <see cref="UAPubSubConnectionDataCustomPropertyNames.PublisherStatusTimeoutIncrease" /> property.
    /// </summary>
    [DefaultValue(DefaultPublisherStatusTimeoutIncrease), DisplayName("Publisher Status Timeout Increase")]
    [PropertyBehavior(true)]
    public int PublisherStatusTimeoutIncrease
    {
        // An absent entry reads as 2000.
        get => PropertyMap.GetInt32ValueWithDefault(
            UAPubSubConnectionDataCustomPropertyNames.PublisherStatusTimeoutIncrease.FromUAQualifiedName(),
            DefaultPublisherStatusTimeoutIncrease);
        set
        {
            // Rejects negatives before the map is touched: 0 is stored, while -1 throws
            // `ArgumentOutOfRangeException` and leaves the previous entry unchanged.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            PropertyMap.SetValue(UAPubSubConnectionDataCustomPropertyNames.PublisherStatusTimeoutIncrease.FromUAQualifiedName(), value);
        }
    }

    /// <summary>
    /// "UdpLocalPort". Corresponds to the <see cref="UAPubSubConnectionDataCustomPropertyNames.UdpLocalPort" /> property.
    /// </summary>
    [DefaultValue(DefaultUdpLocalPort), DisplayName("UDP Local Port")]
    [PropertyBehavior(true)]
    public int UdpLocalPort
    {
        // An absent entry reads as -1.
        get => PropertyMap.GetInt32ValueWithDefault(UAPubSubConnectionDataCustomPropertyNames.UdpLocalPort.FromUAQualifiedName(),
            DefaultUdpLocalPort);
        set
        {
            // The inclusive range -1..65535 covers -1 plus every 16-bit port number. For example,
            // 65535 is stored, while 65536 throws and leaves the map unchanged.
            Always.Requires<ArgumentOutOfRangeException>((value >= -1) && (value <= 65535), nameof(value));
            PropertyMap.SetValue(UAPubSubConnectionDataCustomPropertyNames.UdpLocalPort.FromUAQualifiedName(), value);
        }
    }

    /// <summary>
    /// Corresponds to the <see cref="UAPubSubConnectionDataCustomPropertyNames.UdpPreferIpv6" /> property.
    /// </summary>
    [DefaultValue(DefaultUdpPreferIpv6), Description("Prefer IPv6 address over IPv4 in UDP transport."), DisplayName("UDP Prefer IPv6")]
    [PropertyBehavior(true)]
    public bool UdpPreferIpv6
    {
        // An absent entry reads as false.
        get => PropertyMap.GetBooleanValueWithDefault(UAPubSubConnectionDataCustomPropertyNames.UdpPreferIpv6.FromUAQualifiedName(),
            DefaultUdpPreferIpv6);
        set => PropertyMap.SetValue(UAPubSubConnectionDataCustomPropertyNames.UdpPreferIpv6.FromUAQualifiedName(), value);
    }

    #endregion

    #region Operators

    /// <summary>
    /// Static `object.Equals` returns true for the same reference (both null included), false if
    /// only one is null, and otherwise calls the virtual override.
    /// </summary>
    public static bool operator ==([CanBeNull] ToolkitPubSubConnectionDataCustomProperties left,
        [CanBeNull] ToolkitPubSubConnectionDataCustomProperties right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// The exact negation of `==`, with the same null handling.
    /// </summary>
    public static bool operator !=([CanBeNull] ToolkitPubSubConnectionDataCustomProperties left,
        [CanBeNull] ToolkitPubSubConnectionDataCustomProperties right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Overrides

    /// <inheritdoc />
    public override object Clone()
    {
        // Returns an independent instance built by the copy constructor rather than a memberwise
        // copy sharing the map.
        return DeepClone();
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        // Null never equals an instance.
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // An exact runtime type match is required, so a derived instance never equals a base
        // instance even with identical values.
        if (obj.GetType() != GetType()) return false;
        // The cast cannot fail after the type check and selects the typed overload.
        return Equals((ToolkitPubSubConnectionDataCustomProperties) obj);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Every field hashed here is also compared in `Equals`, so equal instances hash alike
        // provided the base pair agrees; omitting the other properties only adds collisions.
        return HashCode.Combine(base.GetHashCode(), MessageChannelBang, MqttClientId,
            MqttFileCopyReceivedRoot, MqttFileCopySentRoot, UdpLocalPort);
    }

    /// <summary>
    /// The single backing store for every typed property; the properties hold no other state.
    /// </summary>
    [NotNull] protected PropertyMap PropertyMap { get; }

    #endregion

    #region Protected methods

    /// <summary>
    /// Compares by value through the getters, after the base comparison.
    /// </summary>
    protected bool Equals([NotNull] ToolkitPubSubConnectionDataCustomProperties other)
    {
        // The public override filters out null before calling this.
        Always.RequiresNotNull(other, nameof(other));
        // Because getters apply defaults, an absent entry and an explicit default compare equal;
        // for example, a missing `CustomCertificateSecurity` and a stored true both read true.
        return base.Equals(other) &&
               AutoDecompressGZip == other.AutoDecompressGZip &&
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
               UdpPreferIpv6 == other.UdpPreferIpv6
            ;
    }

    #endregion

    #region Private methods

    [NotNull]
    private ToolkitPubSubConnectionDataCustomProperties DeepClone()
    {
        // Goes through the copy constructor, so the clone gets its own map holding the twelve
        // property values.
        return new ToolkitPubSubConnectionDataCustomProperties(this);
    }

    #endregion
}
