using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Services.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Internal;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using UADataSetSubscriptionDescriptor = BriviNex.EasyOpc.UA.PubSub.UADataSetSubscriptionDescriptor;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;

/// <summary>
/// Represents a DataSetReader that receives the UADP NetworkMessages.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public sealed class EasyUAPubSubDataSetReader : UAPubSubSmartDataSetReader
{
    #region Public members

    #region Properties

    /// <summary>
    /// Gets the collection of <see cref="UADataSetSubscriptionEntry"/> objects.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    public HashSet<UADataSetSubscriptionEntry> DataSetSubscriptionEntries { get; } =
        new HashSet<UADataSetSubscriptionEntry>(ReferenceEqualityComparer<UADataSetSubscriptionEntry>.Default);
    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAPubSubDataSetReader"/> class.
    /// </summary>
    /// <param name="smartDataSetReaderKey">The key identifying the data set reader.</param>
    public EasyUAPubSubDataSetReader([NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
        [NotNull] UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
        : base(Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)))
    {
        Always.RequiresNotNull(timing, nameof(timing));
        Always.RequiresNotNull(systemClock, nameof(systemClock));

        SystemClock = systemClock;
        Timing = timing;
    }
    #endregion

    #region Methods

    /// <summary>
    /// Adds a subscription entry to the subscription.
    /// </summary>
    /// <param name="dataSetSubscriptionEntry">The subscription entry to add.</param>
    public void AddDataSetSubscriptionEntry([NotNull] UADataSetSubscriptionEntry dataSetSubscriptionEntry)
    {
        Always.RequiresNotNull(dataSetSubscriptionEntry, nameof(dataSetSubscriptionEntry));

        // The new entry gets its initial messages before it is added to the set, so it cannot also
        // receive frames raised concurrently through the set until it is registered.
        dataSetSubscriptionEntry.RaiseInitialMessages(Timing.GetTickCount64(), SystemClock.UtcNow, this);

        // Retained frames are replayed only while the reader result is successful, and only to
        // data set entries; capture entries get no replay.
        if (ReaderResult.Succeeded)
        {
            if (dataSetSubscriptionEntry is EasyUADataSetSubscriptionEntry easyDataSetSubscriptionEntry)
            {
                // The retained collection stays locked during the replay, so IngestDataSetData
                // cannot replace a retained frame while it is being sent out.
                lock (_retainedFrameDataKeyedCollection)
                {
                    foreach (var tuple in _retainedFrameDataKeyedCollection)
                    {
                        var (dataSetData, canBeDataMessage, canBeEventMessage, _) = tuple;
                        // The retained frames are replayed to the new entry only.
                        RaiseDataSetMessage(easyDataSetSubscriptionEntry, dataSetData, canBeDataMessage, canBeEventMessage);
                    }
                }
            }
        }

        lock (DataSetSubscriptionEntries)
        {
            // AddNew uses the reference-equality set, so two distinct entries that compare equal
            // are still kept separately.
            DataSetSubscriptionEntries.AddNew(dataSetSubscriptionEntry);
        }
    }

    /// <summary>
    /// Ingests a frame of data set data.
    /// </summary>
    public void IngestDataSetData([NotNull] UADataSetData dataSetData, bool canBeDataMessage, bool canBeEventMessage, bool isDeltaFrame)
    {
        Always.RequiresNotNull(dataSetData, nameof(dataSetData));

        // Only frames marked Retain are stored. They are stored together with their message flags,
        // so a replay classifies them the same way as the live delivery.
        if (dataSetData.Retain)
        {
            lock (_retainedFrameDataKeyedCollection)
            {
                // The key is the logical header, so a newer retained frame with the same header
                // replaces the older one and there is at most one retained frame per header.
                _retainedFrameDataKeyedCollection.AddOrReplaceAll((dataSetData, canBeDataMessage, canBeEventMessage, isDeltaFrame));
            }
        }
        RaiseDataSetMessages(dataSetData, canBeDataMessage, canBeEventMessage, isDeltaFrame);
    }

    /// <summary>
    /// Ingests an error message.
    /// </summary>
    public void IngestDataSetError(long tick, DateTimeOffset dateTimeOffset, [NotNull] OperationResult operationResult, [NotNull] UADataSetHeader dataSetHeader)
    {
        Always.RequiresNotNull(operationResult, nameof(operationResult));
        Always.RequiresNotNull(dataSetHeader, nameof(dataSetHeader));
        RaiseErrorMessages(tick, dateTimeOffset, operationResult, dataSetHeader);
    }

    /// <summary>
    /// Ingests a capture notification.
    /// </summary>
    public void IngestCaptureNotification(long tick, DateTimeOffset dateTimeOffset, [NotNull] UACaptureHeader captureHeader, [CanBeNull] byte[]? rawCaptureData)
    {
        Always.RequiresNotNull(captureHeader, nameof(captureHeader));
        RaiseCaptures(tick, dateTimeOffset, captureHeader, rawCaptureData);
    }

    /// <summary>
    /// Removes a subscription entry from the subscription.
    /// </summary>
    /// <param name="dataSetSubscriptionEntry">The subscription entry to remove.</param>
    public void RemoveDataSetSubscriptionEntry([NotNull] UADataSetSubscriptionEntry dataSetSubscriptionEntry)
    {
        Always.RequiresNotNull(dataSetSubscriptionEntry, nameof(dataSetSubscriptionEntry));
        lock (DataSetSubscriptionEntries)
        {
            // RemoveExisting works by reference. An entry that was never added is handled by that
            // helper, not here.
            DataSetSubscriptionEntries.RemoveExisting(dataSetSubscriptionEntry);
        }
    }
    #endregion
    #endregion

    #region Internal members

    #region Properties

    /// <summary>
    /// Because this is always true, a delta frame that arrives with no earlier key frame still
    /// starts an assembly, and the else-return branch below never runs.
    /// </summary>
    internal bool AssembleWithNoKeyFrame => true;
    /// <summary>
    /// Because this is always true, an assembled delta frame that becomes full is published and
    /// stored as a key frame.
    /// </summary>
    internal bool TreatFullFramesAsKeyFrames => true;
    #endregion
    #endregion

    #region Private members

    #region Properties

    /// <summary>
    /// Gets the key frames (aggregated into full frames) keyed collection.
    /// </summary>
    [NotNull]
    private readonly SelectorDefinedKeyedCollection<UADataSetHeader, (bool isKeyFrame, UADataSetData dataSetData)> _assembledFrameKeyedCollection =
        new(
            // getSelector
            tuple => tuple.dataSetData,
            // keyEqualityComparer
            UADataSetHeaderLogicalEqualityComparer.Default
        );

    /// <summary>
    /// Gets the retained frames (aggregated into full frames) keyed collection.
    /// </summary>
    [NotNull]
    private readonly SelectorDefinedKeyedCollection<UADataSetHeader, (UADataSetData dataSetData, bool canBeDataMessage, bool canBeEventMessage, bool isDeltaFrame)> _retainedFrameDataKeyedCollection =
        new(
            // getSelector
            tuple => tuple.dataSetData,
            // keyEqualityComparer
            UADataSetHeaderLogicalEqualityComparer.Default
        );

    [NotNull]
    private ISystemClock SystemClock { get; }

    [NotNull]
    private ITiming Timing { get; }

    #endregion

    #region Methods

    /// <summary>
    /// Raises the capture messages.
    /// </summary>
    private void RaiseCaptures(long tick, DateTimeOffset dateTimeOffset, [NotNull] UACaptureHeader captureHeader, [CanBeNull] byte[]? rawCaptureData)
    {
        // Copy the list to help prevent deadlocks.
        List<UACaptureSubscriptionEntry> captureSubscriptionEntries;
        lock (DataSetSubscriptionEntries)
        {
            captureSubscriptionEntries = DataSetSubscriptionEntries
                .Select(entry => entry as UACaptureSubscriptionEntry)
                .Where(entry => entry != null).ToList()!;
        }

        foreach (var captureSubscriptionEntry in captureSubscriptionEntries)
        {
            // The capture types are bit flags; an entry matches when it shares at least one flag
            // with the capture type.
            if ((captureHeader.CaptureType & captureSubscriptionEntry.SubscribeCaptureArguments.CaptureTypes) != default)
            {
                // The resolved DataSet subscription descriptor that the particular message's metadata need to be satisfied by.
                UADataSetSubscriptionDescriptor resolvedDataSetSubscriptionDescriptor =
                    captureSubscriptionEntry.ResolvedDataSetSubscriptionDescriptor;

                // Check if the particular message's metadata are matched.
                if (captureHeader.Satisfies(resolvedDataSetSubscriptionDescriptor))
                {
                    // Each subscriber gets its own clone of the header, but all subscribers share
                    // the same raw byte array.
                    var eventArgs = new UAPubSubCaptureEventArgs(
                        tick,
                        dateTimeOffset.UtcDateTime,
                        OperationResult.Success,
                        captureSubscriptionEntry,
                        captureHeader.TypedClone())
                    {
                        RawCaptureData = rawCaptureData,
                    };
                    captureSubscriptionEntry.Sniffer.RaiseCapture(eventArgs);
                }
            }
        }
    }

    /// <summary>
    /// Raises the DataSet (data or event) message.
    /// </summary>
    private void RaiseDataSetMessages([NotNull] UADataSetData dataSetData, bool canBeDataMessage, bool canBeEventMessage, bool isDeltaFrame)
    {
        lock (_assembledFrameKeyedCollection)
        {
            // Assemble if the DataSetFrameType represents a delta frame.
            bool isKeyFrame = !isDeltaFrame;
            // A delta frame only updates the stored frame with the same logical header. Fields it
            // does not carry are filled in from that stored frame.
            if (isDeltaFrame)
            {
                if (_assembledFrameKeyedCollection.TryGetValue(dataSetData, out var assembledFrame))
                {
                    // Merge the key frame data set with the delta frame data set, overriding the old values.
                    assembledFrame.dataSetData.Signed &= dataSetData.Signed;
                    assembledFrame.dataSetData.Encrypted &= dataSetData.Encrypted;
                    foreach (var kv in dataSetData.FieldDataDictionary)
                    {
                        // Delta values override stored values for the same key; for example,
                        // stored {A=1,B=2} plus delta {B=5} gives {A=1,B=5}.
                        assembledFrame.dataSetData.FieldDataDictionary[kv.Key] = kv.Value;
                    }
                    dataSetData.Signed &= assembledFrame.dataSetData.Signed;
                    dataSetData.Encrypted &= assembledFrame.dataSetData.Encrypted;
                    foreach (var kv in assembledFrame.dataSetData.FieldDataDictionary)
                    {
                        var key = kv.Key;
                        // WeakAdd only adds keys that are missing, so the delta's own values win
                        // and the incoming frame ends up holding the full merged field set.
                        dataSetData.FieldDataDictionary.WeakAdd(key, kv.Value);
                    }
                }
                else if (AssembleWithNoKeyFrame)
                {
                    // This is a shallow copy stored with isKeyFrame false. Later deltas are merged
                    // into it until it becomes full.
                    assembledFrame = (false, new UADataSetData(dataSetData, false));
                    _assembledFrameKeyedCollection.Add(assembledFrame);
                }
                else
                {
                    return;
                }
                // The Lazy is single-threaded, which is enough because it is only evaluated inside
                // the assembly lock.
                var enhancedData = new Lazy<bool>(() => assembledFrame.dataSetData.IsFull, LazyThreadSafetyMode.None); // To avoid unnecessary IsFull() calls.
                // An assembly that started from deltas is not published until it holds every
                // field, so subscribers never see a partial data set.
                if ((!assembledFrame.isKeyFrame && !enhancedData.Value) || (!TreatFullFramesAsKeyFrames && !assembledFrame.isKeyFrame))
                {
                    return;
                }
                if (TreatFullFramesAsKeyFrames && enhancedData.Value)
                {
                    isKeyFrame = true;
                }
            }
            if (isKeyFrame)
            {
                // Remove-then-add replaces the stored frame even when its metadata changed but the
                // logical header is the same.
                _assembledFrameKeyedCollection.Remove(dataSetData); // A key frame may have modified metadata, thus must remove any existing key frame, which would have the same Id
                _assembledFrameKeyedCollection.Add((true, new UADataSetData(dataSetData, false)));
            }
        }

        // Copy the list to help prevent deadlocks.
        List<EasyUADataSetSubscriptionEntry> dataSetSubscriptionEntries;
        // The collection is only read under this lock, and the handlers run outside it. A handler
        // that adds or removes entries therefore cannot deadlock here or change the list while it
        // is being walked.
        lock(DataSetSubscriptionEntries)
        {
            dataSetSubscriptionEntries = DataSetSubscriptionEntries.Select(entry => entry as EasyUADataSetSubscriptionEntry)
                .Where(entry => entry != null).ToList()!;
        }

        foreach (var dataSetSubscriptionEntry in dataSetSubscriptionEntries)
            RaiseDataSetMessage(dataSetSubscriptionEntry, dataSetData, canBeDataMessage, canBeEventMessage);
    }

    /// <summary>
    /// Raises the DataSet (data or event) message to one subscription entry.
    /// </summary>
    private void RaiseDataSetMessage([NotNull] EasyUADataSetSubscriptionEntry dataSetSubscriptionEntry,
        [NotNull] UADataSetData dataSetData, bool canBeDataMessage, bool canBeEventMessage)
    {
        // The resolved DataSet subscription descriptor that the particular message's metadata need to be satisfied by.
        UADataSetSubscriptionDescriptor resolvedDataSetSubscriptionDescriptor =
            dataSetSubscriptionEntry.ResolvedDataSetSubscriptionDescriptor;

        // Check if the particular message's metadata are matched.
        if (dataSetData.Satisfies(resolvedDataSetSubscriptionDescriptor, canBeDataMessage, canBeEventMessage,
            out var isData, out var isEvent, out var dataSetNotAbleToSatisfyReasons))
        {
            // Each subscriber gets a shallow copy, so setting IsData and IsEvent for one
            // subscriber does not affect the others.
            var dataSetDataCopy = new UADataSetData(dataSetData, false) { IsData = isData, IsEvent = isEvent };
            
            var eventArgs = dataSetSubscriptionEntry.CreateMessageEventArgs(OperationResult.Success, dataSetDataCopy);
            dataSetSubscriptionEntry.EasySubscriber.RaiseDataSetMessage(eventArgs);
        }
    }

    /// <summary>
    /// Raises the messages about an error having occured.
    /// </summary>
    private void RaiseErrorMessages(long tick, DateTimeOffset dateTimeOffset, [NotNull] OperationResult operationResult, [NotNull] UAPubSubLocators pubSubLocators)
    {
        lock (_assembledFrameKeyedCollection)
        {
            // An error drops all partly assembled frames, so deltas that arrive afterwards start a
            // new assembly instead of merging with data from before the error. Retained frames are
            // kept.
            _assembledFrameKeyedCollection.Clear();
        }

        // Copy the list to help prevent deadlocks.
        List<UADataSetSubscriptionEntry> dataSetSubscriptionEntries;
        lock (DataSetSubscriptionEntries)
        {
            dataSetSubscriptionEntries = DataSetSubscriptionEntries.ToList()!;
        }

        dataSetSubscriptionEntries
            .ForEach(entry =>
            {
                // Every entry receives the error, including capture entries and entries whose
                // descriptor would not match.
                entry.RaiseEmptyMessage(tick, dateTimeOffset, operationResult, pubSubLocators);
            });
    }
    #endregion

    protected override void OnReaderResultChange(OperationResult oldValue)
    {
        // This only reacts to a change into a failed result; a recovery raises nothing here.
        if (!ReaderResult.Succeeded)
        {
            RaiseErrorMessages(Timing.GetTickCount64(), SystemClock.UtcNow, ReaderResult, PubSubLocators);
        }
    }
    #endregion
}
