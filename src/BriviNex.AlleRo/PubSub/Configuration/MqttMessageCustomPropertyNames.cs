using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

/// <summary>
/// The constant values (respectively static properties) for OPC UA message custom property names.
/// </summary>
/// <remarks>
/// The property is always using the URI <c>http://opcfoundation.org/UA/</c> and always using the specified prefix
/// followed by the name of the corresponding method. These are not exported to COM, as the <see cref="UAQualifiedName" />
/// class cannot be exported to COM.
/// </remarks>
[ComVisible(false)]
public static class MqttMessageCustomPropertyNames
{
    #region Public methods

    /// <summary>
    /// Returns a custom property name for the <c>CorrelationData</c> message property.
    /// </summary>
    [NotNull]
    public static UAQualifiedName CorrelationData([NotNull] string prefix)
    {
        var result = new UAQualifiedName();
        // The prefix is checked for null before it is joined. Example: prefix "Mqtt" gives the
        // name "MqttCorrelationData".
        result.Name = prefix.PassThroughNonNull(nameof(prefix)) + "CorrelationData";
        // Every MQTT property name lives in this one namespace, and only the Name part differs
        // between properties.
        result.NamespaceUriString = "http://opcfoundation.org/UA/";
        return result;
    }


    /// <summary>
    /// Returns a custom property name for the <c>MessageExpiryInterval</c> message property.
    /// </summary>
    [NotNull]
    public static UAQualifiedName MessageExpiryInterval([NotNull] string prefix)
    {
        var result = new UAQualifiedName();
        // Example: prefix "Mqtt" gives the name "MqttMessageExpiryInterval". An empty prefix
        // leaves just the property name.
        result.Name = prefix.PassThroughNonNull(nameof(prefix)) + "MessageExpiryInterval";
        result.NamespaceUriString = "http://opcfoundation.org/UA/";
        return result;
    }

    /// <summary>
    /// Returns a custom property name for the <c>ResponseTopic</c> message property.
    /// </summary>
    [NotNull]
    public static UAQualifiedName ResponseTopic([NotNull] string prefix)
    {
        var result = new UAQualifiedName();
        // Example: prefix "Mqtt" gives the name "MqttResponseTopic".
        result.Name = prefix.PassThroughNonNull(nameof(prefix)) + "ResponseTopic";
        result.NamespaceUriString = "http://opcfoundation.org/UA/";
        return result;
    }

    /// <summary>
    /// Returns a custom property name for the <c>RETAIN</c> message property.
    /// </summary>
    [NotNull]
    public static UAQualifiedName Retain([NotNull] string prefix)
    {
        var result = new UAQualifiedName();
        // The suffix is upper-case "RETAIN", unlike the other names. Example: prefix "Mqtt" gives
        // "MqttRETAIN".
        result.Name = prefix.PassThroughNonNull(nameof(prefix)) + "RETAIN";
        result.NamespaceUriString = "http://opcfoundation.org/UA/";
        return result;
    }

    #endregion
}
