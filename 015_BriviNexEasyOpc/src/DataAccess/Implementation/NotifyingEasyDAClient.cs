/*
 * Wraps an inner OPC-DA client so that its item-changed and eventing-failure notifications go
 * through a NotifyingWidget instead of being invoked directly. Overriding the interception flag
 * turns on ItemChanged interception. Each invoke override turns the typed handler into a generic
 * EventHandler and passes it to the widget's Raise method together with the event arguments.
 */
namespace BriviNex.EasyOpc.DataAccess.Implementation
{
    #region Using Directives
    using System;
    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.ComponentModel.Internal.Extensions;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.EasyOpc.DataAccess.OperationModel;
    using BriviNex.BaseLib.Widgets;
    #endregion

    /// <summary>
    /// Implements Easy OPC-DA Client with eventing through <see cref="NotifyingWidget"/>.
    /// </summary>
    internal class NotifyingEasyDAClient : DelegatingEasyDAClient
    {
        #region Fields
        /// <summary>
        /// Supplied by the caller; both kinds of notification are raised through this single
        /// widget.
        /// </summary>
        [NotNull]
        private readonly NotifyingWidget _notifyingWidget;
        #endregion

        #region Constructor and Finalizer
        /// <summary>
        /// Initializes a new instance of the <see cref="NotifyingEasyDAClient"/> class.
        /// </summary>
        public NotifyingEasyDAClient([NotNull] IEasyDAClient innerClient, [NotNull] NotifyingWidget notifyingWidget)
            : base(innerClient.PassThroughNonNull(nameof(innerClient)))
        {
            this._notifyingWidget = notifyingWidget;
        }
        #endregion

        #region Protected Overridable Methods
        /// <summary>
        /// Gets whether to intercept the ItemChanged events.
        /// </summary>
        protected override bool DoesInterceptItemChanged
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether item subscription argument transformation is expected to possibly fail.
        /// </summary>
        protected override bool ItemSubscriptionArgumentsTransformationCanFail
        {
            get { return false; }
        }

        /// <summary>
        /// A null handler is passed on as null instead of as a delegate wrapping null. A non-null
        /// handler's Invoke is wrapped as EventHandler&lt;FailureEventArgs&gt;, which has the same
        /// sender and arguments signature.
        /// </summary>
        protected override void InvokeEventingFailureEventHandler
            (FailureEventHandler eventingFailureEventHandler, FailureEventArgs failureEventArgs)
        {
            this._notifyingWidget.Raise(
                (eventingFailureEventHandler != null)
                    ? new EventHandler<FailureEventArgs>(eventingFailureEventHandler.Invoke)
                    : null,
                failureEventArgs);
        }

        /// <summary>
        /// Uses the same null-preserving conversion as the failure handler, here for
        /// EasyDAItemChangedEventArgs.
        /// </summary>
        protected override void InvokeItemChangedEventHandler(
            EasyDAItemChangedEventHandler itemChangedEventHandler, EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            this._notifyingWidget.Raise(
                (itemChangedEventHandler != null)
                    ? new EventHandler<EasyDAItemChangedEventArgs>(itemChangedEventHandler.Invoke)
                    : null,
                itemChangedEventArgs);
        }
        #endregion
    }
}
