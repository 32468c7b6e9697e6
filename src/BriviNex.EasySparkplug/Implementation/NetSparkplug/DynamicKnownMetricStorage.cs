/*
 * Makes SparkplugNet learn its known metrics at run time instead of taking a fixed list. The
 * Version A storage hands every metric back untouched. The Version B storage keeps one alias
 * manager per group, edge node and device. It routes each message's metrics through that manager
 * as received or as sent, depending on the message type and on whether the storage serves an
 * application or an edge node. A new manager takes its identification mode from a thread-static
 * field, so callers must set that field on their thread before the first message for a given
 * device is filtered.
 */
using Microsoft.Extensions.Logging;
using BriviNex.BaseLib.Diagnostics;
using SparkplugNet.Core;
using SparkplugNet.Core.Enumerations;
using SparkplugNet.Core.Interfaces;
using System;
using System.Collections.Generic;
using SparkplugNet.VersionA.Data;
using SparkplugNet.VersionB.Data;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using JetBrains.Annotations;

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{

internal abstract class DynamicKnownMetricStorage<TMetric> : SparkplugBase<TMetric>.KnownMetricStorage
    where TMetric : IMetric, new()
{
    protected DynamicKnownMetricStorage([NotNull] IEnumerable<TMetric> knownMetrics,
        [CanBeNull] Microsoft.Extensions.Logging.ILogger<SparkplugBase<TMetric>.KnownMetricStorage> logger, bool isApplication)
        : base(Check.PassThroughNonNull(knownMetrics, nameof(knownMetrics)), logger)
    {
        IsApplication = isApplication;
    }

    /// <summary>
    /// True for an application, which receives reports and sends commands; false for an edge node,
    /// which receives commands and sends reports.
    /// </summary>
    protected bool IsApplication { get; }
}

internal class VersionADynamicKnownMetricStorage : DynamicKnownMetricStorage<KuraMetric>
{
    public VersionADynamicKnownMetricStorage([NotNull] IEnumerable<KuraMetric> knownMetrics,
        [CanBeNull] Microsoft.Extensions.Logging.ILogger<SparkplugBase<KuraMetric>.KnownMetricStorage> logger,
        bool isApplication)
        : base(Check.PassThroughNonNull(knownMetrics, nameof(knownMetrics)), logger, isApplication)
    {
    }

    [NotNull]
    public override IEnumerable<KuraMetric> FilterMetrics([NotNull] IEnumerable<KuraMetric> metrics, [NotNull] string groupIdentifier, [NotNull] string edgeNodeIdentifier,
        [CanBeNull] string deviceIdentifier, SparkplugMessageType sparkplugMessageType)
    {
        // Version A does no alias handling: the caller gets back the very sequence it passed in.
        return metrics;
    }
}

internal class VersionBDynamicKnownMetricStorage : DynamicKnownMetricStorage<Metric>
{

/// <summary>
/// Each thread sees its own value. It is read only when a manager is created for a locator not yet
/// in the dictionary, so changing it later has no effect on managers that already exist.
/// </summary>
[ThreadStatic]
public static SparkplugMetricIdentificationMode ThreadMetricIdentificationMode;

/// <summary>
/// Keyed by group, edge node and device; a null device identifier forms its own key, apart from the
/// node's devices. All access happens under a lock on this dictionary.
/// </summary>
[ItemNotNull, NotNull]
private readonly Dictionary<(string groupIdentifier, string edgeNodeIdentifier, string deviceIdentifier), SparkplugAliasManager> _aliasManagerDictionary
    = new Dictionary<(string groupIdentifier, string edgeNodeIdentifier, string deviceIdentifier), SparkplugAliasManager>();

public VersionBDynamicKnownMetricStorage([NotNull] IEnumerable<Metric> knownMetrics,
    [CanBeNull] Microsoft.Extensions.Logging.ILogger<SparkplugBase<Metric>.KnownMetricStorage> logger,
    bool isApplication)
    : base(Check.PassThroughNonNull(knownMetrics, nameof(knownMetrics)), logger, isApplication)
{
}

[NotNull]
public override IEnumerable<Metric> FilterMetrics([NotNull] IEnumerable<Metric> metrics, [NotNull] string groupIdentifier, [NotNull] string edgeNodeIdentifier,
    [CanBeNull] string deviceIdentifier, SparkplugMessageType sparkplugMessageType)
{
    var returnedMetrics = new List<Metric>();

    bool isBirthMessage = sparkplugMessageType == SparkplugMessageType.DeviceBirth || sparkplugMessageType == SparkplugMessageType.NodeBirth;
    bool isReportMessage = sparkplugMessageType == SparkplugMessageType.DeviceBirth || sparkplugMessageType == SparkplugMessageType.DeviceData ||
        sparkplugMessageType == SparkplugMessageType.DeviceDeath || sparkplugMessageType == SparkplugMessageType.NodeBirth ||
        sparkplugMessageType == SparkplugMessageType.NodeData || sparkplugMessageType == SparkplugMessageType.NodeDeath;
    bool isCommandMessage = sparkplugMessageType == SparkplugMessageType.DeviceCommand || sparkplugMessageType == SparkplugMessageType.NodeCommand;

    // Example: for an application, DeviceBirth is both a birth and a report, so receiveMetrics is
    // true and sendMetrics is false, and the manager is cleared before the metrics are read.
    // Message types in none of the sets leave both flags false and return an empty list.
    bool receiveMetrics, sendMetrics;
    if (IsApplication)
    {
        receiveMetrics = isReportMessage;
        sendMetrics = isCommandMessage;
    }
    else
    {
        receiveMetrics = isCommandMessage;
        sendMetrics = isReportMessage;
    }

    // The lock covers lookup, creation and all manager calls, so concurrent filters on one storage
    // never touch a manager at the same time.
    lock (_aliasManagerDictionary)
    {
        var locators = (groupIdentifier, edgeNodeIdentifier, deviceIdentifier);
        if (!_aliasManagerDictionary.TryGetValue(locators, out var aliasManager))
        {
            GetAliasManagerParameters(locators, out var metricIdentificationMode);
            aliasManager = new SparkplugAliasManager { MetricIdentificationMode = metricIdentificationMode };
            _aliasManagerDictionary.AddNew(locators, aliasManager);
        }

        // Clearing comes before receiving or sending, so the birth's metrics are handled against
        // an emptied manager.
        if (isBirthMessage)
            aliasManager.ClearMetrics();

        if (receiveMetrics)
        {
            foreach (var metric in metrics)
            {
                string name = metric.Name;
                ulong? alias = metric.Alias;
                // The manager may rewrite name and alias through the refs. The metric object
                // itself is updated and kept only when the call returns true; otherwise it is left
                // out of the result.
                if (aliasManager.ReceiveMetric(ref name, ref alias))
                {
                    metric.Name = name;
                    metric.Alias = alias;
                    returnedMetrics.Add(metric);
                }
            }
        }

        if (sendMetrics)
        {
            foreach (var metric in metrics)
            {
                string name = metric.Name;
                ulong? alias = metric.Alias;
                // Same in-place update as on receive, with the birth flag also passed to the
                // manager.
                if (aliasManager.SendMetric(isBirthMessage, ref name, ref alias))
                {
                    metric.Name = name;
                    metric.Alias = alias;
                    returnedMetrics.Add(metric);
                }
            }
        }
    }

    return returnedMetrics;
}

private void GetAliasManagerParameters(
    (string groupIdentifier, string edgeNodeIdentifier, string deviceIdentifier) locators,
    out SparkplugMetricIdentificationMode metricIdentificationMode)
{
    // The locators are not used; the mode comes only from the calling thread's
    // ThreadMetricIdentificationMode.
    metricIdentificationMode = ThreadMetricIdentificationMode;
}

}

}
