/*
 * Receives decoded data set frames, errors and capture notifications for one data set reader and
 * fans them out to the subscription entries registered on it. Delta frames are merged with the
 * frame last assembled for the same logical data set header, so subscribers get combined field
 * sets. Frames marked for retention are kept separately and replayed to each entry added while the
 * reader is succeeded. Ingested errors and a failing reader result both clear the assembly state
 * and send an empty message to every entry.
 */
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Implementation;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Services.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;


namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub
{
    /// <summary>
    /// Represents a PubSub DataSetReader, with extended functionality.
    /// </summary>
    /// <remarks>
    /// This type intentionally does not derive from <see cref="EasyUAPubSubSmartDataSetReader"/>
    /// base type (which is a high-level re-defining wrapper) but directly from <see cref="UAPubSubSmartDataSetReader"/> base type
    /// (which is the low-level toolkit object).
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(false)]
    public sealed class EasyUAPubSubDataSetReader : UAPubSubSmartDataSetReader
    {
        /// <summary>
        /// Holds one assembled frame per logical data set header, keyed through the frame itself,
        /// with a flag telling whether it was set up by a full frame (true) or started from a delta
        /// (false).
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly SelectorDefinedKeyedCollection<UADataSetHeader, (bool, UADataSetData)>
            _assembledFrameKeyedCollection
            = new SelectorDefinedKeyedCollection<UADataSetHeader, (bool, UADataSetData)>(
                tuple => tuple.Item2, UADataSetHeaderLogicalEqualityComparer.Default
            );

        /// <summary>
        /// Holds the latest retained frame per logical data set header together with its data,
        /// event and delta flags; AddOrReplaceAll swaps out an earlier frame with an equal header.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly SelectorDefinedKeyedCollection<UADataSetHeader,
            (UADataSetData, bool, bool, bool)> _retainedFrameDataKeyedCollection
            = new SelectorDefinedKeyedCollection<UADataSetHeader,
                (UADataSetData, bool, bool, bool)>(
                    tuple => tuple.Item1, UADataSetHeaderLogicalEqualityComparer.Default
                );

        // --- Construction -------------------------------------------------

        public EasyUAPubSubDataSetReader(
            [NotNull] ITiming timing,
            [NotNull] ISystemClock systemClock,
            [NotNull] UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
            : base(Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)))
        {
            Always.RequiresNotNull(timing, nameof(timing));
            Always.RequiresNotNull(systemClock, nameof(systemClock));
            this.SystemClock = systemClock;
            this.Timing = timing;
        }

        /// <summary>
        /// Uses reference equality, so two distinct entry objects are both kept even if they would
        /// compare equal otherwise. Every access below locks on this set.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public System.Collections.Generic.HashSet<UADataSetSubscriptionEntry> DataSetSubscriptionEntries { get; } =
            new System.Collections.Generic.HashSet<UADataSetSubscriptionEntry>(
                ReferenceEqualityComparer<UADataSetSubscriptionEntry>.Default
            );

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private ISystemClock SystemClock { get; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private ITiming Timing { get; }

        /// <summary>
        /// Constant true: a delta frame with no prior assembled frame starts a new assembly instead
        /// of being dropped.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal bool AssembleWithNoKeyFrame => true;

        /// <summary>
        /// Constant true: an assembly that has become full is delivered and promoted to a key frame
        /// even if no key frame arrived.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal bool TreatFullFramesAsKeyFrames => true;

        /// <summary>
        /// Initial messages go out first, then the retained frames are replayed to this entry
        /// alone, and only then is it added. Because it is not yet in the set, live fan-out cannot
        /// reach it before the replay ends.
        /// </summary>
        public void AddDataSetSubscriptionEntry([NotNull] UADataSetSubscriptionEntry dataSetSubscriptionEntry)
        {
            Always.RequiresNotNull(dataSetSubscriptionEntry, nameof(dataSetSubscriptionEntry));

            // Raise initial messages
            dataSetSubscriptionEntry.RaiseInitialMessages(Timing.GetTickCount64(), SystemClock.UtcNow, this);
            // Replay happens before the entry is added to the set, and only while the reader is in
            // a succeeded state. The replayed frames are delivered to the new entry only.
            if (this.ReaderResult.Succeeded && dataSetSubscriptionEntry is EasyUADataSetSubscriptionEntry easyEntry)
            {
                // Assembled data frames
                lock (_retainedFrameDataKeyedCollection)
                    foreach ((UADataSetData dataSetData, bool canBeDataMessage, bool canBeEventMessage,
                             bool isDeltaFrame) in _retainedFrameDataKeyedCollection)
                        RaiseDataSetMessage(easyEntry, dataSetData, canBeDataMessage,
                            canBeEventMessage);
            }
            lock (DataSetSubscriptionEntries)
                DataSetSubscriptionEntries.AddNew(dataSetSubscriptionEntry);
        }

        /// <summary>
        /// The frame is stored for replay before it is merged and delivered, so the stored frame is
        /// the one received, with its original flags.
        /// </summary>
        public void IngestDataSetData([NotNull] UADataSetData dataSetData,
            bool canBeDataMessage, bool canBeEventMessage, bool isDeltaFrame)
        {
            Always.RequiresNotNull(dataSetData, nameof(dataSetData));

            if (dataSetData.Retain)
            {
                lock (_retainedFrameDataKeyedCollection)
                    _retainedFrameDataKeyedCollection.AddOrReplaceAll((dataSetData, canBeDataMessage,
                        canBeEventMessage, isDeltaFrame));
            }

            RaiseDataSetMessages(dataSetData, canBeDataMessage,
                canBeEventMessage, isDeltaFrame);
        }

        /// <summary>
        /// Routes a per-header decode error to every entry as an empty message and drops all partly
        /// assembled frames.
        /// </summary>
        public void IngestDataSetError(long tick, System.DateTimeOffset dateTimeOffset,
            [NotNull] OperationResult operationResult, [NotNull] UADataSetHeader dataSetHeader)
        {
            Always.RequiresNotNull(operationResult, nameof(operationResult));
            Always.RequiresNotNull(dataSetHeader, nameof(dataSetHeader));

            RaiseErrorMessages(tick, dateTimeOffset, operationResult,
                dataSetHeader);
        }

        /// <summary>
        /// Forwards a capture to matching capture entries; the raw bytes may be null and are passed
        /// on unchanged.
        /// </summary>
        public void IngestCaptureNotification(long tick, System.DateTimeOffset dateTimeOffset, [NotNull] UACaptureHeader captureHeader, [CanBeNull] byte[] rawCaptureData)
        {
            Always.RequiresNotNull(captureHeader, nameof(captureHeader));

            RaiseCaptures(tick, dateTimeOffset,
                captureHeader, rawCaptureData);
        }

        public void RemoveDataSetSubscriptionEntry([NotNull] UADataSetSubscriptionEntry dataSetSubscriptionEntry)
        {
            Always.RequiresNotNull(dataSetSubscriptionEntry, nameof(dataSetSubscriptionEntry));

            lock (DataSetSubscriptionEntries)
                DataSetSubscriptionEntries.RemoveExisting(dataSetSubscriptionEntry);
        }

        /// <summary>
        /// Only a change to a failed result sends error messages, using the reader's own locators;
        /// a change back to success sends nothing here.
        /// </summary>
        protected override void OnReaderResultChange(OperationResult oldValue)
        {
            if (!this.ReaderResult.Succeeded)
            {
                RaiseErrorMessages(Timing.GetTickCount64(), SystemClock.UtcNow, this.ReaderResult, this.PubSubLocators);
            }
        }

        /// <summary>
        /// Takes a snapshot of the capture entries under the set lock, so handlers run without the
        /// lock held and entries can be added or removed meanwhile.
        /// </summary>
        private void RaiseCaptures(long tick, System.DateTimeOffset dateTimeOffset, [NotNull] UACaptureHeader captureHeader, [CanBeNull] byte[] rawCaptureData)
        {
            System.Collections.Generic.List<UACaptureSubscriptionEntry> captureSubscriptionEntries;
            // Use a lock to prevent the collection from being changed inside a foreach loop in a different thread
            lock (DataSetSubscriptionEntries)
            {
                // Make a copy of the collection so that we can release the lock
                captureSubscriptionEntries = new System.Collections.Generic.List<UACaptureSubscriptionEntry>(
                    DataSetSubscriptionEntries.Select(entry => entry as UACaptureSubscriptionEntry)
                        .Where(entry => !(entry is null))
                );
            }

            foreach (UACaptureSubscriptionEntry captureSubscriptionEntry in captureSubscriptionEntries)
            {
                // The capture types are treated as bit flags: an entry is skipped when none of its
                // requested bits are set in the header's type.
                if ((captureHeader.CaptureType & captureSubscriptionEntry.SubscribeCaptureArguments.CaptureTypes) ==
                    0)
                {
                    continue;
                }

                UADataSetSubscriptionDescriptor subscriptionDescriptor = captureSubscriptionEntry
                    .ResolvedDataSetSubscriptionDescriptor;
                if (!captureHeader.Satisfies(subscriptionDescriptor))
                {
                    continue;
                }

                // Each entry gets its own clone of the header; the raw byte array is shared by
                // reference.
                var args = new UAPubSubCaptureEventArgs(tick, dateTimeOffset.UtcDateTime, OperationResult.Success,
                    captureSubscriptionEntry, captureHeader.TypedClone())
                {
                    RawCaptureData = rawCaptureData,
                };
                captureSubscriptionEntry.Sniffer.RaiseCapture(args);
            }
        }

        /// <summary>
        /// Merges delta frames into the assembled state, then delivers the frame to every data set
        /// entry. For example, a full frame {A=1,B=2} is stored as a key frame and delivered. A
        /// later delta {B=5} updates the assembly to {A=1,B=5}, and the delta is delivered with A=1
        /// added. A delta {B=5} arriving with nothing stored starts an unkeyed assembly and is
        /// delivered only once the assembly is full.
        /// </summary>
        private void RaiseDataSetMessages(
            [NotNull] UADataSetData dataSetData, bool canBeDataMessage, bool canBeEventMessage, bool isDeltaFrame)
        {
            System.Collections.Generic.List<EasyUADataSetSubscriptionEntry> easyDataSetSubscriptionEntries;
            // Use a lock to prevent the collection from being changed inside a foreach loop in a different thread
            lock (_assembledFrameKeyedCollection)
            {
                // New frame or complement of full frame
                bool full = !isDeltaFrame;

                if (isDeltaFrame)
                {
                    // The lookup uses the frame as the key, so it finds the assembly whose header
                    // is logically equal.
                    if (_assembledFrameKeyedCollection.TryGetValue(dataSetData, out
                            (bool isKeyFrame, UADataSetData assembledFrame) tuple))
                    {
                        // The assembly stays signed or encrypted only while every frame merged
                        // into it was.
                        tuple.assembledFrame.Signed &= dataSetData.Signed;
                        tuple.assembledFrame.Encrypted &= dataSetData.Encrypted;

                        // Newer delta values overwrite the assembled ones, key by key.
                        foreach (System.Collections.Generic.KeyValuePair<string, UADataSetFieldData> keyValuePair in dataSetData.FieldDataDictionary)
                        {
                            tuple.assembledFrame.FieldDataDictionary[keyValuePair.Key] = keyValuePair.Value;
                        }

                        // The flags go back into the incoming frame, so the delivered frame never
                        // claims more signing or encryption than the assembly.
                        dataSetData.Signed &= tuple.assembledFrame.Signed;
                        dataSetData.Encrypted &= tuple.assembledFrame.Encrypted;

                        // Fills the delta with the remaining assembled fields. The delta's own
                        // keys already hold the same values in the assembly, so the delivered
                        // frame carries the full merged set with the newest values.
                        foreach (System.Collections.Generic.KeyValuePair<string, UADataSetFieldData> keyValuePair in tuple.assembledFrame.FieldDataDictionary)
                        {
                            string tempName = keyValuePair.Key;
                            dataSetData.FieldDataDictionary.WeakAdd(tempName, keyValuePair.Value);
                        }
                    }
                    else if (this.AssembleWithNoKeyFrame)
                    {
                        // A copy is stored with isKeyFrame false, so later deltas merge into the
                        // copy and not into the caller's frame.
                        tuple = (false, new UADataSetData(dataSetData, false));
                        _assembledFrameKeyedCollection.Add(tuple);
                    }
                    else
                    {
                        return;
                    }

                    // Lazy makes IsFull run at most once, and only when the frame is not already a
                    // key frame; no thread safety is needed inside the lock.
                    var lazyIsFull =
                        new System.Lazy<bool>(
                            () => tuple.assembledFrame.IsFull, System.Threading.LazyThreadSafetyMode.None);
                    // A delta frame is an intermediate frame.
                    // A data set message cannot be generated from it.
                    if (!(tuple.isKeyFrame || lazyIsFull.Value) ||
                        (!this.TreatFullFramesAsKeyFrames && !tuple.isKeyFrame))
                    {
                        // With both settings at true, the only stop here is an assembly that is
                        // neither keyed nor full.
                        return;
                    }

                    // A full assembly is treated like a key frame and is re-stored below as one.
                    if (this.TreatFullFramesAsKeyFrames && lazyIsFull.Value)
                    {
                        full = true;
                    }
                }

                // Remove then Add replaces any stored assembly with a key frame copied from the
                // now merged frame; for a first frame there is nothing to remove.
                if (full)
                {
                    // Full data frame or full-frame data (keyframe). Maybe a firstborn.
                    _assembledFrameKeyedCollection.Remove(dataSetData);
                    _assembledFrameKeyedCollection.Add((true, new UADataSetData(dataSetData, false)));
                }
            } // Lock

            // Use a lock to prevent the collection from being changed inside a foreach loop in a different thread
            lock (this.DataSetSubscriptionEntries)
            {
                // Make a copy of the collection so that we can release the lock
                easyDataSetSubscriptionEntries = new System.Collections.Generic.List<EasyUADataSetSubscriptionEntry>(
                    DataSetSubscriptionEntries.Select(entry => entry as EasyUADataSetSubscriptionEntry)
                        .Where(entry => !(entry is null))
                );
            }

            // Delivery happens outside both locks, from a snapshot that holds only the data set
            // entries of the easy type.
            foreach (EasyUADataSetSubscriptionEntry easyDataSetSubscriptionEntry in easyDataSetSubscriptionEntries)
                RaiseDataSetMessage(easyDataSetSubscriptionEntry, dataSetData, canBeDataMessage, canBeEventMessage);
        }

        /// <summary>
        /// Delivers one frame to one entry if it matches that entry's resolved descriptor.
        /// </summary>
        private void RaiseDataSetMessage([NotNull] EasyUADataSetSubscriptionEntry easyDataSetSubscriptionEntry,
            [NotNull] UADataSetData dataSetData, bool canBeDataMessage, bool canBeEventMessage)
        {
            UADataSetSubscriptionDescriptor subscriptionDescriptor =
                easyDataSetSubscriptionEntry.ResolvedDataSetSubscriptionDescriptor;
            // Satisfies decides from the descriptor and the data and event flags whether the frame
            // is wanted and whether it counts as data, event or both.
            if (!dataSetData.Satisfies(subscriptionDescriptor, canBeDataMessage, canBeEventMessage, out bool isData,
                out bool isEvent, out System.Collections.Generic.List<string> selectedFieldNames))
            {
                return;
            }

            // Each entry gets its own copy carrying its own IsData and IsEvent results, so entries
            // with different filters do not affect each other.
            var dataSetDataCopy = new UADataSetData(dataSetData, false)
            {
                IsData = isData, IsEvent = isEvent,
            };

            // The event goes to the subscriber that owns the entry, with a success result.
            var args = new EasyUADataSetMessageEventArgs(OperationResult.Success, easyDataSetSubscriptionEntry,
                dataSetDataCopy);
            easyDataSetSubscriptionEntry.EasySubscriber.RaiseDataSetMessage(args);
        }

        private void RaiseErrorMessages(long tick, System.DateTimeOffset dateTimeOffset,
            [NotNull] OperationResult operationResult, [NotNull] UAPubSubLocators pubSubLocators)
        {
            System.Collections.Generic.List<UADataSetSubscriptionEntry> dataSetSubscriptionEntries;
            // Clearing here drops any partly assembled frames, so deltas after an error start a
            // new assembly.
            lock (_assembledFrameKeyedCollection)
                _assembledFrameKeyedCollection.Clear();

            // Use a lock to prevent the collection from being changed inside a foreach loop in a different thread
            lock (this.DataSetSubscriptionEntries)
                dataSetSubscriptionEntries = new System.Collections.Generic.List<UADataSetSubscriptionEntry>(this
                    .DataSetSubscriptionEntries);

            // All entry types get the empty message, each from the snapshot and outside the lock;
            // each entry decides for itself whether to pass it on.
            dataSetSubscriptionEntries.ForEach(entry =>
                entry.RaiseEmptyMessage(tick, dateTimeOffset, operationResult, pubSubLocators));
        }
    }

}
