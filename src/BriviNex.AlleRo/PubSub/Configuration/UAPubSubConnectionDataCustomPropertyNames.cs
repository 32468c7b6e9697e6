using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

/// <summary>
/// The constant values (respectively static properties) for PubSub Connection custom property names.
/// </summary>
/// <remarks>
/// The property is always using the URI <c>http://brivinex.com/OpcUA/PubSub</c> and always using the name
/// of the corresponding constant field. These are not exported to COM, as the <see cref="UAQualifiedName" />
/// class cannot be exported to COM.
/// </remarks>
[ComVisible(false)]
public static class UAPubSubConnectionDataCustomPropertyNames
{
    #region Constants

    /// <summary>
    /// Corresponds to the <c>UAPubSubConnectionData.</c>AutoDecompress<c>GZip</c> custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName AutoDecompressGZip =
        new() { Name = "AutoDecompressGZip", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };

    /// <summary>
    /// Corresponds to the <c>UAPubSubConnectionData.</c>CustomCertificateSecurity custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName CustomCertificateSecurity =
        new() { Name = "CustomCertificateSecurity", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };

    /// <summary>
    /// Corresponds to the <c>UAPubSubConnectionData.</c>FillInCyclicTimestamps custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName FillInCyclicTimestamps =
        new() { Name = "FillInCyclicTimestamps", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };

    /// <summary>
    /// Corresponds to the <c>UAPubSubConnectionData.</c>MessageChannel! custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName MessageChannelBang =
        new() { Name = "MessageChannel!", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };

    /// <summary>
    /// Corresponds to the <c>UAPubSubConnectionData.</c>MqttCleanSession custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName MqttCleanSession =
        new() { Name = "MqttCleanSession", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };

    /// <summary>
    /// Corresponds to the <c>UAPubSubConnectionData.</c>MqttClientId custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName MqttClientId =
        new() { Name = "MqttClientId", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };

    /// <summary>
    /// Corresponds to the <c>UAPubSubConnectionData.</c>MqttFileCopyReceivedRoot custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName MqttFileCopyReceivedRoot =
        new() { Name = "MqttFileCopyReceivedRoot", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };

    /// <summary>
    /// Corresponds to the <c>UAPubSubConnectionData.</c>MqttFileCopySentRoot custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName MqttFileCopySentRoot =
        new() { Name = "MqttFileCopySentRoot", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };

    /// <summary>
    /// Corresponds to the <c>UAPubSubConnectionData.</c>PublisherClockAheadIncrease custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName PublisherClockAheadIncrease =
        new() { Name = "PublisherClockAheadIncrease", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };

    /// <summary>
    /// Corresponds to the <c>UAPubSubConnectionData.</c>PublisherStatusTimeoutIncrease custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName PublisherStatusTimeoutIncrease =
        new() { Name = "PublisherStatusTimeoutIncrease", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };

    /// <summary>
    /// Corresponds to the <c>UAPubSubConnectionData.</c>UdpLocalPort custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName UdpLocalPort =
        new() { Name = "UdpLocalPort", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };

    /// <summary>
    /// Corresponds to the <c>UAPubSubConnectionData.</c>UdpPreferIpv6 custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName UdpPreferIpv6 =
        new() { Name = "UdpPreferIpv6", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };

    #endregion
}
