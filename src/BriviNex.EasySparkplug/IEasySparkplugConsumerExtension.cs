#if !NET35 && !NET40
using CallbackHandle = System.Int32;
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasySparkplug
{
#region Type
/// <summary>
/// Provides extension methods related to <see cref="IEasySparkplugConsumer"/>.
/// </summary>
/// <category>Clients</category>
#if BRIVINEX_EASYSPARKPLUG_DOCTOOL
[ExcludeFromCodeCoverage]
#else
[global::System.Runtime.InteropServices.ComVisible(false)]
#endif
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public static class IEasySparkplugConsumerExtension
{
    /// <summary>
    /// A universaly-available value of the Sparkplug Metric Data object,
    /// that can be used to issue the Rebirth command to a Sparkplug Edge Node.
    /// </summary>
    [NotNull] [ThrowsNothing]
    public static SparkplugMetricData NodeControlRebirthCommandMetricData { get; } =
        Internal.SparkplugUtilities.NodeControlRebirthCommandMetricData;

    /// <summary>
    /// The Node Control/Rebirth Metric Name.
    /// </summary>
    public const string NodeControlRebirthMetricName = "Node Control/Rebirth";

    /// <summary>
    /// Unsubscribes from all metrics and payloads.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    [Throws(typeof(ArgumentNullException))]
    public static void UnsubscribeAll([NotNull] this IEasySparkplugConsumer consumer)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        consumer.UnsubscribeAllMetrics();
        consumer.UnsubscribeAllPayloads();
    }

    /// <summary>
    /// Publishes a Rebirth command to the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="edgeNodeDescriptor">The Edge Node to whom the Rebirth command should be sent to.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void EdgeNodeRebirth(
        [NotNull] this IEasySparkplugConsumer consumer, [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor));
        PublishEdgeNodeMetric(consumer, edgeNodeDescriptor, NodeControlRebirthMetricName, NodeControlRebirthCommandMetricData);
    }

    /// <summary>
    /// Publishes a Rebirth command to the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">The Host descriptor.</param>
    /// <param name="edgeNodeDescriptor">The Edge Node to whom the Rebirth command should be sent to.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void EdgeNodeRebirth(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor, [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor));
        PublishEdgeNodeMetric(consumer, hostDescriptor, edgeNodeDescriptor, NodeControlRebirthMetricName, NodeControlRebirthCommandMetricData);
    }

    /// <summary>
    /// Publishes a Rebirth command to the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">The Host descriptor.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void EdgeNodeRebirth(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdValueDomain))] string edgeNodeId)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        PublishEdgeNodeMetric(consumer, hostDescriptor, groupId, edgeNodeId, NodeControlRebirthMetricName, NodeControlRebirthCommandMetricData);
    }

    /// <summary>
    /// Publishes a Rebirth command to the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void EdgeNodeRebirth(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdValueDomain))] string edgeNodeId)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        PublishEdgeNodeMetric(consumer, groupId, edgeNodeId, NodeControlRebirthMetricName, NodeControlRebirthCommandMetricData);
    }

