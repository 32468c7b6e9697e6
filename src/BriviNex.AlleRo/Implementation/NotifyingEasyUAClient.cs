/*
 * Wraps an inner IEasyUAClient so that failure, data change and event notification handlers are
 * not called directly but passed through a shared NotifyingWidget's Raise method. The class sets
 * both intercept flags to true and overrides the three handler-invocation hooks that take those
 * handlers. Its GetService answers IComponentNotify with this client itself. Other services that
 * the base returns are wrapped by an attribute-based interface factory that receives the same
 * widget and this client, so calls through the services share the widget's notification path.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Transformation;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.UA.OperationModel;

using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.EasyOpc.UA.Implementation
{
#region Public types

internal class NotifyingEasyUAClient : DelegatingEasyUAClient
{
    #region Private fields

    /// <summary>
    /// Shared by the three Invoke overrides and handed to the interface factory in GetService, so
    /// direct events and wrapped services raise through the same widget.
    /// </summary>
    [NotNull]
    private readonly NotifyingWidget _notifyingWidget;

    #endregion

    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerClient"></param>
    /// <param name="notifyingWidget"></param>
    public NotifyingEasyUAClient([NotNull] IEasyUAClient innerClient, [NotNull] NotifyingWidget notifyingWidget)
        : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
        _notifyingWidget = notifyingWidget;
    }

    #endregion

    #region Extensibility

    /// <summary>
    /// The true value pairs with the InvokeDataChangeNotificationEventHandler override below, as
    /// the event flag pairs with InvokeEventNotificationEventHandler.
    /// </summary>
    [SuppressMessage("Usage", "AV1564:Property, indexer or event uses optional parameter", Justification = "Protected, internal")]
    protected override bool DoesInterceptDataChangeNotification => true;

    [SuppressMessage("Usage", "AV1564:Property, indexer or event uses optional parameter", Justification = "Protected, internal")]
    protected override bool DoesInterceptEventNotification => true;

    /// <summary>
    /// Tells the base class that transforming monitored item arguments cannot fail for this client.
    /// </summary>
    [SuppressMessage("Usage", "AV1564:Property, indexer or event uses optional parameter", Justification = "Protected, internal")]
    protected override bool MonitoredItemArgumentsTransformationCanFail => false;

    /// <summary>
    /// The IComponentNotify check comes before the base call, so that request never reaches the
    /// inner client. For other types, a null base result stays null; otherwise the factory builds a
    /// serviceType proxy over the service, tied to the widget and this client, and the original
    /// service is returned when the factory yields null.
    /// </summary>
    [SuppressMessage("Style", "MA0051:Method is too long", Justification = "OK.")]
    [SuppressMessage("Style", "CA1502:Avoid excessive complexity")]
    [SuppressMessage("Design", "CA1031:Do not catch general exception types")]
    protected override object? GetService(Type serviceType, bool isRequired)
    {
        if (serviceType == typeof(IComponentNotify))
            return this;

        var service = base.GetService(serviceType, isRequired);
        if (service == null)
            return null;

        // IMPORTANT: IT IS ASSUMED THAT NEITHER IEasyUAClient NOR ANY IMPLICIT OPERATION
        // CAN BE USED RE-ENTRANTLY FROM WITHIN A NOTIFICATION EVENT, ESPECIALLY A DATA CHANGE NOTIFICATION EVENT.
        return AttributeBasedTransformedInterfaceFactory.Instance.Create(
            serviceType,
            new[] { serviceType },
            typeof(IComponentNotify), service, _notifyingWidget, this) ?? service;
    }

    [SuppressMessage("Usage", "AV1564:Property, indexer or event uses optional parameter", Justification = "Protected, internal")]
    protected override void InvokeEventingFailureEventHandler(FailureEventHandler? eventingFailureEventHandler, FailureEventArgs failureEventArgs)
    {
        // A null handler is passed on as null rather than wrapped; a non-null one is adapted to
        // EventHandler<T> through its Invoke method so the widget can raise it.
        _notifyingWidget.Raise(
            eventingFailureEventHandler != null ? new EventHandler<FailureEventArgs>(eventingFailureEventHandler.Invoke) : null,
            failureEventArgs);
    }

    protected override void InvokeDataChangeNotificationEventHandler(
        EasyUADataChangeNotificationEventHandler? dataChangeNotificationEventHandler, EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
    {
        // Same null-or-adapt step as for failures, applied to data change handlers.
        _notifyingWidget.Raise(
            dataChangeNotificationEventHandler != null ? new EventHandler<EasyUADataChangeNotificationEventArgs>(dataChangeNotificationEventHandler.Invoke) : null,
            dataChangeNotificationEventArgs);
    }

    protected override void InvokeEventNotificationEventHandler(EasyUAEventNotificationEventHandler? eventNotificationEventHandler,
        EasyUAEventNotificationEventArgs eventNotificationEventArgs)
    {
        _notifyingWidget.Raise(
            eventNotificationEventHandler != null ? new EventHandler<EasyUAEventNotificationEventArgs>(eventNotificationEventHandler.Invoke) : null,
            eventNotificationEventArgs);
    }

    #endregion
}

#endregion
}
