using System;
using System.Collections.Generic;
using System.Linq;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Discovery;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Extensions;
using Opc.Ua;

/// <summary>
/// Provides functionality for discovery and meta-data PubSub providers.
/// </summary>
internal class PubSubDiscoveryAndMetaDataProvider : IDiscoveryProvider, IDiscoverySink, IMetaDataProvider, IMetaDataSink
{
    /// <summary>
    /// Default value for the <see cref="MinorVersionCapacity"/> property.
    /// </summary>
    public const int DefaultMinorVersionCapacity = 10;

    [NotNull]
    private readonly Dictionary<PubSubPublisherKey, ApplicationDescriptionRecord> _publisherApplicationDescriptionRecordDictionary =
        new();

    [NotNull]
    private readonly Dictionary<PubSubPublisherKey, PubSubConnectionRecord> _publisherPubSubConnectionRecordDictionary =
        new();

    [NotNull]
    private readonly Dictionary<PubSubPublisherKey, PubSubStateRecord> _publisherPubSubStateRecordDictionary =
        new();

    [NotNull]
    private readonly Dictionary<PubSubPublisherKey, ServerEndpointsRecord> _publisherServerEndpointsRecordDictionary =
        new();

    [NotNull]
    private readonly Dictionary<PubSubPublisherKey, TimerRecord> _publisherStatusTimerRecordDictionary =
        new();

    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<PubSubDataSetWriterKey, SortedList<uint, DataSetMetaDataType>> _dataSetMetaDataSortedListDictionary =
        new();

    [NotNull]
    private readonly Dictionary<PubSubDataSetWriterKey, StatusCodeRecord> _dataSetMetaDataStatusCodeRecordDictionary =
        new();

    private int _minorVersionCapacity = DefaultMinorVersionCapacity;

    [NotNull]
    private readonly Dictionary<PubSubConnectionDataType, OperationResultRecord> _errorRecordDictionary =
        new(PubSubConnectionDataTypeConnectionOnlyEqualityComparer.Default);

    [NotNull]
    private readonly object _serialize = new();

