/*
 * Routes each raised EventingFailure and Notification through a NotifyingWidget instead of
 * invoking the handlers directly, and leaves all other behaviour to DelegatingEasyAEClient. The
 * two invoke overrides wrap each handler so that the widget, not this class, makes the call.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{
    /// <summary>
    /// Notifying Easy OPC-A&amp;E Client.
    /// </summary>
    internal class NotifyingEasyAEClient : DelegatingEasyAEClient
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClient">Inner client to use.</param>
        /// <param name="notifyingWidget">Notifying widget to use.</param>
        public NotifyingEasyAEClient([NotNull] IEasyAEClient innerClient, [NotNull] NotifyingWidget notifyingWidget)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            _notifyingWidget = notifyingWidget;
        }

        /// <summary>
        /// Answers the base class's queries with constants: true here, and false for the
        /// transformation-can-fail query below.
        /// </summary>
        protected override bool DoesInterceptNotification
        {
            get { return true; }
        }

        protected override bool EventsSubscriptionArgumentsTransformationCanFail
        {
            get { return false; }
        }

        /// <summary>
        /// Invokes the specified <c>EventHandler</c> that handles the
        /// <c>EventingFailure</c> event.
        /// </summary>
        protected override void InvokeEventingFailureEventHandler(FailureEventHandler eventingFailureEventHandler,
            FailureEventArgs failureEventArgs)
        {
            // A null handler is passed on as null rather than skipped, so the widget sees every
            // raise; a non-null handler is wrapped in EventHandler<FailureEventArgs> through its
            // Invoke method, because that is the delegate type Raise takes.
            _notifyingWidget.Raise(eventingFailureEventHandler == null ? null :
                new EventHandler<FailureEventArgs>(eventingFailureEventHandler.Invoke), failureEventArgs);
        }

        /// <summary>
        /// Invokes the specified <c>EventHandler</c> that handles the
        /// <c>Notification</c> event.
        /// </summary>
        protected override void InvokeNotificationEventHandler(EasyAENotificationEventHandler notificationEventHandler,
            EasyAENotificationEventArgs notificationEventArgs)
        {
            // Uses the same wrapping as the failure case, here for notification handlers and their
            // arguments.
            _notifyingWidget.Raise(notificationEventHandler == null ? null :
                new EventHandler<EasyAENotificationEventArgs>(notificationEventHandler.Invoke), notificationEventArgs);
        }

        [NotNull]
        private readonly NotifyingWidget _notifyingWidget;
    }
}
