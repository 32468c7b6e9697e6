using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Internal;

/// <summary>
/// Inner-level implementation of the <see cref="IEasyDAClient"/> interface that fully emulates event generation
/// to the target object.
/// </summary>
/// <remarks>
/// <para>Wraps around another implementation, but uses an external eventing bridge to generate the events
/// from this object.</para>
/// </remarks>
[ComVisible(false)]
public class NotifyingEasyDAClient : DelegatingEasyDAClient
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerClient">The instance of an <see cref="IEasyDAClient"/> to be wrapped by this instance.</param>
    /// <param name="notifyingWidget">The instance of a <see cref="NotifyingWidget"/> that is used to perform the
    /// external eventing bridge.</param>
    public NotifyingEasyDAClient([NotNull] IEasyDAClient innerClient, [NotNull] NotifyingWidget notifyingWidget)
        : base(innerClient.PassThroughNonNull(nameof(innerClient)))
    {
        // innerClient is checked before the base constructor runs; the widget only here, after it.
        notifyingWidget.RequiresNotNull(nameof(notifyingWidget));

        _notifyingWidget = notifyingWidget;
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Method that determines if the <see cref="DelegatingEasyDAClient.ItemChanged"/> event is to be intercepted.
    /// </summary>
    protected override bool DoesInterceptItemChanged
    {
        // Always intercepting makes every ItemChanged go through InvokeItemChangedEventHandler and
        // so through the widget.
        get { return true; }
    }

    /// <summary>
    /// Method that determines if transformation of <see cref="EasyDAItemSubscriptionArguments"/> can fail.
    /// </summary>
    protected override bool ItemSubscriptionArgumentsTransformationCanFail
    {
        // No transformation that can fail is done on subscription arguments here.
        get { return false; }
    }

    /// <summary>
    /// Method that raises the specified <see cref="FailureEventHandler"/> as a result of an external invocation.
    /// </summary>
    /// <param name="eventingFailureEventHandler">An <see cref="FailureEventHandler"/> to raise.</param>
    /// <param name="failureEventArgs">A <see cref="FailureEventArgs"/> that contains the event data.</param>
    /// <remarks>
    /// This method converts the <see cref="FailureEventHandler"/> into an <see cref="EventHandler{TEventArgs}"/>
    /// and raises it through the notifying widget.
    /// </remarks>
    protected override void InvokeEventingFailureEventHandler(
        FailureEventHandler eventingFailureEventHandler, FailureEventArgs failureEventArgs)
    {
        failureEventArgs.RequiresNotNull(nameof(failureEventArgs));
        // A null handler stays null rather than being wrapped, so the widget receives null when
        // nobody is subscribed.
        EventHandler<FailureEventArgs> eventHandler = (eventingFailureEventHandler is null)
            ? null
            : new EventHandler<FailureEventArgs>(eventingFailureEventHandler.Invoke);
        // The widget raises the event, so handlers run in whatever context it uses, not directly
        // on the calling thread.
        _notifyingWidget.Raise(eventHandler, failureEventArgs);
    }

    /// <summary>
    /// Method that raises the specified <see cref="EasyDAItemChangedEventHandler"/> as a result
    /// of an external invocation.
    /// </summary>
    /// <param name="itemChangedEventHandler">An <see cref="EasyDAItemChangedEventHandler"/> to raise.</param>
    /// <param name="itemChangedEventArgs">A <see cref="EasyDAItemChangedEventArgs"/> that contains the event
    /// data.</param>
    /// <remarks>
    /// This method converts the <see cref="EasyDAItemChangedEventHandler"/> into an
    /// <see cref="EventHandler{TEventArgs}"/> and raises it through the notifying widget.
    /// </remarks>
    protected override void InvokeItemChangedEventHandler(
        EasyDAItemChangedEventHandler itemChangedEventHandler, EasyDAItemChangedEventArgs itemChangedEventArgs)
    {
        itemChangedEventArgs.RequiresNotNull(nameof(itemChangedEventArgs));
        // Wrapping Invoke adapts the delegate type without changing which handlers run.
        EventHandler<EasyDAItemChangedEventArgs> eventHandler = (itemChangedEventHandler is null)
            ? null
            : new EventHandler<EasyDAItemChangedEventArgs>(itemChangedEventHandler.Invoke);
        _notifyingWidget.Raise(eventHandler, itemChangedEventArgs);
    }

    #endregion

    #region Private Fields

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly NotifyingWidget _notifyingWidget;

    #endregion
}
