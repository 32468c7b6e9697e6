/*
 * Routes the wrapped client's notification and eventing-failure callbacks through a
 * NotifyingWidget instead of invoking the handlers directly. DelegatingEasyAEClient calls the two
 * Invoke overrides. Each converts the typed handler into an EventHandler and passes it to the
 * widget's Raise method.
 */
using System.Runtime.InteropServices;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Widgets;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
    [ComVisible(false)]
    public class NotifyingEasyAEClient : DelegatingEasyAEClient
    {
        #region Construction

        public NotifyingEasyAEClient(
            [NotNull] IEasyAEClient innerClient,
            [NotNull] NotifyingWidget notifyingWidget)
            : base(innerClient.PassThroughNonNull(nameof(innerClient)))
        {
            Always.RequiresNotNull(notifyingWidget, nameof(notifyingWidget));

            this._notifyingWidget = notifyingWidget;
        }

        #endregion

        /// <summary>
        /// Returning true marks this client as one that intercepts notifications, so they take the
        /// override path below.
        /// </summary>
        protected override bool DoesInterceptNotification => true;

        /// <summary>
        /// This declares that transforming subscription arguments never fails for this client.
        /// </summary>
        protected override bool EventsSubscriptionArgumentsTransformationCanFail => false;

        protected override void InvokeEventingFailureEventHandler(
            FailureEventHandler eventingFailureEventHandler,
            FailureEventArgs failureEventArgs)
        {
            Always.RequiresNotNull(failureEventArgs, nameof(failureEventArgs));

            // A non-null handler is turned into an EventHandler<FailureEventArgs> through its
            // Invoke method. A null handler is passed on as a typed null.
            this._notifyingWidget.Raise((eventingFailureEventHandler != null)
                ? eventingFailureEventHandler.Invoke
                : (System.EventHandler<FailureEventArgs>)null, failureEventArgs);
        }

        protected override void InvokeNotificationEventHandler(
            EasyAENotificationEventHandler notificationEventHandler,
            EasyAENotificationEventArgs notificationEventArgs)
        {
            Always.RequiresNotNull(notificationEventArgs, nameof(notificationEventArgs));

            // This uses the same conversion as the failure path: the Invoke method becomes an
            // EventHandler<EasyAENotificationEventArgs>, and a missing handler becomes a typed
            // null.
            this._notifyingWidget.Raise((notificationEventHandler != null)
                ? notificationEventHandler.Invoke
                : (System.EventHandler<EasyAENotificationEventArgs>)null, notificationEventArgs);
        }

        #region Attribute and Status fields

        /// <summary>
        /// This widget is set once in the constructor, and both Invoke overrides raise their events
        /// through it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly NotifyingWidget _notifyingWidget;
        #endregion
    }
}