    public PubSubDiscoveryAndMetaDataProvider([NotNull] ITiming timing, [NotNull] ISystemClock systemClock, [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader)
    {
        DataTypeSchemaHeader = dataTypeSchemaHeader;
        SystemClock = systemClock;
        Timing = timing;
    }

    [NotNull]
    private static Exception CreateDataSetMetadataException(
        [NotNull] string baseMessage,
        [NotNull] string baseErrorId,
        StatusCodeRecord statusCodeRecord,
        OperationResultRecord errorRecord,
        [NotNull] PubSubDataSetWriterKey dataSetWriterKey)
    {
        var message = baseMessage + " " + FormatDataSetWriterKey(dataSetWriterKey);

        // The number ends up in the error Id, so callers can tell which extra information was
        // appended: 1 for none, 2 for the publisher status code, 3 for the discovery error.
        var diagnosticInfoNumber = 1; // No diagnostic information found so far.
        // A status code that arrived after the last discovery error is the more recent explanation
        // and wins; a default error record has tick 0 and is then never reported.
        if (statusCodeRecord.TickReceived > errorRecord.Tick)
        {
            message += " " + FormatStatusCodeRecord(statusCodeRecord);
            diagnosticInfoNumber = 2;
        }
        else if (errorRecord.Tick != 0)
        {
            message += " " + FormatErrorRecord(errorRecord);
            diagnosticInfoNumber = 3;
        }

        // Example: base Id "X" with a status code appended gives the error Id "X\2".
        var errorId = FormattableString.Invariant($"{baseErrorId}\\{diagnosticInfoNumber}");
        return new CustomException(message).SetErrorId(errorId);
    }

    /// <summary>
    /// Finds a matching meta-data using the given configuration version data selection.
    /// </summary>
    /// <param name="dataSetMetaDataSortedList">The sorted list of dataset meta-data to search in.</param>
    /// <param name="configurationVersionDataSelector">The configuration version data selector.</param>
    /// <param name="preferMoreFields">Signifies whether to prefer a newer metadata that has more fields than older one.</param>
    [CanBeNull]
    private static DataSetMetaDataType FindDataSetMetaData(
        [ElementsNotNull] [NotNull] SortedList<uint, DataSetMetaDataType> dataSetMetaDataSortedList,
        ConfigurationVersionDataSelector configurationVersionDataSelector,
        bool preferMoreFields)
    {
        if (dataSetMetaDataSortedList.Count == 0)
        {
            return null;
        }

        var minimumMinorVersionAllowed = configurationVersionDataSelector.MinimumMinorVersionAllowed;
        var maximumMinorVersionAllowed = configurationVersionDataSelector.MaximumMinorVersionAllowed;

        // Both bounds come from the same binary search over the minor-version keys; the lower
        // index already points at the first version not below the minimum, while the upper index
        // is adjusted next.
        var firstInclusiveIndex = dataSetMetaDataSortedList.BinarySearchIndex(minimumMinorVersionAllowed);
        var lastInclusiveIndex = dataSetMetaDataSortedList.BinarySearchIndex(maximumMinorVersionAllowed);

        // If a match was not found at 'lastIndex' (which means outside of elements or in a "gap" between elements), try one index lower if possible.
        if (lastInclusiveIndex >= dataSetMetaDataSortedList.Count || dataSetMetaDataSortedList.Comparer.Compare(maximumMinorVersionAllowed, dataSetMetaDataSortedList.Values[lastInclusiveIndex].ConfigurationVersion.MinorVersion) < 0)
        {
            lastInclusiveIndex--;
        }

        // Skip and Take keep ascending minor-version order, so a negative count from an empty
        // range yields no candidates. Example: keys 3, 5, 8 with allowed range 4..7 give first
        // index 1, last index 1, and only version 5.
        IEnumerable<DataSetMetaDataType> orderedCandidates = dataSetMetaDataSortedList.Values
            .Skip(firstInclusiveIndex).Take(lastInclusiveIndex - firstInclusiveIndex + 1);

        // A major version equal to UInt32.MinValue means any major version is accepted; otherwise
        // candidates with a different major version are dropped, which can leave none and produce
        // null.
        if (configurationVersionDataSelector.MajorVersion != UInt32.MinValue)
        {
            orderedCandidates = orderedCandidates.Where(data => data.ConfigurationVersion.MajorVersion == configurationVersionDataSelector.MajorVersion);
        }

        // The list is ordered by minor version, so the last candidate is the newest allowed
        // version and the first is the oldest.
        return preferMoreFields ? orderedCandidates.LastOrDefault() : orderedCandidates.FirstOrDefault();
    }

    [NotNull]
    private static string FormatDataSetWriterKey([NotNull] PubSubDataSetWriterKey dataSetWriterKey)
    {
        var parameters = new List<string>();
        parameters.Add("PubSub connection name: '" + dataSetWriterKey.PubSubConnectionData.Name + "'");
        parameters.Add("publisher Id: " + UAPubSubUtilities.FormatInternalPublisherId(dataSetWriterKey.PublisherId));
        if (dataSetWriterKey.DataSetWriterId != default)
        {
            parameters.Add($"dataset writer Id: {dataSetWriterKey.DataSetWriterId}");
        }
        if (dataSetWriterKey.DataSetWriterName != null)
        {
            parameters.Add("dataset writer name: '" + dataSetWriterKey.DataSetWriterName + "'");
        }

        return String.Join(", ", parameters) + '.';
    }

    [NotNull]
    private static string FormatErrorRecord(OperationResultRecord errorRecord)
    {
        return $"Discovery error from tick {errorRecord.Tick}, time {errorRecord.DateTimeOffset}: {errorRecord.OperationResult.ErrorMessage}";
    }

    [NotNull]
    private static string FormatStatusCodeRecord(StatusCodeRecord statusCodeRecord)
    {
        var statusCode = statusCodeRecord.StatusCode;
        var uaStatusCode = UAStatusCode.FromInt64((long) statusCode.Code);
        return $"Publisher status code: {uaStatusCode}, tick received: {statusCodeRecord.TickReceived}, time received: {statusCodeRecord.DateTimeOffsetReceived}.";
    }

    /// <summary>
    /// The number of historized minor versions to keep in memory.
    /// </summary>
    /// <remarks>Defaults to: <see cref="DefaultMinorVersionCapacity"/>.</remarks>
    public int MinorVersionCapacity { get => _minorVersionCapacity; set => _minorVersionCapacity = value; }

    /// <inheritdoc />
    public IReadOnlyList<PublisherStateChangedEventArgs> GetConnectionPublisherStateNotOperationalEventArgsList(PubSubConnectionDataType pubSubConnectionData)
    {
        var result = new List<PublisherStateChangedEventArgs>();
        lock (_serialize)
        {
            foreach (var entry in _publisherPubSubStateRecordDictionary)
            {
                var key = entry.Key;
                var value = entry.Value;

                var publisherPubSubConnectionData = key.PubSubConnectionData;
                if (value.PubSubState != PubSubState.Operational && PubSubConnectionDataTypeConnectionOnlyEqualityComparer.Default.Equals(publisherPubSubConnectionData, pubSubConnectionData))
                {
                    var publisherStateChangedEventArgs = new PublisherStateChangedEventArgs(pubSubConnectionData, key.PublisherId,
                        value.PubSubState, value.Timestamp, value.MessageMappingName);

                    result.Add(publisherStateChangedEventArgs);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Occurs when the state of a publisher changes.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<PublisherStateChangedEventArgs> PublisherStateChanged;

    public void OnApplicationDescription(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        PubSubConnectionDataType pubSubConnectionData, object publisherId, DateTime timestamp,
        ApplicationDescription applicationDescription, StringCollection applicationCapabilities)
    {
        var publisherKey = new PubSubPublisherKey(pubSubConnectionData, publisherId);
        lock (_serialize)
        {
            _publisherApplicationDescriptionRecordDictionary[publisherKey] = new ApplicationDescriptionRecord(tickReceived, dateTimeOffsetReceived,
                timestamp, applicationDescription, applicationCapabilities);
        }
    }

    public void OnDataSetWriterConfiguration(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        PubSubConnectionDataType pubSubConnectionData,
        object publisherId,  UInt16 dataSetWriterId,
        WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData, StatusCode statusCode)
    {
    }

    public void OnPubSubConnection(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        PubSubConnectionDataType pubSubConnectionData, object publisherId,
        PubSubConnectionDataType announcedPubSubConnectionData)
    {
        var publisherKey = new PubSubPublisherKey(pubSubConnectionData, publisherId);
        lock (_serialize)
        {
            _publisherPubSubConnectionRecordDictionary[publisherKey] = new PubSubConnectionRecord(tickReceived, dateTimeOffsetReceived,
                announcedPubSubConnectionData);
        }
    }

    public void OnServerEndpoints(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        PubSubConnectionDataType pubSubConnectionData, object publisherId,
        EndpointDescriptionCollection endpoints, StatusCode statusCode)
    {
        var publisherKey = new PubSubPublisherKey(pubSubConnectionData, publisherId);
        lock (_serialize)
        {
            _publisherServerEndpointsRecordDictionary[publisherKey] =
                new ServerEndpointsRecord(tickReceived, dateTimeOffsetReceived,
                    endpoints, statusCode);
        }
    }

    public void OnStatus(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        PubSubConnectionDataType pubSubConnectionData, object publisherId,
        DateTime timestamp, bool isCyclic, PubSubState pubSubState, DateTime nextReportTime,
        string messageMappingName)
    {
        var publisherKey = new PubSubPublisherKey(pubSubConnectionData, publisherId);
        lock (_serialize)
        {
            var fallbackClockUsed = false;

            // A cyclic publisher's own timestamp is kept unless the connection's custom properties
            // ask for local times; a missing timestamp is DateTime.MinValue and is replaced by our
            // UTC clock.
            if (!isCyclic || GetFillInCyclicTimestamps(publisherKey))
            {
                // Publisher is not cyclic, or according to configuration we want to fill-in our own times.
                if (timestamp == DateTime.MinValue)
                {
                    timestamp = DateTime.SpecifyKind(SystemClock.UtcNow.DateTime, DateTimeKind.Utc);
                    fallbackClockUsed = true;
                }
            }

            SetPublisherPubSubState(publisherKey, tickReceived, dateTimeOffsetReceived, timestamp, isCyclic,
                pubSubState, nextReportTime, messageMappingName);

            // Set/clear timer that will check timeouts.
            long timeout = -1;
            // Timestamp can still be DateTime.MinValue here when a cyclic publisher sent none and
            // fill-in is off; no timeout is computed then and any running timer is cleared.
            if (isCyclic && (timestamp != DateTime.MinValue))
            {
                // Timeout in milliseconds.
                var delta = ( nextReportTime.Ticks - timestamp.Ticks ) / 10000;
                // A next report time earlier than the timestamp leaves timeout at -1, which clears
                // the timer instead of scheduling a failure.
                if (delta >= 0)
                {
                    // So far the timeout is expressed as the time when the next status message should have arrived if the publisher clock was perfectly aligned with ours, including that of network times.
                    if (fallbackClockUsed)
                    {
                        // Let's compensate for the maximum allowed clock difference due to both allowed skew of the monitor as well and due to uncompensated clock skew of our clock compared to absolute time.
                        delta += GetPublisherClockAheadIncrease(publisherKey);
                    }

                    // Let's compensate for the userland overall time slippage, which may result in our timer to be raised significantly later that when it is due, because every gen2 GC (possibly lasting seconds etc.) may discard the timer.
                    timeout = delta + GetPublisherStatusTimeoutIncrease(publisherKey);
                }
            }

            // Every status message resets or clears the timer, so the timer fires only when no
            // further status arrives before the due time.
            SetPublisherStatusErrorTimer(publisherKey, timeout, messageMappingName);
        }
    }

    public void OnError(long tick, DateTimeOffset dateTimeOffset,
        OperationResult operationResult, PubSubConnectionDataType pubSubConnectionData,
        PubSubLocators pubSubLocators)
    {
        lock (_serialize)
        {
            _errorRecordDictionary[pubSubConnectionData] = new OperationResultRecord(tick, dateTimeOffset, operationResult);
        }
    }

    public void OnDataSetMetaData(PubSubConnectionDataType pubSubConnectionData, MetaDataNotification metaDataNotification)
    {
        var dataMetaData = metaDataNotification.DataSetMetaData;
        lock (_serialize)
        {
            // Record the error (possibly, successful) information.
            var dataSetWriterKey = new PubSubDataSetWriterKey(pubSubConnectionData, metaDataNotification.PublisherId, metaDataNotification.WriterGroupName, metaDataNotification.DataSetWriterId, metaDataNotification.DataSetWriterName);
            // The status code is stored even when the notification carries no metadata, so later
            // lookups can report why metadata is absent.
            _dataSetMetaDataStatusCodeRecordDictionary[dataSetWriterKey] = new StatusCodeRecord(metaDataNotification.TickReceived, metaDataNotification.DateTimeOffsetReceived, metaDataNotification.StatusCode);

            if (dataMetaData != null)
            {
                // Find the list if exists, otherwise create a new one.
                if (!_dataSetMetaDataSortedListDictionary.TryGetValue(dataSetWriterKey, out var dataSetMetaDataSortedList))
                {
                    dataSetMetaDataSortedList = new SortedList<uint, DataSetMetaDataType>();
                    _dataSetMetaDataSortedListDictionary.AddNew(dataSetWriterKey, dataSetMetaDataSortedList);
                }

                // Add or overwrite core metadata record so far found for the dataset writer.
                dataSetMetaDataSortedList[dataMetaData.ConfigurationVersion?.MinorVersion ?? UInt32.MinValue] = dataMetaData;
                // Index 0 holds the lowest minor version, so trimming drops the oldest versions
                // first. A capacity of zero or less removes the entry just added, and lowering the
                // capacity takes effect only on the next notification.
                while (dataSetMetaDataSortedList.Count > this.MinorVersionCapacity)
                {
                    dataSetMetaDataSortedList.RemoveAt(0);
                }
            }
        }
    }

    /// <inheritdoc />
    public ValueResult<DataSetMetaDataType> GetDataSetMetaData(PubSubConnectionDataType pubSubConnectionData,
        PubSubLocators pubSubLocators, Guid dataSetClassId,
        ConfigurationVersionDataSelector configurationVersionDataSelector,
        bool preferMoreFields)
    {
        // The discovery provider cannot operate without PublisherId.
        if (pubSubLocators.PublisherId == null)
        {
            return ValueResult.Failure<DataSetMetaDataType>(new CustomException("The OPC UA PubSub discovery provider cannot provide DataSetMetaData on PubSub connection '"
                + pubSubConnectionData.Name + "' when publisher Id is not given.").SetErrorId("BriviNex.{6A76C753}"));
        }

        lock (_serialize)
        {
            var dataSetWriterKey = new PubSubDataSetWriterKey(pubSubConnectionData, pubSubLocators.PublisherId, pubSubLocators.WriterGroupName, pubSubLocators.DataSetWriterId, pubSubLocators.DataSetWriterName);
            // Both lookups may miss; the default records then have tick 0, which the exception
            // builder treats as no extra information.
            _dataSetMetaDataStatusCodeRecordDictionary.TryGetValue(dataSetWriterKey, out var statusCodeRecord);
            _errorRecordDictionary.TryGetValue(pubSubConnectionData, out var errorRecord);

            // The discovery provider cannot operate without an initially existing dataset meta-data list for the given key, whether loaded from a file or from a successful discovery.
            var matchingDataSetWriterKey = new PubSubDataSetWriterKey(pubSubConnectionData, pubSubLocators.PublisherId, pubSubLocators.WriterGroupName, pubSubLocators.DataSetWriterId, pubSubLocators.DataSetWriterName);
            // The search may fall back to wildcard key matching, so an unambiguous partial locator
            // can still find a list.
            var listResult = this.FindDataSetMetaDataSortedList(matchingDataSetWriterKey, out var dataSetMetaDataSortedList);
            // A bool? compared to false is true only for false, so the null case of multiple
            // matches reaches the next check.
            if (listResult == false)
            {
                var exception = CreateDataSetMetadataException("The OPC UA PubSub discovery provider has no DataSetMetaData information for the dataset.", "BriviNex.{59D1C1E4}", statusCodeRecord, errorRecord, matchingDataSetWriterKey);
                // The class Id is added only as a detail here; the empty Guid means no class Id
                // was requested.
                if (dataSetClassId != Guid.Empty)
                {
                    exception.AddDetail($"Dataset class ID: {dataSetClassId}.");
                }
                return ValueResult.Failure<DataSetMetaDataType>(exception);
            }

            if (!listResult.HasValue)
            {
                return ValueResult.Failure<DataSetMetaDataType>(CreateDataSetMetadataException("The OPC UA PubSub discovery provider found multiple matching DataSetMetaData information for the dataset.", "BriviNex.{6EE6F032}", statusCodeRecord, errorRecord, matchingDataSetWriterKey));
            }

            var dataSetMetaData = FindDataSetMetaData(dataSetMetaDataSortedList, configurationVersionDataSelector, preferMoreFields);
            if (dataSetMetaData == null)
            {
                return ValueResult.Failure<DataSetMetaDataType>(CreateDataSetMetadataException($"The OPC UA PubSub discovery provider has no DataSetMetaData for the requested version of the dataset: {configurationVersionDataSelector}.", "BriviNex.{6A68AD52}", statusCodeRecord, errorRecord, matchingDataSetWriterKey));
            }

            // Provide additional checking - verify that the meta-data returned indeed has the requested dataset class Id.
            if (dataSetClassId != Guid.Empty && dataSetMetaData.DataSetClassId != dataSetClassId)
            {
                return ValueResult.Failure<DataSetMetaDataType>(new CustomException($"The dataset class Id ({dataSetMetaData.DataSetClassId}) in the DataSetMetaData kept by the OPC UA PubSub discovery provider differs from the requested dataset class Id ({dataSetClassId}); {configurationVersionDataSelector}" + FormatDataSetWriterKey(matchingDataSetWriterKey)).SetErrorId("BriviNex.{E6E239F0}"));
            }

            return ValueResult.Success(dataSetMetaData);
        }
    }

    [NotNull] protected DataTypeSchemaHeader DataTypeSchemaHeader { get; }

    [NotNull] protected ISystemClock SystemClock { get; }

    [NotNull] protected ITiming Timing { get; }

    protected PubSubState GetPublisherState([NotNull] PubSubConnectionDataType pubSubConnectionData, [NotNull] object publisherId)
    {
        var publisherKey = new PubSubPublisherKey(pubSubConnectionData, publisherId);
        var publisherStateReceived = _publisherPubSubStateRecordDictionary.TryGetValue(publisherKey, out var publisherStateRecord);
        if (!publisherStateReceived)
        {
            // No state has been received for the publisher yet.
            return unchecked((PubSubState)(-1));
        }

        return publisherStateRecord.PubSubState;
    }

    protected virtual void OnPublisherStateChanged([NotNull] PubSubPublisherKey publisherKey, PubSubState oldValue, DateTime timestamp, [NotNull] string messageMappingName)
    {
        // The state is read back from the dictionary, so this must run after the new record is
        // stored; oldValue is not used for the event.
        var pubSubState = this.GetPublisherState(publisherKey.PubSubConnectionData, publisherKey.PublisherId);
        var eventArgs = new PublisherStateChangedEventArgs(publisherKey.PubSubConnectionData, publisherKey.PublisherId,
            pubSubState, timestamp, messageMappingName);
        // The handler runs inside the lock held by the caller, so a handler that blocks also
        // blocks every other call on this provider.
        PublisherStateChanged?.Invoke(this, eventArgs);
    }

    /// <summary>
    /// Returns the existing <see cref="DataSetMetaDataType"/> (if exists), searching it using the several fallback "wildcard" cases.
    /// </summary>
    /// <returns><c>true</c> if a match was found. <c>null</c> if multiple matches were found. <c>false</c> if no match was found.</returns>
    private bool? FindDataSetMetaDataSortedList([NotNull] PubSubDataSetWriterKey dataSetWriterKey, [CanBeNull, ElementsNotNull] out SortedList<uint, DataSetMetaDataType> sortedList)
    {
        // Try the exact match first (this should be the common case.)
        if (_dataSetMetaDataSortedListDictionary.TryGetValue(dataSetWriterKey, out sortedList))
        {
            return true;
        }

        // No direct match find - let's use the wildcard match. Even though we are using foreach on a dictionary, this is no longer the common case.
        foreach (var entry in _dataSetMetaDataSortedListDictionary)
        {
            // Match is called on the requested key with each stored key, so the wildcard rules are
            // decided by the requested key.
            if (dataSetWriterKey.Match(entry.Key))
            {
                // A second match makes the result ambiguous; the out list is left set to the first
                // match, but callers must not use it.
                if (sortedList != null)
                {
                    // Multiple matches found.
                    return null;
                }
                sortedList = entry.Value;
            }
        }

        // Returns true if match found, false otherwise.
        return sortedList != null;
    }

    private bool GetFillInCyclicTimestamps([NotNull] PubSubPublisherKey publisherKey)
    {
        // Finds the custom data in PubSubConnectionData that indicates how to handle timestamps on cyclic publishers.
        var toolkitPubSubConnectionDataCustomProperties = Check.PassThroughNonNull(publisherKey, nameof(publisherKey)).PubSubConnectionData
            .GetToolkitPubSubConnectionDataCustomProperties(DataTypeSchemaHeader);
        return toolkitPubSubConnectionDataCustomProperties.FillInCyclicTimestamps;
    }

    private long GetPublisherClockAheadIncrease([NotNull] PubSubPublisherKey publisherKey)
    {
        // Finds the custom data in PubSubConnectionData that indicates how to handle timestamps on cyclic publishers.
        var toolkitPubSubConnectionDataCustomProperties = Check.PassThroughNonNull(publisherKey, nameof(publisherKey)).PubSubConnectionData
            .GetToolkitPubSubConnectionDataCustomProperties(DataTypeSchemaHeader);
        return toolkitPubSubConnectionDataCustomProperties.PublisherClockAheadIncrease;
    }

    private long GetPublisherStatusTimeoutIncrease([NotNull] PubSubPublisherKey publisherKey)
    {
        // Finds the custom data in PubSubConnectionData that indicates how to handle timestamps on cyclic publishers.
        var toolkitPubSubConnectionDataCustomProperties = Check.PassThroughNonNull(publisherKey, nameof(publisherKey))
            .PubSubConnectionData.GetToolkitPubSubConnectionDataCustomProperties(DataTypeSchemaHeader);
        return toolkitPubSubConnectionDataCustomProperties.PublisherStatusTimeoutIncrease;
    }

    private void SetPublisherPubSubState([NotNull] PubSubPublisherKey publisherKey, long tickReceived,
        DateTimeOffset dateTimeOffsetReceived,
        DateTime timestamp, bool isCyclic, PubSubState pubSubState, DateTime nextReportTime,
        [NotNull] string messageMappingName)
    {
        lock (_serialize)
        {
            var hasChanged = false;
            // Only a change of PubSubState raises the event; the record, including timestamps, is
            // replaced on every call.
            if (_publisherPubSubStateRecordDictionary.TryGetValue(publisherKey, out var publisherStateRecord))
            {
                if (pubSubState != publisherStateRecord.PubSubState)
                {
                    hasChanged = true;
                }
            }
            else
            {
                // The first state seen for a publisher always counts as a change, even if it is
                // Operational.
                hasChanged = true;
            }

            var newPublisherStateRecord = new PubSubStateRecord(tickReceived, dateTimeOffsetReceived,
                timestamp, isCyclic, pubSubState, nextReportTime,
                messageMappingName);

            _publisherPubSubStateRecordDictionary[publisherKey] = newPublisherStateRecord;

            if (hasChanged)
            {
                OnPublisherStateChanged(publisherKey, pubSubState, timestamp, messageMappingName);
            }
        }
    }

    /// <summary>
    /// Sets, replaces or clears the timer for checking for status timeout error.
    /// </summary>
    /// <param name="publisherKey">Publisher key.</param>
    /// <param name="dueTime">
    /// The amount of time in milliseconds to delay before invoking the callback method. Specify -1 to clear the timer.
    /// </param>
    /// <param name="messageMappingName">The message mapping name passed to the timer callback.</param>
    private void SetPublisherStatusErrorTimer([NotNull] PubSubPublisherKey publisherKey, long dueTime, [NotNull] string messageMappingName)
    {
        TimerRecord timerRecord;
        lock (_serialize)
        {
            // -1 is the only value that clears the timer; any other value, including negative
            // ones, is passed to the timer.
            if (dueTime == -1)
            {
                if (_publisherStatusTimerRecordDictionary.TryGetValue(publisherKey, out timerRecord))
                {
                    // Clear the time (prevent it from pulsing).
                    timerRecord.Timer.Dispose();
                    _publisherStatusTimerRecordDictionary.RemoveExisting(publisherKey);
                }
            }
            else
            {
                if (_publisherStatusTimerRecordDictionary.TryGetValue(publisherKey, out timerRecord))
                {
                    // Timer exists.
                    // The due time counts from now, so the timer is rescheduled on every report, even when the value is the same.
                    // The stored due time changes only when rescheduling succeeded.
                    if (timerRecord.Timer.SafeOnce(dueTime))
                    {
                        var newTimerRecord = new TimerRecord(timerRecord.Timer, dueTime);
                        _publisherStatusTimerRecordDictionary[publisherKey] = newTimerRecord;
                    }
                }
                else
                {
                    // Timer does not exist, create it.
                    var timer = Timing.SafeCreateTimer(PublisherStatusErrorTimerCallback, (PubSubPublisherKey: publisherKey, MessageMappingName: messageMappingName), dueTime);
                    // If the timer cannot be created, nothing is stored, and the next status
                    // message tries again.
                    if (timer != null)
                    {
                        var newTimerRecord = new TimerRecord(timer, dueTime);
                        _publisherStatusTimerRecordDictionary.AddNew(publisherKey, newTimerRecord);
                    }
                }
            }
        }
    }

    private void PublisherStatusErrorTimerCallback([NotNull] object state)
    {
        var (publisherKey, messageMappingName) = ((PubSubPublisherKey PubSubPublisherKey, string MessageMappingName))state;
        // The failure is recorded as non-cyclic with local UTC time and tick 0; any later status
        // message from the publisher overwrites this Error state.
        this.SetPublisherPubSubState(publisherKey, 0, DateTimeOffset.MinValue, DateTime.SpecifyKind(this.SystemClock.UtcNow.DateTime, DateTimeKind.Utc), false, PubSubState.Error, DateTime.MinValue, messageMappingName);
    }
}