#region Publish device metric

    /// <summary>
    /// Publishes the specified metric for the specified device.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="deviceDescriptor">The device descriptor.</param>
    /// <param name="metricName">The name of the metric.</param>
    /// <param name="metricData">The metric data to be published.</param>
    /// <seealso cref="SparkplugUtilities.CreateMetricData"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishDeviceMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugDeviceDescriptor deviceDescriptor,
        [ValueDomain(typeof(ValueDomains.SparkplugMetricNameValueDomain))]
        [NotNull] string metricName, [NotNull] SparkplugMetricData metricData)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(deviceDescriptor, nameof(deviceDescriptor));
        Always.RequiresNotNull(metricData, nameof(metricData));
        Always.RequiresNotNull(metricName, nameof(metricName));

        PublishDevicePayload(consumer, deviceDescriptor, new SparkplugPayload(metricName, metricData));
    }

    /// <summary>
    /// Publishes the specified metric for the specified device.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">The host descriptor.</param>
    /// <param name="deviceDescriptor">The device descriptor.</param>
    /// <param name="metricName">The name of the metric.</param>
    /// <param name="metricData">The metric data to be published.</param>
    /// <seealso cref="SparkplugUtilities.CreateMetricData"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishDeviceMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor, [NotNull] SparkplugDeviceDescriptor deviceDescriptor,
        [ValueDomain(typeof(ValueDomains.SparkplugMetricNameValueDomain))]
        [NotNull] string metricName, [NotNull] SparkplugMetricData metricData)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(deviceDescriptor, nameof(deviceDescriptor));
        Always.RequiresNotNull(metricData, nameof(metricData));
        Always.RequiresNotNull(metricName, nameof(metricName));

        PublishDevicePayload(consumer, hostDescriptor, deviceDescriptor, new SparkplugPayload(metricName, metricData));
    }

    /// <summary>
    /// Publishes the specified metric for the specified device.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">The host descriptor.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="deviceId">The Sparkplug Device ID.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <param name="metricData">The metric data to be published.</param>
    /// <seealso cref="SparkplugUtilities.CreateMetricData"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishDeviceMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdValueDomain))]
        string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdValueDomain))]
        string edgeNodeId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugDeviceIdValueDomain))] string deviceId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameValueDomain))] string metricName,
        [NotNull] SparkplugMetricData metricData)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(deviceId, nameof(deviceId));
        Always.RequiresNotNull(metricData, nameof(metricData));
        Always.RequiresNotNull(metricName, nameof(metricName));

        PublishDevicePayload(consumer, hostDescriptor, groupId, edgeNodeId, deviceId, new SparkplugPayload(metricName, metricData));
    }

    /// <summary>
    /// Publishes the specified metric for the specified device.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="deviceId">The Sparkplug Device ID.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <param name="metricData">The metric data to be published.</param>
    /// <seealso cref="SparkplugUtilities.CreateMetricData"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishDeviceMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdValueDomain))]
        string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdValueDomain))]
        string edgeNodeId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugDeviceIdValueDomain))] string deviceId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameValueDomain))] string metricName,
        [NotNull] SparkplugMetricData metricData)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(deviceId, nameof(deviceId));
        Always.RequiresNotNull(metricData, nameof(metricData));
        Always.RequiresNotNull(metricName, nameof(metricName));

        PublishDevicePayload(consumer, groupId, edgeNodeId, deviceId, new SparkplugPayload(metricName, metricData));
    }
#endregion

#region Publish device payload

    /// <summary>
    /// Publishes the specified payload for the specified device.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="deviceDescriptor">The device descriptor.</param>
    /// <param name="payload">The payload object to be published.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishDevicePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugDeviceDescriptor deviceDescriptor, [NotNull] SparkplugPayload payload)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(deviceDescriptor, nameof(deviceDescriptor));
        Always.RequiresNotNull(payload, nameof(payload));

        consumer.PublishPayload(new OperationModel.SparkplugPayloadPublicationArguments(deviceDescriptor, payload));
    }

    /// <summary>
    /// Publishes the specified payload for the specified device.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">The host descriptor.</param>
    /// <param name="deviceDescriptor">The device descriptor.</param>
    /// <param name="payload">The payload object to be published.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishDevicePayload(
        [NotNull] this IEasySparkplugConsumer consumer, [NotNull] SparkplugHostDescriptor hostDescriptor,
        [NotNull] SparkplugDeviceDescriptor deviceDescriptor, [NotNull] SparkplugPayload payload)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(deviceDescriptor, nameof(deviceDescriptor));
        Always.RequiresNotNull(payload, nameof(payload));

        consumer.PublishPayload(new OperationModel.SparkplugPayloadPublicationArguments(hostDescriptor, deviceDescriptor, payload));
    }

    /// <summary>
    /// Publishes the specified payload for the specified device.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">The host descriptor.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="deviceId">The Sparkplug Device ID.</param>
    /// <param name="payload">The payload object to be published.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishDevicePayload(
        [NotNull] this IEasySparkplugConsumer consumer, [NotNull] SparkplugHostDescriptor hostDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdValueDomain))]
        string groupId, [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdValueDomain))]
        string edgeNodeId, [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugDeviceIdValueDomain))]
        string deviceId, [NotNull] SparkplugPayload payload)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(deviceId, nameof(deviceId));
        Always.RequiresNotNull(payload, nameof(payload));

        PublishDevicePayload(consumer, hostDescriptor, new SparkplugDeviceDescriptor(groupId, edgeNodeId, deviceId), payload);
    }

    /// <summary>
    /// Publishes the specified payload for the specified device.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="deviceId">The Sparkplug Device ID.</param>
    /// <param name="payload">The payload object to be published.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishDevicePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdValueDomain))]
        string groupId, [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdValueDomain))]
        string edgeNodeId, [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugDeviceIdValueDomain))]
        string deviceId, [NotNull] SparkplugPayload payload)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(deviceId, nameof(deviceId));
        Always.RequiresNotNull(payload, nameof(payload));

        PublishDevicePayload(consumer, new SparkplugDeviceDescriptor(groupId, edgeNodeId, deviceId), payload);
    }
