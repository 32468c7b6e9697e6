/*
 * Event arguments for a request to write data to a metric. Handlers report the outcome through
 * Result and mark the event Handled, in one step through HandleAndReturn. Data is kept non-null by
 * the constructor and the setter, and the setter also runs the virtual ValidateData, which derived
 * classes can tighten. The copy constructor takes Data through TypedClone and copies Result.
 */
using System;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasySparkplug.OperationModel
{
    /// <summary>
    /// Provides data for a Write event specific to Sparkplug metric.
    /// </summary>
    [ExceptionContractAnnotation(InvalidEventMemberModificationExceptionsThrown = true)]
    public class SparkplugMetricWriteEventArgs : SparkplugMetricProcessedEventArgs
    {
        #region Constructors, Destructor

        /// <summary>
        /// Parameterized constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugMetricWriteEventArgs(
            [NotNull] EasySparkplugEdgeNodeCore edgeNode,
            [CanBeNull] SparkplugDevice device,
            [NotNull] SparkplugMetric metric,
            [NotNull] SparkplugData data
            )
            : base(
                edgeNode: edgeNode.PassThroughNonNull(nameof(edgeNode)),
                device: device, 
                metric: metric.PassThroughNonNull(nameof(metric))
                )
        {
            // Only the null check runs here; ValidateData is not called from the constructor, so
            // an override applies only to later assignments through the Data setter.
            data.RequiresNotNull(nameof(data));
            this._data = data;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugMetricWriteEventArgs([NotNull] SparkplugMetricWriteEventArgs eventArgs)
            : base(eventArgs: eventArgs.PassThroughNonNull(nameof(eventArgs)))
        {
            this._data = eventArgs.Data.TypedClone();
            this.Result = eventArgs.Result;
        }


        #endregion


        #region Public Properties

        /// <summary>
        /// The data to write.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public SparkplugData Data
        {
            [ThrowsNothing]
            get => this._data;
            [Throws(typeof(ArgumentNullException))]
            set
            {
                value.RequiresNotNull(nameof(value));
                // Validation runs before the field is replaced, so a throwing override leaves the
                // earlier data in place.
                this.ValidateData(data: value);
                this._data = value;
            }
        }

        /// <summary>
        /// Indicates whether the metric write has succeeded. Initialized to False.
        /// </summary>
        [ThrowsNothing]
        public bool Result { get; set; } = false;

        #endregion


        #region Public Methods

        /// <summary>
        /// Handles and returns a status in one call.
        /// </summary>
        [ThrowsNothing]
        public void HandleAndReturn(bool result)
        {
            // Result is set before Handled, so any code that reacts to Handled already sees the
            // final result.
            this.Result = result;
            this.Handled = true;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // Appends the data to the base description, after a colon.
            return $"{base.ToString()}: {this.Data}";
        }


        #endregion


        #region Protected Methods

        /// <summary>
        /// Validates the data.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected virtual void ValidateData([NotNull] SparkplugData data)
        {
            data.RequiresNotNull(nameof(data));
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// A debug-only check that _data is never null; no code in this class calls it.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            DebugCheck.NotNull(this._data);
        }

        #endregion


        #region Private Fields

        /// <summary>
        /// Holds the data to write; it is set in every constructor and in the Data setter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private SparkplugData _data;

        #endregion

    }
}
