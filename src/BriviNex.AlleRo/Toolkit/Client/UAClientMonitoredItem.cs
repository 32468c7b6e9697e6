using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Engine;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

internal class UAClientMonitoredItem : UAClientMonitoredItemBase
{
    /// <summary>
    /// The field for last SDK data value.
    /// </summary>
    [CanBeNull]
    private DataValue _sdkLastDataValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="UAClientMonitoredItem" /> class.
    /// </summary>
    /// <param name="monitoringEntry">Entry for monitoring parameters.</param>
    public UAClientMonitoredItem([NotNull] UAMonitoringEntry monitoringEntry)
        : base(Check.PassThroughNonNull(monitoringEntry, nameof(monitoringEntry)))
    {
    }

    /// <summary>
    /// Makes the field result dictionary.
    /// </summary>
    /// <returns>The <see cref="UAFieldResultDictionary"/> instance.</returns>
    [ElementsNotNull, NotNull]
    private static UAFieldResultDictionary MakeFieldResultDictionary(
        [NotNull] UAClientSession clientSession,
        [NotNull] UAEventFilter effectiveEventFilter,
        [ItemNotNull, NotNull] OperationResult[] selectClauseResultArray,
        [NotNull] EventFieldList sdkEventFieldList)
    {
        // Prepare
        UAClientSessionConverter converter = clientSession.Converter;
        // The select clauses are walked in parallel with selectClauseResultArray, so that array
        // must hold at least one result per clause, in the same order.
        UAAttributeFieldCollection uaSelectClauses = effectiveEventFilter.SelectClauses;

        // Constant exceptions
        System.Exception? _eventFieldListMissingException = null;
        // Each of these exceptions is created lazily at most once per call and shared by every
        // clause it applies to.
        System.Exception? _eventFieldCountMismatchException = null;

        // Main
        VariantCollection sdkEventFields = (VariantCollection)sdkEventFieldList.EventFields;
        UAFieldResultDictionary result = new();
        {
            // index counts only clauses that succeeded, while selectClauseIndex counts every
            // clause: failed clauses are left out of the filter sent, so the server returns fields
            // for the succeeded ones only.
            int index = 0;
            int succeededCount = selectClauseResultArray.Count(clauseResult => clauseResult.Succeeded);
            int selectClauseIndex = 0;
            foreach (var uaSelectClause in uaSelectClauses)
            {
                var operationResult = selectClauseResultArray[selectClauseIndex];
                selectClauseIndex++;
                if (!operationResult.Succeeded)
                {
                    // A failed select clause carries the operation result as its value, and no
                    // event field is consumed for it.
                    result[uaSelectClause] = new ValueResult(operationResult);
                }
                else
                {
                    System.Exception conversionException;
                    // Diagnostics collection
                    ExceptionCollection diagnosticsCollection = new(operationResult.Diagnostics);
                    // Set up the value
                    object? convertedValue = null;
                    if (sdkEventFields == null)
                    {
                        // Event field list missing
                        _eventFieldListMissingException ??= UAEngineException.Create(8503);
                        // A missing field list is reported on each succeeded clause and does not
                        // fail the whole event.
                        conversionException = _eventFieldListMissingException;
                    }
                    else if (sdkEventFields.Count != succeededCount)
                    {
                        // Event field count mismatch
                        _eventFieldCountMismatchException ??= UAEngineException.Create(8504, null, sdkEventFields.Count, succeededCount);
                        // On a count mismatch no field is read, so a short server list cannot be
                        // indexed past its end.
                        conversionException = _eventFieldCountMismatchException;
                    }
                    else
                    {
                        // Get the SDK variant
                        Variant sdkVariant = sdkEventFields[index];
                        // Convert, save the exceptions as diagnostics
                        conversionException = converter
                            .MakeValueFromSdkVariant(sdkVariant, uaSelectClause.Operand.AttributeId, out convertedValue, out var convertDiagnostics);
                        // Conversion diagnostics are appended after the select clause's own
                        // diagnostics.
                        diagnosticsCollection.AddRange(convertDiagnostics);
                    }
                    // Save the value
                    var valueResult = new ValueResult
                    {
                        State = uaSelectClause.State,
                        Exception = conversionException,
                        Value = convertedValue,
                        Diagnostics = diagnosticsCollection,
                    };
                    // Every select clause gets exactly one entry, whether it succeeded or failed.
                    result[uaSelectClause] = valueResult;
                    // Increment the index
                    index++;
                }
            }
        }
        // The dictionary holds one entry per select clause.
        return result;
    }

    /// <summary>
    /// Gets or sets the user-specific callback object.
    /// </summary>
    /// <value>The user-specific callback object..</value>
    [CanBeNull]
    public object? State { get; set; }

