using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{

//
// Definitions
//

///<summary>
/// A client class (streaming AE version) supporting the <see cref="IComponentNotify"/> interface.
///</summary>
[ComVisible(false)]
public class NotifyingEasyAEClient : DelegatingEasyAEClient
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly NotifyingWidget _notifyingWidget;

    ///<summary>
    /// An initializing constructor.
    ///</summary>
    ///<param name="innerClient">
    /// The client object to be accessed.
    ///</param>
    ///<param name="notifyingWidget">
    /// A component supporting <see cref="IComponentNotify"/> interface that is providing the event notifications.
    ///</param>
    /// <exception cref="ArgumentNullException">
    /// The <paramref name="innerClient"/> argument is a null reference (<c>Nothing</c> in Visual Basic).
    /// </exception>
    public NotifyingEasyAEClient([NotNull] IEasyAEClient innerClient, [NotNull] NotifyingWidget notifyingWidget)
        : base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
        Always.RequiresNotNull(notifyingWidget, nameof(notifyingWidget));
        // Every event this client raises goes through this widget.
        _notifyingWidget = notifyingWidget;
    }


    //
    // Methods invoked from the base class
    //

    protected override bool DoesInterceptNotification => true;

    /// <summary>
    /// Subscription argument transformation is declared unable to fail, so the base class need not
    /// handle a failure there.
    /// </summary>
    protected override bool EventsSubscriptionArgumentsTransformationCanFail => false;

    // Invokes the Eventing Failure event
    protected override void InvokeEventingFailureEventHandler(
        FailureEventHandler eventingFailureEventHandler, FailureEventArgs failureEventArgs)
    {
        // A null handler is passed on as null rather than wrapped, so the widget still receives
        // the event arguments when no handler is attached.
        Always.RequiresNotNull(failureEventArgs, nameof(failureEventArgs));

        ((IComponentNotify)_notifyingWidget).Raise(
            eventingFailureEventHandler == null ? null : new EventHandler<FailureEventArgs>(eventingFailureEventHandler.Invoke),
            failureEventArgs);
    }

    // Invokes the Notification event
    protected override void InvokeNotificationEventHandler(
        EasyAENotificationEventHandler notificationEventHandler, EasyAENotificationEventArgs notificationEventArgs)
    {
        // The handler is adapted to the generic EventHandler form the widget expects; the
        // arguments object is passed through unchanged.
        Always.RequiresNotNull(notificationEventArgs, nameof(notificationEventArgs));

        ((IComponentNotify)_notifyingWidget).Raise(
            notificationEventHandler == null ? null : new EventHandler<EasyAENotificationEventArgs>(notificationEventHandler.Invoke),
            notificationEventArgs);
    }
}

}
