/*
 * Builds a Sparkplug B application that starts with no known metrics and learns metric aliases at
 * run time through VersionBDynamicKnownMetricStorage. The application provider may adjust the MQTT
 * client options builder before the base class builds the options.
 */
using System.Linq;
using JetBrains.Annotations;
using MQTTnet.Client;
using SparkplugNet.Core.Enumerations;
using SparkplugNet.VersionB;
using SparkplugNet.VersionB.Data;

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{

internal class SparkplugBApplication : SparkplugApplication
{

[NotNull]
private readonly NetSparkplugApplicationProvider _applicationProvider;

/// <summary>
/// Passing true makes the storage receive report messages and send commands.
/// </summary>
public SparkplugBApplication(SparkplugSpecificationVersion specificationVersion, [NotNull] NetSparkplugApplicationProvider applicationProvider)
    : base(Enumerable.Empty<Metric>(), specificationVersion,
        metrics => new VersionBDynamicKnownMetricStorage(metrics, null, true))
{
    _applicationProvider = applicationProvider;
}

[NotNull]
protected override MqttClientOptions BuildMqttClientOptions([NotNull] MqttClientOptionsBuilder builder)
{
    var modifiedBuilder = _applicationProvider.ModifyMqttClientOptionsBuilder(builder);

    return base.BuildMqttClientOptions(modifiedBuilder);
}

}
 
}