    /// <summary>
    /// Called when the value of the <see cref="UAMonitoredItemBase.Operative" /> property changes.
    /// </summary>
    /// <param name="oldValue">Boolean value representing the old value of the property.</param>
    protected override void OnOperativeChange(bool oldValue)
    {
        // The base runs first, so Operative already holds the new value here.
        base.OnOperativeChange(oldValue);

        // Initial event
        if (Operative && MonitoringEntry.MonitoringParameters.EventFilter != null)
        {
            // When the item becomes operative, an event item sends an initial notification with no
            // exception and no field list, so that subscribers see a first notification.
            SendEventNotification(null, null);
        }
    }

    /// <summary>
    /// Called when the value of the <see cref="UAMonitoredItemBase.MonitoredItemException" /> property changes.
    /// </summary>
    /// <param name="oldValue">Exception string value representing the old value of the property.</param>
    protected override void OnMonitoredItemExceptionChange(System.Exception? oldValue)
    {
        base.OnMonitoredItemExceptionChange(oldValue);

        // Send notification
        if (MonitoredItemException != null)
        {
            // Only a transition into the error state notifies; clearing the exception sends
            // nothing.
            SendExceptionNotification(MonitoredItemException);
        }
    }

    /// <summary>
    /// Notification handler.
    /// </summary>
    /// <param name="sdkMonitoredItem">The SDK monitored item.</param>
    /// <param name="sdkMonitoredItemNotificationEventArgs">The SDK monitored item notification event arguments.</param>
    protected override void OnSdkNotification([NotNull] Opc.Ua.Client.MonitoredItem sdkMonitoredItem,
        [NotNull] Opc.Ua.Client.MonitoredItemNotificationEventArgs sdkMonitoredItemNotificationEventArgs)
    {
        base.OnSdkNotification(sdkMonitoredItem, sdkMonitoredItemNotificationEventArgs);

        if (MonitoredItemException != null)
        {
            // While an exception is set, server notifications are dropped, so only the exception
            // notification is delivered.
            return; // Ignore events altogether, since we are in the error state
        }

        // Check what type of event this is
        var notificationValue = sdkMonitoredItemNotificationEventArgs.NotificationValue;
        if (notificationValue is MonitoredItemNotification sdkMonitoredItemNotification)
        {
            // Notification
            SendDataChangeNotification(null, sdkMonitoredItemNotification);
        }
        else if (notificationValue is EventFieldList sdkEventFieldList)
        {
            // Event
            SendEventNotification(null, sdkEventFieldList);
        }
        else
        {
            // Notification kinds other than data changes and events are ignored without any
            // notification.
            return; // UNKNOWN kind of event
        }
    }

    /// <summary>
    /// Sends the exception notification.
    /// </summary>
    internal void SendExceptionNotification([NotNull] System.Exception exception)
    {
        if (MonitoringEntry.MonitoringParameters.EventFilter != null)
        {
            // The item kind is decided by whether an event filter is present, so the exception
            // goes out as the same kind of notification the item normally sends.
            SendEventNotification(exception, null);
        }
        else
        {
            SendDataChangeNotification(exception, null);
        }
    }

    /// <summary>
    /// Determines whether oversampling may be occurring.
    /// </summary>
    /// <returns><c>true</c> if oversampling may be occurring; <c>false</c> otherwise.</returns>
    private bool IsOversampling()
    {
        // This always returns false, so an overflow status always adds the 8501 exception.
        return false;
    }