#endregion

#region Publish Edge Node metric

    /// <summary>
    /// Publishes the specified metric for the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="edgeNodeDescriptor">The Edge Node descriptor.</param>
    /// <param name="metricName">The name of the metric.</param>
    /// <param name="metricData">The metric data to be published.</param>
    /// <seealso cref="SparkplugUtilities.CreateMetricData"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishEdgeNodeMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
        [ValueDomain(typeof(ValueDomains.SparkplugMetricNameValueDomain))]
        [NotNull] string metricName, [NotNull] SparkplugMetricData metricData)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor));
        Always.RequiresNotNull(metricData, nameof(metricData));
        Always.RequiresNotNull(metricName, nameof(metricName));

        PublishEdgeNodePayload(consumer, edgeNodeDescriptor, new SparkplugPayload(metricName, metricData));
    }

    /// <summary>
    /// Publishes the specified metric for the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">The host descriptor.</param>
    /// <param name="edgeNodeDescriptor">The Edge Node descriptor.</param>
    /// <param name="metricName">The name of the metric.</param>
    /// <param name="metricData">The metric data to be published.</param>
    /// <seealso cref="SparkplugUtilities.CreateMetricData"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishEdgeNodeMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor, [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
        [ValueDomain(typeof(ValueDomains.SparkplugMetricNameValueDomain))]
        [NotNull] string metricName, [NotNull] SparkplugMetricData metricData)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor));
        Always.RequiresNotNull(metricData, nameof(metricData));
        Always.RequiresNotNull(metricName, nameof(metricName));

        PublishEdgeNodePayload(consumer, hostDescriptor, edgeNodeDescriptor, new SparkplugPayload(metricName, metricData));
    }

    /// <summary>
    /// Publishes the specified metric for the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">The host descriptor.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <param name="metricData">The metric data to be published.</param>
    /// <seealso cref="SparkplugUtilities.CreateMetricData"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishEdgeNodeMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdValueDomain))]
        string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdValueDomain))]
        string edgeNodeId, [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameValueDomain))]
        string metricName, [NotNull] SparkplugMetricData metricData)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(metricData, nameof(metricData));
        Always.RequiresNotNull(metricName, nameof(metricName));

        PublishEdgeNodePayload(consumer, hostDescriptor, groupId, edgeNodeId, new SparkplugPayload(metricName, metricData));
    }

    /// <summary>
    /// Publishes the specified metric for the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <param name="metricData">The metric data to be published.</param>
    /// <seealso cref="SparkplugUtilities.CreateMetricData"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishEdgeNodeMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdValueDomain))]
        string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdValueDomain))]
        string edgeNodeId, [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameValueDomain))]
        string metricName, [NotNull] SparkplugMetricData metricData)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(metricData, nameof(metricData));
        Always.RequiresNotNull(metricName, nameof(metricName));

        PublishEdgeNodePayload(consumer, groupId, edgeNodeId, new SparkplugPayload(metricName, metricData));
    }
#endregion

