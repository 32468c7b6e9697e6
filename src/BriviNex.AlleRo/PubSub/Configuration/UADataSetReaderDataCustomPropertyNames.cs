using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

/// <summary>
/// The constant values (respectively static properties) for OPC UA DataSetReader custom property names.
/// </summary>
/// <remarks>
/// The property is always using the URI <c>http://brivinex.com/OpcUA/PubSub</c> and always using the name
/// of the corresponding constant field. These are not exported to COM, as the <see cref="UAQualifiedName" />
/// class cannot be exported to COM.
/// </remarks>
[ComVisible(false)]
public static class UADataSetReaderDataCustomPropertyNames
{
    #region Constants

    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>ApplicationQueueName custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName ApplicationQueueName =
        new() { Name = "ApplicationQueueName", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>AssumeTopicTree custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName AssumeTopicTree =
        new() { Name = "AssumeTopicTree", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>CaptureMode custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName CaptureMode =
        new() { Name = "CaptureMode", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>ConnectionQueueName custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName ConnectionQueueName =
        new() { Name = "ConnectionQueueName", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>DataSetIndex custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName DataSetIndex =
        new() { Name = "DataSetIndex", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>DataSetWriterName custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName DataSetWriterName =
        new() { Name = "DataSetWriterName", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>EndpointsQueueName custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName EndpointsQueueName =
        new() { Name = "EndpointsQueueName", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>JsonReorderingAreaSize custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName JsonReorderingAreaSize =
        new() { Name = "JsonReorderingAreaSize", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>JsonSequenceRestartThreshold custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName JsonSequenceRestartThreshold =
        new() { Name = "JsonSequenceRestartThreshold", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>MaximumChunkReassemblySequenceNumberDifference custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName MaximumChunkReassemblySequenceNumberDifference =
        new() { Name = "MaximumChunkReassemblySequenceNumberDifference", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>MessageOriginFilter custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName MessageOriginFilter =
        new() { Name = "MessageOriginFilter", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>OriginPattern custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName OriginPattern =
        new() { Name = "OriginPattern", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>PromotedFieldsFilter custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName PromotedFieldsFilter =
        new() { Name = "PromotedFieldsFilter", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>StatusQueueName custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName StatusQueueName =
        new() { Name = "StatusQueueName", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>TopicPrefixes custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName TopicPrefixes =
        new() { Name = "TopicPrefixes", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>UadpReorderingAreaSize custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName UadpReorderingAreaSize =
        new() { Name = "UadpReorderingAreaSize", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>UadpSequenceRestartThreshold custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName UadpSequenceRestartThreshold =
        new() { Name = "UadpSequenceRestartThreshold", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    /// <summary>
    /// Corresponds to the <c>UADataSetReaderData.</c>WriterGroupName custom property.
    /// </summary>
    [NotNull]
    public static readonly UAQualifiedName WriterGroupName =
        new() { Name = "WriterGroupName", NamespaceUriString = "http://brivinex.com/OpcUA/PubSub" };
    #endregion
}
