/*
 * Builds a Sparkplug B edge node over VersionBDynamicKnownMetricStorage with no known metrics at
 * the start. The edge node provider can change the MQTT client options builder before the base
 * class turns it into options.
 */
using System.Linq;
using JetBrains.Annotations;
using MQTTnet.Client;
using SparkplugNet.Core.Enumerations;
using SparkplugNet.VersionB;
using SparkplugNet.VersionB.Data;

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{

internal class SparkplugBNode : SparkplugNode
{

[NotNull]
private readonly NetSparkplugEdgeNodeProvider _edgeNodeProvider;

/// <summary>
/// Passing false makes the storage receive commands and send reports, the reverse of an
/// application.
/// </summary>
public SparkplugBNode(SparkplugSpecificationVersion specificationVersion, [NotNull] NetSparkplugEdgeNodeProvider edgeNodeProvider)
    : base(Enumerable.Empty<Metric>(), specificationVersion,
        metrics => new VersionBDynamicKnownMetricStorage(metrics, null, false))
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