#region Publish Edge Node payload

    /// <summary>
    /// Publishes the specified payload for the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="edgeNodeDescriptor">The Edge Node descriptor.</param>
    /// <param name="payload">The payload object to be published.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishEdgeNodePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor, [NotNull] SparkplugPayload payload)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor));
        Always.RequiresNotNull(payload, nameof(payload));

        consumer.PublishPayload(new OperationModel.SparkplugPayloadPublicationArguments(edgeNodeDescriptor, payload));
    }

    /// <summary>
    /// Publishes the specified payload for the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">The host descriptor.</param>
    /// <param name="edgeNodeDescriptor">The Edge Node descriptor.</param>
    /// <param name="payload">The payload object to be published.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishEdgeNodePayload(
        [NotNull] this IEasySparkplugConsumer consumer, [NotNull] SparkplugHostDescriptor hostDescriptor,
        [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor, [NotNull] SparkplugPayload payload)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor));
        Always.RequiresNotNull(payload, nameof(payload));

        consumer.PublishPayload(new OperationModel.SparkplugPayloadPublicationArguments(hostDescriptor, edgeNodeDescriptor, payload));
    }

    /// <summary>
    /// Publishes the specified payload for the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">The host descriptor.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="payload">The payload object to be published.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishEdgeNodePayload(
        [NotNull] this IEasySparkplugConsumer consumer, [NotNull] SparkplugHostDescriptor hostDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdValueDomain))]
        string groupId, [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdValueDomain))]
        string edgeNodeId, [NotNull] SparkplugPayload payload)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(payload, nameof(payload));

        PublishEdgeNodePayload(consumer, hostDescriptor, new SparkplugEdgeNodeDescriptor(groupId, edgeNodeId), payload);
    }

    /// <summary>
    /// Publishes the specified payload for the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="payload">The payload object to be published.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishEdgeNodePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdValueDomain))]
        string groupId, [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdValueDomain))]
        string edgeNodeId, [NotNull] SparkplugPayload payload)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(payload, nameof(payload));

        PublishEdgeNodePayload(consumer, new SparkplugEdgeNodeDescriptor(groupId, edgeNodeId), payload);
    }
#endregion

#region Publish metric using a PublicationArguments

    /// <summary>
    /// Publishes the specified metric using a <see cref="OperationModel.SparkplugMetricPublicationArguments"/> object.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="metricPublicationArguments">Arguments used to select the metric and where it should be published to.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.SparkplugException))]
    public static void PublishMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] OperationModel.SparkplugMetricPublicationArguments metricPublicationArguments)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(metricPublicationArguments, nameof(metricPublicationArguments));

        consumer.PublishPayload(new OperationModel.SparkplugPayloadPublicationArguments(metricPublicationArguments));
    }
#endregion