    /// <summary>
    /// Sends a notification with the specified consequences.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="sdkMonitoredItemNotification">The value.</param>
    private void SendDataChangeNotification([CanBeNull] System.Exception? exception, [CanBeNull] MonitoredItemNotification? sdkMonitoredItemNotification)
    {
        // Initial context
        UAClientSubscription? clientSubscription = ClientSubscription;
        if (clientSubscription == null)
        {
            // A missing subscription or session means no notification is sent, rather than an
            // error being raised.
            return; // Monitored item is being stopped
        }
        UAClientSession? clientSession = clientSubscription.ClientSession;
        if (clientSession == null)
        {
            return; // Subscription is being stopped or removed
        }
        // When the session has no converter, the memory converter is used instead.
        UAConverter converter = (UAConverter)clientSession.Converter ?? UAMemoryConverter.Instance;

        UAAttributeData? attributeData = null;
        List<System.Exception>? conversionExceptions = null;
        // On the exception path, both attribute data and conversionExceptions stay null.
        if (exception == null)
        {
            // Prepare the core
            DataValue? sdkDataValue = sdkMonitoredItemNotification.Value;

            // Remember the current SDK data value, before possibly modifying it or otherwise manipulating
            var savedLastSdkDataValue = _sdkLastDataValue;
            // The last value is recorded before the checks below, so a notification dropped for
            // going back in time still becomes the reference for the next comparison.
            _sdkLastDataValue = sdkDataValue;

            // Exceptions to return as part of the data value, later
            System.Collections.Generic.List<System.Exception> valueExceptions = new();

            if (sdkDataValue != null)
            {
                // Without sanitizing, timestamp problems are only logged and the value passes
                // through unchanged.
                var sanitizeNotificationDataValue = ClientMonitoredItemParameters.SanitizeNotificationDataValue;

                if (sdkDataValue.StatusCode.Overflow)
                {
                    if (! IsOversampling())
                    {
                        valueExceptions.Add(UAEngineException.Create(8501));
                    }
                }

                System.DateTime localUtcNow = System.DateTime.UtcNow;
                // Timestamps more than 23 hours ahead of local UTC count as too far ahead. 23 × 60
                // × 60 × 1000 = 82,800,000 ms. This tolerance absorbs clock and time-zone offsets.
                System.DateTime upperBound = localUtcNow.AddMilliseconds(23 * 60 * 60 * 1000);
                if (sdkDataValue.ServerTimestamp > upperBound)
                {
                    if (sanitizeNotificationDataValue)
                    {
                        // Sanitizing overwrites the status code of the SDK value object itself.
                        sdkDataValue.StatusCode = StatusCodes.BadInvalidTimestamp;
                    }
                    // The counter is per session, so only the first occurrence in a session is
                    // logged.
                    if (clientSession.Counters.Increment("MonitoredItemNotificationServerTimestampAhead") <= 1)
                    {
                        EngineEventSource?.MonitoredItemNotificationServerTimestampAhead(clientSession.EndpointDescriptor.ToString(), sdkMonitoredItemNotification.ClientHandle, sdkDataValue.ServerTimestamp, localUtcNow);
                    }
                }

                if (sdkDataValue.SourceTimestamp > upperBound)
                {
                    if (sanitizeNotificationDataValue)
                    {
                        sdkDataValue.StatusCode = StatusCodes.BadInvalidTimestamp;
                    }
                    if (clientSession.Counters.Increment("MonitoredItemNotificationSourceTimestampAhead") <= 1)
                    {
                        EngineEventSource?.MonitoredItemNotificationSourceTimestampAhead(clientSession.EndpointDescriptor.ToString(), sdkMonitoredItemNotification.ClientHandle, sdkDataValue.SourceTimestamp, localUtcNow);
                    }
                }

                if (savedLastSdkDataValue != null)
                {
                    if (sdkDataValue.ServerTimestamp < savedLastSdkDataValue.ServerTimestamp)
                    {
                        if (sanitizeNotificationDataValue)
                        {
                            // When sanitizing, a value older than the previous one is dropped
                            // without any notification.
                            return;
                        }
                    }
                    if (sdkDataValue.SourceTimestamp < savedLastSdkDataValue.SourceTimestamp)
                    {
                        if (sanitizeNotificationDataValue)
                        {
                            return;
                        }
                    }
                }
            }

            // Convert
            exception = converter.MakeAttributeData(sdkDataValue, TimestampsToReturn.Both, MonitoringEntry.AttributeId, out attributeData, out conversionExceptions);
            // The value exceptions, such as an overflow, are added only when conversion succeeded.
            if (exception == null)
            {
                // This assumes conversionExceptions is not null whenever MakeAttributeData returns
                // no exception.
                conversionExceptions.AddRange(valueExceptions);
            }
        }

        // Do the usual job
        clientSubscription.OnDataChangeNotification(this, exception, attributeData, conversionExceptions);
    }

    /// <summary>
    /// Sends an event notification with the specified consequences.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="sdkEventFieldList">The SDK event field list.</param>
    private void SendEventNotification([CanBeNull] System.Exception? exception, [CanBeNull] EventFieldList? sdkEventFieldList)
    {
        // Initial context
        UAClientSubscription? clientSubscription = ClientSubscription;
        if (clientSubscription == null)
        {
            return; // Monitored item is being stopped
        }
        UAClientSession? clientSession = clientSubscription.ClientSession;
        if (clientSession == null)
        {
            return; // Subscription is being stopped or removed
        }

        // Prepare "Call" parameters
        UAEventData? eventData = null;
        System.Collections.Generic.List<System.Exception> conversionExceptions = new();
        // Prepare for conversion
        UAEventFilter? effectiveEventFilter = null;
        if (exception == null)
        {
            if (MonitoringEntry.MonitoringParameters.EventFilter == null)
            {
                // A missing event filter becomes an exception. The effective filter is still read,
                // so that event data can be built if the filter exists.
                exception = UAEngineException.Create(8502);
            }
            effectiveEventFilter = MonitoringEntry.EffectiveEventFilter;
        }
        // Convert
        if (effectiveEventFilter != null && sdkEventFieldList != null)
        {
            var operationResultArray = SelectClauseResultArray;
            eventData = new UAEventData(MakeFieldResultDictionary(clientSession, effectiveEventFilter, operationResultArray, sdkEventFieldList));
        }

        // Do the usual job
        clientSubscription.OnEventNotification(this, exception, eventData, conversionExceptions);
    }
}
