using System.Linq;
using JetBrains.Annotations;
using MQTTnet.Client;
using SparkplugNet.Core.Enumerations;
using SparkplugNet.VersionA;
using SparkplugNet.VersionA.Data;

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{

/// <summary>
/// Host application for version A; its metric storage is created with isApplication true, so report
/// messages are received and command messages are sent.
/// </summary>
internal class SparkplugAApplication : SparkplugApplication
{

[NotNull]
private readonly NetSparkplugApplicationProvider _applicationProvider;

public SparkplugAApplication(SparkplugSpecificationVersion specificationVersion, [NotNull] NetSparkplugApplicationProvider applicationProvider)
    : base(Enumerable.Empty<KuraMetric>(), specificationVersion,
        metrics => new VersionADynamicKnownMetricStorage(metrics, null, true))
{
    _applicationProvider = applicationProvider;
}

[NotNull]
protected override MqttClientOptions BuildMqttClientOptions([NotNull] MqttClientOptionsBuilder builder)
{
    // The provider may replace or extend the builder; whatever it returns is what the base class
    // builds from.
    var modifiedBuilder = _applicationProvider.ModifyMqttClientOptionsBuilder(builder);

    return base.BuildMqttClientOptions(modifiedBuilder);
}

}
 
}
