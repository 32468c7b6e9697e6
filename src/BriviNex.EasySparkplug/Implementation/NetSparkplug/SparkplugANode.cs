/*
 * Builds a Sparkplug A edge node that starts with no known metrics and whose storage filters
 * nothing. The edge node provider adjusts the MQTT client options builder before the base class
 * builds the options.
 */
using System.Linq;
using JetBrains.Annotations;
using MQTTnet.Client;
using SparkplugNet.Core.Enumerations;
using SparkplugNet.VersionA;
using SparkplugNet.VersionA.Data;

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{

internal class SparkplugANode : SparkplugNode
{

[NotNull]
private readonly NetSparkplugEdgeNodeProvider _edgeNodeProvider;

/// <summary>
/// The storage factory passes no logger, and false marks the storage as an edge node's.
/// </summary>
public SparkplugANode(SparkplugSpecificationVersion specificationVersion, [NotNull] NetSparkplugEdgeNodeProvider edgeNodeProvider)
    : base(Enumerable.Empty<KuraMetric>(), specificationVersion,
        metrics => new VersionADynamicKnownMetricStorage(metrics, null, false))
{
    _edgeNodeProvider = edgeNodeProvider;
}

[NotNull]
protected override MqttClientOptions BuildMqttClientOptions([NotNull] MqttClientOptionsBuilder builder)
{
    var modifiedBuilder = _edgeNodeProvider.ModifyMqttClientOptionsBuilder(builder);

    return base.BuildMqttClientOptions(modifiedBuilder);
}

}
 
}
