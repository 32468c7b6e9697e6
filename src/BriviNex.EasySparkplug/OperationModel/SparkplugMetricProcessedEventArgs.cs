/*
 * Event arguments that carry a Sparkplug metric, together with its edge node and optional device,
 * for a metric-processed event. The main constructor null-checks the edge node and metric, then
 * passes the metric's Name up to the base. The copy constructor instead keeps a TypedClone of the
 * source's metric.
 */
using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasySparkplug.OperationModel;

/// <summary>
/// Provides information about a <see cref="EasySparkplugEdgeNodeCore.MetricProcessed"/> event.
/// </summary>
[ExceptionContractAnnotation(isExact: true)]
public class SparkplugMetricProcessedEventArgs : SparkplugProducerProcessedEventArgs
{
    /// <summary>
    /// A constructor.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugMetricProcessedEventArgs([NotNull] EasySparkplugEdgeNodeCore edgeNode,
        [CanBeNull] SparkplugDevice device, [NotNull] SparkplugMetric metric)
        : base(Always.PassThroughNonNull(edgeNode, nameof(edgeNode)),
            device, Always.PassThroughNonNull(metric, nameof(metric)).Name)
    {
        // The argument is stored as given; the null check in the base call has already run, so
        // Metric is never null.
        Metric = metric;
    }

    /// <summary>
    /// A copy constructor.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugMetricProcessedEventArgs([NotNull] SparkplugMetricProcessedEventArgs eventArgs)
        : base(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
    {
        // Takes the TypedClone result rather than the source's own metric reference.
        Metric = eventArgs.Metric.TypedClone();
    }

    /// <summary>
    /// Gets the metric.
    /// </summary>
    [NotNull, ThrowsNothing]
    public SparkplugMetric Metric { get; }
}