#region Subscribe device metric

    /// <summary>
    /// Sets up a callback function to be called every time the specified metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="deviceDescriptor">Identifies the device whose metric should be subscribed to.</param>
    /// <param name="metricName">The name of the Sparkplug Metric.</param>
    /// <param name="callback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeDeviceMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugDeviceDescriptor deviceDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName,
        [CanBeNull] EasySparkplugMetricNotificationEventHandler callback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(deviceDescriptor, nameof(deviceDescriptor));
        Always.RequiresNotNull(metricName, nameof(metricName));

        return consumer.SubscribeMetric(new OperationModel.EasySparkplugMetricSubscriptionArguments(callback, deviceDescriptor, metricName));
    }

    /// <summary>
    /// Sets up a callback function to be called every time the specified metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">Identifies the host that should be subscribed to.</param>
    /// <param name="deviceDescriptor">Identifies the device whose metric should be subscribed to.</param>
    /// <param name="metricName">The name of the Sparkplug Metric.</param>
    /// <param name="callback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeDeviceMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor, [NotNull] SparkplugDeviceDescriptor deviceDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName,
        [CanBeNull] EasySparkplugMetricNotificationEventHandler callback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(deviceDescriptor, nameof(deviceDescriptor));
        Always.RequiresNotNull(metricName, nameof(metricName));

        return consumer.SubscribeMetric(new OperationModel.EasySparkplugMetricSubscriptionArguments(callback, hostDescriptor, deviceDescriptor, metricName));
    }

    /// <summary>
    /// Sets up a callback function to be called every time the specified metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">Identifies the host that should be subscribed to.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="deviceId">The Sparkplug Device ID.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <param name="callback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeDeviceMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugDeviceIdOrFilterValueDomain))] string deviceId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName,
        [CanBeNull] EasySparkplugMetricNotificationEventHandler callback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(deviceId, nameof(deviceId));
        Always.RequiresNotNull(metricName, nameof(metricName));

        return SubscribeDeviceMetric(consumer, hostDescriptor, new SparkplugDeviceDescriptor(groupId, edgeNodeId, deviceId), metricName, callback);
    }

    /// <summary>
    /// Sets up a callback function to be called every time the specified metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="deviceId">The Sparkplug Device ID.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <param name="callback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeDeviceMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugDeviceIdOrFilterValueDomain))] string deviceId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName,
        [CanBeNull] EasySparkplugMetricNotificationEventHandler callback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(deviceId, nameof(deviceId));
        Always.RequiresNotNull(metricName, nameof(metricName));

        return SubscribeDeviceMetric(consumer, new SparkplugDeviceDescriptor(groupId, edgeNodeId, deviceId), metricName, callback);
    }

    /// <summary>
    /// Sets up a callback function to be called every time the specified metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="deviceDescriptor">Identifies the device whose metric should be subscribed to.</param>
    /// <param name="metricName">The name of the Sparkplug Metric.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeDeviceMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugDeviceDescriptor deviceDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(deviceDescriptor, nameof(deviceDescriptor));
        Always.RequiresNotNull(metricName, nameof(metricName));

        return consumer.SubscribeMetric(new OperationModel.EasySparkplugMetricSubscriptionArguments(deviceDescriptor, metricName));
    }

    /// <summary>
    /// Sets up a callback function to be called every time the specified metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">Identifies the host that should be subscribed to.</param>
    /// <param name="deviceDescriptor">Identifies the device whose metric should be subscribed to.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeDeviceMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor, [NotNull] SparkplugDeviceDescriptor deviceDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(deviceDescriptor, nameof(deviceDescriptor));
        Always.RequiresNotNull(metricName, nameof(metricName));

        return consumer.SubscribeMetric(new OperationModel.EasySparkplugMetricSubscriptionArguments(hostDescriptor, deviceDescriptor, metricName));
    }

    /// <summary>
    /// Sets up a callback function to be called every time the specified metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">Identifies the host that should be subscribed to.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="deviceId">The Sparkplug Device ID.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeDeviceMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugDeviceIdOrFilterValueDomain))] string deviceId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(deviceId, nameof(deviceId));
        Always.RequiresNotNull(metricName, nameof(metricName));

        return SubscribeDeviceMetric(consumer, hostDescriptor, new SparkplugDeviceDescriptor(groupId, edgeNodeId, deviceId), metricName);
    }

    /// <summary>
    /// Sets up a callback function to be called every time the specified metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="deviceId">The Sparkplug Device ID.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeDeviceMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugDeviceIdOrFilterValueDomain))] string deviceId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(deviceId, nameof(deviceId));
        Always.RequiresNotNull(metricName, nameof(metricName));

        return SubscribeDeviceMetric(consumer, new SparkplugDeviceDescriptor(groupId, edgeNodeId, deviceId), metricName);
    }
#endregion

