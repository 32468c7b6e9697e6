/*
 * Base event arguments for Sparkplug producer events. They name the edge node, the device, which
 * may be null, and the metric name, which is empty when the event does not concern one metric. The
 * constructor without a metric name chains with an empty string. All three properties are
 * get-only, so they are fixed once constructed. The copy constructor passes the source to the
 * ProcessedEventArgs copy constructor and then copies the three references.
 */
using System;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasySparkplug.ValueDomains;

namespace BriviNex.EasySparkplug.OperationModel
{
    /// <summary>
    /// Provides data for an event specific to Sparkplug producer.
    /// </summary>
    [ExceptionContractAnnotation(InvalidEventMemberModificationExceptionsThrown = true)]
    public class SparkplugProducerProcessedEventArgs : ProcessedEventArgs
    {
        #region Constructors, Destructor

        /// <summary>
        /// Parametrized constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugProducerProcessedEventArgs(
            [NotNull] EasySparkplugEdgeNodeCore edgeNode,
            [CanBeNull] SparkplugDevice device
            )
            : this(
                edgeNode: edgeNode.PassThroughNonNull(nameof(edgeNode)),
                device: device,
                metricName: string.Empty
                )
        {
        }

        /// <summary>
        /// Parameterized constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugProducerProcessedEventArgs(
            [NotNull] EasySparkplugEdgeNodeCore edgeNode,
            [CanBeNull] SparkplugDevice device,
            [NotNull] [ValueDomain(valueDomainType: typeof(SparkplugMetricNameValueDomain))] string metricName
            )
        {
            // Edge node and metric name must not be null, while the device may be; empty is
            // allowed for the metric name.
            edgeNode.RequiresNotNull(nameof(edgeNode));
            metricName.RequiresNotNull(nameof(metricName));

            this.EdgeNode = edgeNode;
            this.Device = device;
            this.MetricName = metricName;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugProducerProcessedEventArgs([NotNull] SparkplugProducerProcessedEventArgs eventArgs)
            : base(eventArgs: eventArgs.PassThroughNonNull(nameof(eventArgs)))
        {
            // The copy refers to the same edge node and device objects as the source and does not
            // duplicate them.
            this.EdgeNode = eventArgs.EdgeNode;
            this.Device = eventArgs.Device;
            this.MetricName = eventArgs.MetricName;
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Gets the device.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        public SparkplugDevice Device { get; }

        /// <summary>
        /// Gets the Edge Node.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public EasySparkplugEdgeNodeCore EdgeNode { get; }

        /// <summary>
        /// Gets the metric name.
        /// </summary>
        [NotNull]
        [ValueDomain(valueDomainType: typeof(SparkplugMetricNameValueDomain))]
        [ThrowsNothing]
        public string MetricName { get; }

        #endregion

    }
}
