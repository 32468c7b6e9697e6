/*
 * Event arguments for an error raised by a Sparkplug producer. They carry the exception, plus the
 * edge node, the optional device and the metric name held by the base class. The constructor
 * without a metric name chains with an empty string, meaning the error is not tied to one metric.
 * The exception is kept non-null by the constructors and the setter, and ToString adds its message
 * to the base text.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasySparkplug.ValueDomains;

namespace BriviNex.EasySparkplug.OperationModel
{
    /// <summary>
    /// Provides data for an Error event specific to Sparkplug producer.
    /// </summary>
    [ExceptionContractAnnotation(InvalidEventMemberModificationExceptionsThrown = true)]
    public class SparkplugProducerErrorEventArgs : SparkplugProducerProcessedEventArgs
    {
        #region Constructors, Destructor

        /// <summary>
        /// Parametrized constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugProducerErrorEventArgs(
            [NotNull] EasySparkplugEdgeNodeCore edgeNode,
            [CanBeNull] SparkplugDevice device,
            [NotNull] Exception exception
            )
            : this(
                edgeNode: edgeNode.PassThroughNonNull(nameof(edgeNode)),
                device: device,
                metricName: string.Empty,
                exception: exception.PassThroughNonNull(nameof(exception))
                )
        {
        }


        /// <summary>
        /// Parametrized constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugProducerErrorEventArgs(
            [NotNull] EasySparkplugEdgeNodeCore edgeNode,
            [CanBeNull] SparkplugDevice device,
            [NotNull] [ValueDomain(valueDomainType: typeof(SparkplugMetricNameValueDomain))] string metricName,
            [NotNull] Exception exception
            )
            : base(
                edgeNode: edgeNode.PassThroughNonNull(nameof(edgeNode)),
                device: device,
                metricName: metricName.PassThroughNonNull(nameof(metricName))
                )
        {
            // The null check runs after the base constructor has already checked edge node and
            // metric name, so any of the three can throw ArgumentNullException.
            exception.RequiresNotNull(nameof(exception));
            this._exception = exception;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugProducerErrorEventArgs([NotNull] SparkplugProducerErrorEventArgs eventArgs)
            : base(eventArgs: eventArgs.PassThroughNonNull(nameof(eventArgs)))
        {
            // The copy holds the same exception object as the source, not a new one.
            this._exception = eventArgs.Exception;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Describes the error that has occurred in the producer.
        /// </summary>
        [Description("Describes the error that has occurred in the producer.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public Exception Exception
        {
            [ThrowsNothing]
            get => this._exception;
            // Replacing the exception with null throws and keeps the previous exception.
            [Throws(typeof(ArgumentNullException))]
            set => this._exception = value.PassThroughNonNull(nameof(value));
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // For example, a base text of "X" and a message of "Timeout" give "X; Timeout".
            return base.ToString() + "; " + this._exception.Message;
        }


        #endregion


        #region Private Methods

        /// <summary>
        /// A debug-only check that _exception is never null; no code in this class calls it.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            DebugCheck.NotNull(this._exception);
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Holds the error; it is set in every constructor and in the Exception setter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Exception _exception;


        #endregion

    }
}