#region Subscribe device payload

    /// <summary>
    /// Sets up a callback function to be called every time a payload is generated for the specified device.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="deviceDescriptor">Identifies the device whose payload generation should be subscribed to.</param>
    /// <param name="callback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeDevicePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugDeviceDescriptor deviceDescriptor,
        [CanBeNull] EasySparkplugPayloadNotificationEventHandler callback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(deviceDescriptor, nameof(deviceDescriptor));

        return consumer.SubscribePayload(new OperationModel.EasySparkplugPayloadSubscriptionArguments(callback, deviceDescriptor));
    }

    /// <summary>
    /// Sets up a callback function to be called every time a payload is generated for the specified device.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">Identifies the host that should be subscribed to.</param>
    /// <param name="deviceDescriptor">Identifies the device whose payload generation should be subscribed to.</param>
    /// <param name="callback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeDevicePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor, [NotNull] SparkplugDeviceDescriptor deviceDescriptor,
        [CanBeNull] EasySparkplugPayloadNotificationEventHandler callback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(deviceDescriptor, nameof(deviceDescriptor));

        return consumer.SubscribePayload(new OperationModel.EasySparkplugPayloadSubscriptionArguments(callback, hostDescriptor, deviceDescriptor));
    }

    /// <summary>
    /// Sets up a callback function to be called every time a payload is generated for the specified device.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">Identifies the host that should be subscribed to.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="deviceId">The Sparkplug Device ID.</param>
    /// <param name="callback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeDevicePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
        [NotNull] string deviceId,
        [CanBeNull] EasySparkplugPayloadNotificationEventHandler callback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(deviceId, nameof(deviceId));

        return SubscribeDevicePayload(consumer, hostDescriptor, new SparkplugDeviceDescriptor(groupId, edgeNodeId, deviceId), callback);
    }

    /// <summary>
    /// Sets up a callback function to be called every time a payload is generated for the specified device.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="deviceId">The Sparkplug Device ID.</param>
    /// <param name="callback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeDevicePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
        [NotNull] string deviceId,
        [CanBeNull] EasySparkplugPayloadNotificationEventHandler callback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(deviceId, nameof(deviceId));

        return SubscribeDevicePayload(consumer, new SparkplugDeviceDescriptor(groupId, edgeNodeId, deviceId), callback);
    }

    /// <summary>
    /// Sets up a callback function to be called every time a payload is generated for the specified device.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="deviceDescriptor">Identifies the device whose payload generation should be subscribed to.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <seealso cref="EasySparkplugClientConsumerCommandExtension"/>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeDevicePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugDeviceDescriptor deviceDescriptor)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(deviceDescriptor, nameof(deviceDescriptor));

        return consumer.SubscribePayload(new OperationModel.EasySparkplugPayloadSubscriptionArguments(deviceDescriptor));
    }

    /// <summary>
    /// Sets up a callback function to be called every time a payload is generated for the specified device.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">Identifies the host that should be subscribed to.</param>
    /// <param name="deviceDescriptor">Identifies the device whose payload generation should be subscribed to.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <seealso cref="EasySparkplugClientConsumerCommandExtension"/>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeDevicePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor, [NotNull] SparkplugDeviceDescriptor deviceDescriptor)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(deviceDescriptor, nameof(deviceDescriptor));

        return consumer.SubscribePayload(new OperationModel.EasySparkplugPayloadSubscriptionArguments(hostDescriptor, deviceDescriptor));
    }

    /// <summary>
    /// Sets up a callback function to be called every time a payload is generated for the specified device.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">Identifies the host that should be subscribed to.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="deviceId">The Sparkplug Device ID.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <seealso cref="EasySparkplugClientConsumerCommandExtension"/>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeDevicePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
        [NotNull] string deviceId)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(deviceId, nameof(deviceId));

        return SubscribeDevicePayload(consumer, hostDescriptor, new SparkplugDeviceDescriptor(groupId, edgeNodeId, deviceId));
    }

    /// <summary>
    /// Sets up a callback function to be called every time a payload is generated for the specified device.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="deviceId">The Sparkplug Device ID.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <seealso cref="EasySparkplugClientConsumerCommandExtension"/>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeDevicePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
        [NotNull] string deviceId)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(deviceId, nameof(deviceId));

        return SubscribeDevicePayload(consumer, new SparkplugDeviceDescriptor(groupId, edgeNodeId, deviceId));
    }
#endregion

