using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// These names live in the OPC UA base namespace, not the toolkit one, and take a caller-supplied
/// prefix. For example, the prefix "Mqtt" gives "MqttCorrelationData".
/// </summary>
internal static class MqttMessageCustomPropertyNames
{
    /// <summary>
    /// Qualified name of a custom property, constructed with a custom prefix.
    /// </summary>
    /// <param name="prefix">The custom prefix.</param>
    /// <returns>QualifiedName value constructed with custom prefix.</returns>
    [NotNull]
    public static PortableQualifiedName CorrelationData([NotNull] string prefix) => new()
    {
        Name = Check.PassThroughNonNull(prefix) + "CorrelationData",
        NamespaceUri = "http://opcfoundation.org/UA/"
    };

    /// <summary>
    /// Qualified name of a custom property, constructed with a custom prefix.
    /// </summary>
    /// <param name="prefix">The custom prefix.</param>
    /// <returns>QualifiedName value constructed with custom prefix.</returns>
    [NotNull]
    public static PortableQualifiedName MessageExpiryInterval([NotNull] string prefix) => new()
    {
        Name = Check.PassThroughNonNull(prefix) + "MessageExpiryInterval",
        NamespaceUri = "http://opcfoundation.org/UA/"
    };

    /// <summary>
    /// Qualified name of a custom property, constructed with a custom prefix.
    /// </summary>
    /// <param name="prefix">The custom prefix.</param>
    /// <returns>QualifiedName value constructed with custom prefix.</returns>
    [NotNull]
    public static PortableQualifiedName ResponseTopic([NotNull] string prefix) => new()
    {
        Name = Check.PassThroughNonNull(prefix) + "ResponseTopic",
        NamespaceUri = "http://opcfoundation.org/UA/"
    };

    /// <summary>
    /// Qualified name of a custom property, constructed with a custom prefix.
    /// </summary>
    /// <param name="prefix">The custom prefix.</param>
    /// <returns>QualifiedName value constructed with custom prefix.</returns>
    [NotNull]
    public static PortableQualifiedName Retain([NotNull] string prefix) => new()
    {
        Name = Check.PassThroughNonNull(prefix) + "RETAIN",
        NamespaceUri = "http://opcfoundation.org/UA/"
    };
}
