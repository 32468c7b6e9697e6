/*
 * Event arguments for a poll on a Sparkplug producer, through which a handler returns the polled
 * values as a payload. Result starts as a new empty payload, so it is never null even when no
 * handler sets it. A handler either assigns Result and sets Handled, or does both through
 * HandleAndReturn. The copy constructor builds a new payload from the source's Result.
 */
using System;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasySparkplug.OperationModel
{
    /// <summary>
    /// Provides data for a Poll event specific to Sparkplug producer.
    /// </summary>
    [ExceptionContractAnnotation(InvalidEventMemberModificationExceptionsThrown = true)]
    public class SparkplugProducerPollEventArgs : SparkplugProducerProcessedEventArgs
    {
        #region Constructors, Destructor

        /// <summary>
        /// Parametrized constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugProducerPollEventArgs(
            [NotNull] EasySparkplugEdgeNodeCore edgeNode,
            [CanBeNull] SparkplugDevice device
            )
            : base(
                edgeNode: edgeNode.PassThroughNonNull(nameof(edgeNode)),
                device: device
                )
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugProducerPollEventArgs([NotNull] SparkplugProducerPollEventArgs eventArgs)
            : base(eventArgs: eventArgs.PassThroughNonNull(nameof(eventArgs)))
        {
            // This replaces the empty payload from the field initializer with one built from the
            // source's Result.
            this.Result = new SparkplugPayload(eventArgs.Result);
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// The data obtained from the polled values.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public SparkplugPayload Result
        {
            [ThrowsNothing]
            get => this._result;
            // Assigning null throws and keeps the payload already held.
            [Throws(typeof(ArgumentNullException))]
            set => this._result = value.PassThroughNonNull(nameof(value));
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Handles and returns a status in one call.
        /// </summary>
        [ThrowsNothing]
        public void HandleAndReturn([NotNull] SparkplugPayload payload)
        {
            // A null payload throws before any state changes, so Handled stays as it was.
            payload.RequiresNotNull(nameof(payload));
            this.Result = payload;
            this.Handled = true;
        }

        #endregion


        #region Private Methods

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // A debug-only check that _result is never null; no code in this class calls it.
            DebugCheck.NotNull(this._result);
        }

        #endregion


        #region Private Fields

        /// <summary>
        /// The initializer ensures Result has a payload before any handler runs.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private SparkplugPayload _result = new SparkplugPayload();

        #endregion

    }
}