#region Subscribe Edge Node metric

    /// <summary>
    /// Sets up a callback function to be called every time the specified metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="edgeNodeDescriptor">Identifies the Edge Node whose metric should be subscribed to.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <param name="callback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeEdgeNodeMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName,
        [CanBeNull] EasySparkplugMetricNotificationEventHandler callback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor));
        Always.RequiresNotNull(metricName, nameof(metricName));

        return consumer.SubscribeMetric(new OperationModel.EasySparkplugMetricSubscriptionArguments(callback, edgeNodeDescriptor, metricName));
    }

    /// <summary>
    /// Sets up a callback function to be called every time the specified metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">Identifies the host that should be subscribed to.</param>
    /// <param name="edgeNodeDescriptor">Identifies the Edge Node whose metric should be subscribed to.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <param name="callback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeEdgeNodeMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor, [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName,
        [CanBeNull] EasySparkplugMetricNotificationEventHandler callback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor));
        Always.RequiresNotNull(metricName, nameof(metricName));

        return consumer.SubscribeMetric(new OperationModel.EasySparkplugMetricSubscriptionArguments(callback, hostDescriptor, edgeNodeDescriptor, metricName));
    }

    /// <summary>
    /// Sets up a callback function to be called every time the specified metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">Identifies the host that should be subscribed to.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <param name="callback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeEdgeNodeMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName,
        [CanBeNull] EasySparkplugMetricNotificationEventHandler callback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(metricName, nameof(metricName));

        return SubscribeEdgeNodeMetric(consumer, hostDescriptor, new SparkplugEdgeNodeDescriptor(groupId, edgeNodeId), metricName, callback);
    }

    /// <summary>
    /// Sets up a callback function to be called every time the specified metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <param name="callback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeEdgeNodeMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName,
        [CanBeNull] EasySparkplugMetricNotificationEventHandler callback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(metricName, nameof(metricName));

        return SubscribeEdgeNodeMetric(consumer, new SparkplugEdgeNodeDescriptor(groupId, edgeNodeId), metricName, callback);
    }

    /// <summary>
    /// Sets up a callback function to be called every time the specified metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="edgeNodeDescriptor">Identifies the Edge Node whose metric should be subscribed to.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeEdgeNodeMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor));
        Always.RequiresNotNull(metricName, nameof(metricName));

        return consumer.SubscribeMetric(new OperationModel.EasySparkplugMetricSubscriptionArguments(edgeNodeDescriptor, metricName));
    }

    /// <summary>
    /// Sets up a callback function to be called every time the specified metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">Identifies the host that should be subscribed to.</param>
    /// <param name="edgeNodeDescriptor">Identifies the Edge Node whose metric should be subscribed to.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeEdgeNodeMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor, [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor));
        Always.RequiresNotNull(metricName, nameof(metricName));

        return consumer.SubscribeMetric(new OperationModel.EasySparkplugMetricSubscriptionArguments(hostDescriptor, edgeNodeDescriptor, metricName));
    }

    /// <summary>
    /// Sets up a callback function to be called every time the specified metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">Identifies the host that should be subscribed to.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeEdgeNodeMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(metricName, nameof(metricName));

        return SubscribeEdgeNodeMetric(consumer, hostDescriptor, new SparkplugEdgeNodeDescriptor(groupId, edgeNodeId), metricName);
    }

    /// <summary>
    /// Sets up a callback function to be called every time the specified metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="metricName">The Sparkplug Metric name.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeEdgeNodeMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugMetricNameOrFilterValueDomain))] string metricName)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
        Always.RequiresNotNull(metricName, nameof(metricName));

        return SubscribeEdgeNodeMetric(consumer, new SparkplugEdgeNodeDescriptor(groupId, edgeNodeId), metricName);
    }
#endregion

#region Subscribe Edge Node payload

    /// <summary>
    /// Sets up a callback function to be called every time a payload is generated for the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="edgeNodeDescriptor">Identifies the Edge Node whose payload generation should be subscribed to.</param>
    /// <param name="callback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeEdgeNodePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
        [CanBeNull] EasySparkplugPayloadNotificationEventHandler callback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor));

        return consumer.SubscribePayload(new OperationModel.EasySparkplugPayloadSubscriptionArguments(callback, edgeNodeDescriptor));
    }

    /// <summary>
    /// Sets up a callback function to be called every time a payload is generated for the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">Identifies the host that should be subscribed to.</param>
    /// <param name="edgeNodeDescriptor">Identifies the Edge Node whose payload generation should be subscribed to.</param>
    /// <param name="callback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeEdgeNodePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor, [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor,
        [CanBeNull] EasySparkplugPayloadNotificationEventHandler callback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor));

        return consumer.SubscribePayload(new OperationModel.EasySparkplugPayloadSubscriptionArguments(callback, hostDescriptor, edgeNodeDescriptor));
    }

    /// <summary>
    /// Sets up a callback function to be called every time a payload is generated for the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">Identifies the host that should be subscribed to.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="callback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeEdgeNodePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
        [CanBeNull] EasySparkplugPayloadNotificationEventHandler callback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));

        return SubscribeEdgeNodePayload(consumer, hostDescriptor, new SparkplugEdgeNodeDescriptor(groupId, edgeNodeId), callback);
    }

    /// <summary>
    /// Sets up a callback function to be called every time a payload is generated for the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <param name="callback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeEdgeNodePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
        [CanBeNull] EasySparkplugPayloadNotificationEventHandler callback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));

        return SubscribeEdgeNodePayload(consumer, new SparkplugEdgeNodeDescriptor(groupId, edgeNodeId), callback);
    }

    /// <summary>
    /// Sets up a callback function to be called every time a payload is generated for the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="edgeNodeDescriptor">Identifies the Edge Node whose payload generation should be subscribed to.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <seealso cref="EasySparkplugClientConsumerCommandExtension"/>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeEdgeNodePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor));

        return consumer.SubscribePayload(new OperationModel.EasySparkplugPayloadSubscriptionArguments(edgeNodeDescriptor));
    }

    /// <summary>
    /// Sets up a callback function to be called every time a payload is generated for the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">Identifies the host that should be subscribed to.</param>
    /// <param name="edgeNodeDescriptor">Identifies the Edge Node whose payload generation should be subscribed to.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <seealso cref="EasySparkplugClientConsumerCommandExtension"/>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeEdgeNodePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor, [NotNull] SparkplugEdgeNodeDescriptor edgeNodeDescriptor)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(edgeNodeDescriptor, nameof(edgeNodeDescriptor));

        return consumer.SubscribePayload(new OperationModel.EasySparkplugPayloadSubscriptionArguments(hostDescriptor, edgeNodeDescriptor));
    }

    /// <summary>
    /// Sets up a callback function to be called every time a payload is generated for the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="hostDescriptor">Identifies the host that should be subscribed to.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <seealso cref="EasySparkplugClientConsumerCommandExtension"/>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeEdgeNodePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] SparkplugHostDescriptor hostDescriptor,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));

        return SubscribeEdgeNodePayload(consumer, hostDescriptor, new SparkplugEdgeNodeDescriptor(groupId, edgeNodeId));
    }

    /// <summary>
    /// Sets up a callback function to be called every time a payload is generated for the specified Sparkplug Edge Node.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="groupId">The Sparkplug Group ID.</param>
    /// <param name="edgeNodeId">The Sparkplug Edge Node ID.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <seealso cref="EasySparkplugClientConsumerCommandExtension"/>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeEdgeNodePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugGroupIdOrFilterValueDomain))] string groupId,
        [NotNull] [ValueDomain(typeof(ValueDomains.SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(groupId, nameof(groupId));
        Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));

        return SubscribeEdgeNodePayload(consumer, new SparkplugEdgeNodeDescriptor(groupId, edgeNodeId));
    }
#endregion

#region Subscribe using SubscriptionArguments/Callback

    /// <summary>
    /// Sets up a callback function to be called every time a Sparkplug Metric produces a value.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="metricSubscriptionArguments">Arguments used to select the metric and set additional subscription settings.</param>
    /// <param name="metricNotificationCallback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribeMetric(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] OperationModel.SparkplugMetricSubscriptionArguments metricSubscriptionArguments,
        [NotNull] EasySparkplugMetricNotificationEventHandler metricNotificationCallback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(metricSubscriptionArguments, nameof(metricSubscriptionArguments));
        Always.RequiresNotNull(metricNotificationCallback, nameof(metricNotificationCallback));

        return consumer.SubscribeMetric(new OperationModel.EasySparkplugMetricSubscriptionArguments(metricNotificationCallback, metricSubscriptionArguments));
    }

    /// <summary>
    /// Sets up a callback function to be called every time a payload is produced.
    /// </summary>
    /// <param name="consumer">The Consumer object.</param>
    /// <param name="payloadSubscriptionArguments">Arguments used to select the device/Edge Node and set additional subscription settings.</param>
    /// <param name="payloadNotificationCallback">The callback event handler that is called upon every notification.</param>
    /// <returns>
    /// A handle identifying the subscription. It can be passed to other methods in this class to assist in identifying the subscription.
    /// </returns>
    /// <remarks>
    /// If the callback throws an exception, the exception will be propagated to the caller of consumer's method
    /// that triggered the notification - such as <see cref="Consume"/> method.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static CallbackHandle SubscribePayload(
        [NotNull] this IEasySparkplugConsumer consumer,
        [NotNull] OperationModel.SparkplugPayloadSubscriptionArguments payloadSubscriptionArguments,
        [NotNull] EasySparkplugPayloadNotificationEventHandler payloadNotificationCallback)
    {
        Always.RequiresNotNull(consumer, nameof(consumer));
        Always.RequiresNotNull(payloadSubscriptionArguments, nameof(payloadSubscriptionArguments));
        Always.RequiresNotNull(payloadNotificationCallback, nameof(payloadNotificationCallback));

        return consumer.SubscribePayload(new OperationModel.EasySparkplugPayloadSubscriptionArguments(payloadNotificationCallback, payloadSubscriptionArguments));
    }
#endregion
}
#endregion
}
#endif
