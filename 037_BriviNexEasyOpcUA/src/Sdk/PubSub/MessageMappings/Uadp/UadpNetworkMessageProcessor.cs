/*
 * Receives raw UADP buffers as an observer, parses them into network messages and routes each one
 * to a handler for its type. Control flows from OnNext to Process, which filters by origin and
 * calls the parser with this object as its callbacks. Process then handles parse failures and
 * rejections through hooks. Chunked messages are collected in a shared, locked chunk area until
 * their bytes add up, then rebuilt and sent down the unchunked path. The unchunked path dispatches
 * data set, discovery probe and discovery announcement messages to per-publisher processors
 * created on demand. Separately, a one-shot timer, re-armed on Activate and on each accepted data
 * set message when a timeout is set, drives the InMessageReceiveTimeout flag.
 */
using System;
using System.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Threading.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    ///// <summary>
    ///// Implements reception of UADP network messages.
    ///// It parses the NetworkMessage and dispatches it to processing of individual
    ///// NetworkMessage types: DataSetMessage (<see cref="UadpDataSetPayloadProcessor"/>),
    ///// DiscoveryProbeMessage (<see cref="UadpDiscoveryProbePayloadProcessor"/>),
    ///// or DiscoveryAnnouncementMessage (<see cref="UadpDiscoveryAnnouncementPayloadProcessor"/>).
    ///// </summary>
    internal class UadpNetworkMessageProcessor
        : global::System.IObserver<(long, (object, byte[]))>,
        IUadpNetworkMessageParserCallbacks
    {
        ///// <summary>
        ///// The default value of <see cref="MaximumChunkReassemblySequenceNumberDifference"/> property,
        ///// corrsponds to OPC 10000-14, 7.2.2.4.4.2.
        ///// </summary>
        public const int DefaultMaximumChunkReassemblySequenceNumberDifference = 2;

        ///// <summary>
        ///// The default value of <see cref="MessageReceiveTimeout"/> property, meaning no timeout.
        ///// </summary>
        public const int DefaultMessageReceiveTimeout = -1;

        ///// <summary>
        ///// Constructor.
        ///// </summary>
        public UadpNetworkMessageProcessor([global::JetBrains.Annotations.NotNullAttribute] BriviNex.BaseLib.Timing.ITiming timing)
        {
            // Assigned before the timer is created, because the timer is created from this timing
            // source.
            _timing = timing;
            // Binding the factory here defers the virtual CreateUadpNetworkMessageParser call
            // until the first GetUadpNetworkMessageParser, after any derived constructor has run.
            // Lazy's default thread-safe mode builds a single parser even under concurrent first
            // use.
            _lazyCreateUadpNetworkMessageParser = new(CreateUadpNetworkMessageParser);
            // The timer is only created here. It is armed through Once in StartMessageReceiveTimer
            // and stopped by Passivate.
            _messageReceiveTimer = BriviNex.BaseLib.Timing.ITimingExtension.CreateTimer(_timing, MessageReceiveTimerCallback);
        }

        ///// <summary>
        ///// Message reception timeout, in milliseconds.
        ///// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        public int MessageReceiveTimeout { get; set; } = DefaultMessageReceiveTimeout;

        /// <summary>
        /// Decides whether two publisher ids are the same for chunk bookkeeping. Two nulls are
        /// equal, and null never equals a non-null id. Otherwise the runtime types must match
        /// before Equals is asked, so a boxed ushort 5 and a boxed uint 5 count as different
        /// publishers.
        /// </summary>
        protected static bool PublisherIdsEqual([global::JetBrains.Annotations.CanBeNullAttribute] global::System.Object? first,
            [global::JetBrains.Annotations.CanBeNullAttribute] global::System.Object? second)
        {
            // Use reference equality first
            if ((first == null) || (second == null))
                return first == second;

            // Otherwise compare the types and then values
            return first.GetType() == second.GetType() && first.Equals(second);
        }

        /// <summary>
        /// Turns a publisher id into a key usable in the per-publisher processor dictionaries,
        /// because a Dictionary cannot take a null key. All messages without a publisher id share
        /// the single NullPublisherIdKey entry.
        /// </summary>
        [return: global::JetBrains.Annotations.NotNullAttribute]
        internal static object GetPublisherIdKey([global::JetBrains.Annotations.CanBeNullAttribute] global::System.Object? publisherId)
        {
            return publisherId ?? NullPublisherIdKey;
        }


        /// <summary>
        /// A private instance that cannot be passed in from outside, so it stands only for the
        /// missing publisher id.
        /// </summary>
        [global::JetBrains.Annotations.NotNullAttribute]
        private static readonly object NullPublisherIdKey = new object();

        /// <summary>
        /// Chunks waiting for reassembly, one entry per publisher, message type, chunk sequence
        /// number and chunk offset. Each entry holds the announced total size and the chunk bytes.
        /// The dictionary is also the lock object for every access, in ProcessChunkedMessage and
        /// CollectGarbage.
        /// </summary>
        [global::JetBrains.Annotations.NotNullAttribute]
        private readonly global::System.Collections.Generic.Dictionary<ChunkKey, (uint TotalSize, byte[] ChunkData)> _chunkAssemblyArea = new();
        /// <summary>
        /// One data set payload processor per publisher key, created on first use. This dictionary
        /// and the two below each serve as their own lock.
        /// </summary>
        [global::JetBrains.Annotations.NotNullAttribute]
        private readonly global::System.Collections.Generic.Dictionary<object, global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDataSetPayloadProcessor> _uadpDataSetPayloadProcessorDictionary = new();
        /// <summary>
        /// The same per-publisher scheme, applied to discovery probe processors.
        /// </summary>
        [global::JetBrains.Annotations.NotNullAttribute]
        private readonly global::System.Collections.Generic.Dictionary<object, global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDiscoveryProbePayloadProcessor> _uadpDiscoveryProbePayloadProcessorDictionary = new();
        [global::JetBrains.Annotations.NotNullAttribute]
        private readonly global::System.Collections.Generic.Dictionary<object, global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDiscoveryAnnouncementPayloadProcessor> _uadpDiscoveryAnnouncementPayloadProcessorDictionary = new();
        [global::JetBrains.Annotations.NotNullAttribute]
        private readonly global::System.Lazy<BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessageParser> _lazyCreateUadpNetworkMessageParser;
        /// <summary>
        /// Tick of the last accepted data set message or of activation, and -1 until Activate or
        /// DataSetMessageAccepted sets it. StartMessageReceiveTimer measures the timeout from this
        /// tick.
        /// </summary>
        private long _lastMessageReceiveTick = -1;
        [global::JetBrains.Annotations.NotNullAttribute]
        private readonly global::BriviNex.BaseLib.Threading.ITimerAbstraction _messageReceiveTimer;
        [global::JetBrains.Annotations.NotNullAttribute]
        private readonly global::BriviNex.BaseLib.Timing.ITiming _timing;

        ///// <summary>
        ///// The maximum difference of sequence numbers considered to be part
        ///// of the same message being reassembled.
        ///// </summary>
        ///// <remarks>
        ///// Zero means no chunked NetworkMessages are to be processed.
        ///// </remarks>
        // ReSharper disable once MemberCanBePrivate.Global
        public int MaximumChunkReassemblySequenceNumberDifference
        {
            // Process reads this value once per received buffer and passes it down. CollectGarbage
            // compares it with the sequence number difference plus one, and AcceptChunked and
            // ProcessUnchunkedMessage compare it with zero.
            [global::JetBrains.Annotations.PureAttribute]
            get;
            set;
        } = DefaultMaximumChunkReassemblySequenceNumberDifference;
        #region Public methods

        /// <summary>
        /// Activates the processor.
        /// </summary>
        public void Activate(long tickActivated)
        {
            // Stored first because StartMessageReceiveTimer measures its interval from this tick.
            _lastMessageReceiveTick = tickActivated;
            // With the -1 default there is no timeout, so no timer is armed.
            if (MessageReceiveTimeout != DefaultMessageReceiveTimeout)
            {
                StartMessageReceiveTimer(tickActivated);
            }
        }

        /// <summary>
        /// Deactivates the processor.
        /// </summary>
        public void Passivate()
        {
            // Only stops the timer; the stored chunks and the per-publisher processors are kept.
            _messageReceiveTimer.Disable();
        }

        /// <summary>
        /// When the source completes or reports an error, timeout supervision ends just as with an
        /// explicit Passivate.
        /// </summary>
        public void OnCompleted()
        {
            Passivate();
        }

        public void OnError(global::System.Exception error)
        {
            Passivate();
        }

        public void OnNext((long, (object?, byte[]?)) value)
        {
            (long tickReceived, (object? origin, byte[]? buffer) originAndBuffer) = value;
            (object? origin, byte[]? buffer) = originAndBuffer;
            // A pair whose origin and buffer are both null is not a message but the signal to
            // start supervision at the given tick.
            if ((origin is null) && (buffer is null))
            {
                Activate(tickReceived);
                return;
            }
            // Every other pair goes to Process as it is; only the pair with both parts null is
            // treated specially.
            Process(tickReceived, origin!, buffer!);
        }

        #endregion

        #region UadpNetworkMessage acceptance methods

        /// <summary>
        /// The message type argument is not used. Chunks of any type are accepted unless a zero
        /// maximum difference turns reassembly off.
        /// </summary>
        public bool AcceptChunked(byte networkMessageType)
        {
            return MaximumChunkReassemblySequenceNumberDifference != 0;
        }

        /// <summary>
        /// This accept hook and the ones that follow form part of the
        /// IUadpNetworkMessageParserCallbacks role, and Process passes this object to the parser in
        /// that role. Each default accepts everything, so a derived class narrows reception by
        /// overriding them.
        /// </summary>
        public virtual bool AcceptDataSetClassId(
            [global::JetBrains.Annotations.CanBeNullAttribute] object? publisherId,
            Guid dataSetClassId)
        {
            return true;
        }

        public virtual bool AcceptGroup([global::JetBrains.Annotations.CanBeNullAttribute] object? publisherId,
            ushort writerGroupId, uint groupVersion, ushort networkMessageNumber)
        {
            return true;
        }

        public virtual bool AcceptNetworkMessageType(byte networkMessageType)
        {
            return true;
        }

        public virtual bool AcceptPromotedFields(
            [global::JetBrains.Annotations.CanBeNullAttribute] object? publisherId,
            ushort writerGroupId, uint groupVersion,
            [global::JetBrains.Annotations.CanBeNullAttribute] Opc.Ua.DataSetMetaDataType? dataSetMetaData,
            [global::JetBrains.Annotations.NotNullAttribute] Dictionary<ushort, object?> fieldValues)
        {
            return true;
        }

        public virtual bool AcceptPublisherId([global::JetBrains.Annotations.CanBeNullAttribute] object? publisherId)
        {
            return true;
        }

        public virtual bool AcceptSecurity([global::JetBrains.Annotations.CanBeNullAttribute] object? publisherId, bool signed, bool encrypted)
        {
            return true;
        }
        #endregion

        public virtual void ForceKeyReset([global::JetBrains.Annotations.CanBeNullAttribute] object? publisherId, ushort writerGroupId, ushort dataSetWriterId, bool state, uint securityTokenId)
        {
            return;
        }

        /// <summary>
        /// Returns a failed result rather than throwing, so without an override this processor
        /// supplies no DataSetMetaData.
        /// </summary>
        public virtual BriviNex.BaseLib.OperationModel.Generic.ValueResult<Opc.Ua.DataSetMetaDataType?> ObtainDataSetMetaData(
            [global::JetBrains.Annotations.CanBeNullAttribute] object? publisherId, Guid dataSetClassId,
            ushort writerGroupId, uint groupVersion, ushort dataSetWriterId)
        {
            return BriviNex.BaseLib.OperationModel.ValueResult.Failure<Opc.Ua.DataSetMetaDataType?>(
                new System.NotSupportedException("The default UADP NetworkMessage processor does not support obtaining DataSetMetaData."));
        }

        /// <summary>
        /// Fails with NotSupportedException in the same way unless overridden.
        /// </summary>
        public virtual BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.EasyOpc.UA.Sdk.PubSub.Security.ReceiverSecurityMethods> ObtainReceiverSecurityMethods(
 object? publisherId, ushort writerGroupId, ushort dataSetWriterId, uint securityTokenId)
        {
            return BriviNex.BaseLib.OperationModel.ValueResult.Failure<BriviNex.EasyOpc.UA.Sdk.PubSub.Security.ReceiverSecurityMethods>(
                new System.NotSupportedException("The default UADP NetworkMessage processor does not support obtaining receiver security methods."));
        }

        /// <summary>
        /// The default answer is false for every publisher, writer group and group version.
        /// </summary>
        public virtual bool ShouldParsePromotedFields(object? publisherId, ushort writerGroupId, uint groupVersion)
        {
            return false;
        }
        /// <summary>
        /// Set by OnMessageReceiveTimeout and cleared by OnMessageReceiveTimeoutCleared. An
        /// override of either that skips the base call leaves the flag unchanged, and
        /// DataSetMessageAccepted reads it.
        /// </summary>
        protected bool InMessageReceiveTimeout { get; private set; }
        /// <summary>
        /// A context owned by this processor and used by the BinaryDecoder that reads chunk
        /// headers.
        /// </summary>
        [global::JetBrains.Annotations.NotNullAttribute]
        protected Opc.Ua.ServiceMessageContext ServiceMessageContext
        {
            get;
        } = new global::Opc.Ua.ServiceMessageContext();
        #region Private Methods
        /// <summary>
        /// Checked first in Process for every received buffer. Returning false drops the buffer
        /// without calling any failure or rejection hook.
        /// </summary>
        protected virtual bool AllowMessageOrigin(
            [global::JetBrains.Annotations.NotNullAttribute]
            global::System.Object origin)
        {
            return true;
        }

        ///// <summary>
        ///// The callback function for the message receive timer.
        ///// </summary>
        ///// <param name="state">An object that contains application-specific information,
        ///// or null, as per the .NET type TimerCallback.
        ///// </param>
        private void MessageReceiveTimerCallback([global::JetBrains.Annotations.CanBeNullAttribute] object? state)
        {
            // Passes -1 because no measured interval is available here, unlike
            // DataSetMessageAccepted, which passes the elapsed ticks.
            OnMessageReceiveTimeout(-1L);
        }
        #endregion
        #region Private methods

        /// <summary>
        /// Removes partial chunk sets of the same publisher and message type that lie too far
        /// behind the current sequence number. With a maximum of 2,
        /// current 10 and a stored 8, the difference 2 plus 1 gives 3, which exceeds 2, so the
        /// stored 8 is dropped.
        /// </summary>
        private void CollectGarbage([global::JetBrains.Annotations.CanBeNullAttribute] object? publisherId,
            byte networkMessageType, ushort messageSequenceNumber, int maximumChunkReassemblySequenceNumberDifference)
        {
            // The lock is re-entrant for the same thread. This matters because
            // ProcessChunkedMessage calls this method while already holding it.
            lock (_chunkAssemblyArea)
            {
                // Stale keys are gathered first and removed after the loop, because a Dictionary
                // cannot be changed while it is being enumerated.
                var staleKeys = new List<ChunkKey>();
                foreach (var chunkArea in _chunkAssemblyArea)
                {
                    // This compares through PublisherIdsEqual, so boxed ids that are equal but
                    // separately created are matched here.
                    if (PublisherIdsEqual(chunkArea.Key.PublisherId, publisherId))
                    {
                        if (chunkArea.Key.NetworkMessageType == networkMessageType)
                        {
                            // The difference and its sign come from the formulas
                            // UadpDataSetPayloadParser exposes, applied to the current sequence
                            // number and the stored chunk's sequence number.
                            ushort difference = BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDataSetPayloadParser.
                                SequenceNumberCheckFormula(messageSequenceNumber, chunkArea.Key.MessageSequenceNumber);
                            var signum = BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDataSetPayloadParser.
                                CheckSequenceNumberFormulaResult(difference);
                            // Zero means the same sequence number, whose chunks may still be
                            // reassembled, so it is kept.
                            if ((signum == BriviNex.BaseLib.Sign.Plus) && ((difference + 1) > maximumChunkReassemblySequenceNumberDifference))
                            {
                                staleKeys.Add(chunkArea.Key);
                            }
                        }
                    }
                }
                foreach (var staleKey in staleKeys)
                    _chunkAssemblyArea.RemoveExisting(staleKey);
            }
        }

        [return: global::JetBrains.Annotations.NotNullAttribute]
        private global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDataSetPayloadProcessor GetUadpDataSetPayloadProcessor(
            [global::JetBrains.Annotations.NotNullAttribute]
            global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessage uadpNetworkMessage)
        {
            // ReSharper disable once InconsistentlySynchronizedField
            lock (_uadpDataSetPayloadProcessorDictionary)
            {
                // All messages of one publisher, or all messages without a publisher id, share one
                // processor, so the LastProcessedSequenceNumber read later belongs to that
                // publisher.
                object publisherIdKey = GetPublisherIdKey(uadpNetworkMessage.PublisherId);

                BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDataSetPayloadProcessor? uadpDataSetPayloadProcessor;
                if (!_uadpDataSetPayloadProcessorDictionary.TryGetValue(publisherIdKey, out uadpDataSetPayloadProcessor))
                {
                    // The virtual factory runs while the dictionary lock is held, so two threads
                    // cannot create two processors for the same publisher.
                    uadpDataSetPayloadProcessor = CreateUadpDataSetPayloadProcessor();
                    _uadpDataSetPayloadProcessorDictionary.AddNew(publisherIdKey,
                        uadpDataSetPayloadProcessor);
                }

                return uadpDataSetPayloadProcessor;
            }
        }

        [return: global::JetBrains.Annotations.NotNullAttribute]
        private global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDiscoveryProbePayloadProcessor
            GetUadpDiscoveryProbePayloadProcessor(
            [global::JetBrains.Annotations.NotNullAttribute]
            global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessage uadpNetworkMessage)
        {
            // ReSharper disable once InconsistentlySynchronizedField
            lock (_uadpDiscoveryProbePayloadProcessorDictionary)
            {
                // The same per-publisher lookup as for data set processors, under this
                // dictionary's own lock.
                object publisherIdKey = GetPublisherIdKey(uadpNetworkMessage.PublisherId);

                global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDiscoveryProbePayloadProcessor uadpDiscoveryProbePayloadProcessor;
                if (!_uadpDiscoveryProbePayloadProcessorDictionary.TryGetValue(publisherIdKey, out uadpDiscoveryProbePayloadProcessor))
                {
                    uadpDiscoveryProbePayloadProcessor = CreateUadpDiscoveryProbePayloadProcessor();
                    _uadpDiscoveryProbePayloadProcessorDictionary.AddNew(publisherIdKey,
                        uadpDiscoveryProbePayloadProcessor);
                }

                return uadpDiscoveryProbePayloadProcessor;
            }
        }

        [return: global::JetBrains.Annotations.NotNullAttribute]
        private global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDiscoveryAnnouncementPayloadProcessor
            GetUadpDiscoveryAnnouncementPayloadProcessor(
            [global::JetBrains.Annotations.NotNullAttribute]
            global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessage uadpNetworkMessage)
        {
            // ReSharper disable once InconsistentlySynchronizedField
            lock (_uadpDiscoveryAnnouncementPayloadProcessorDictionary)
            {
                // The same lookup again, for discovery announcement processors.
                object publisherIdKey = GetPublisherIdKey(uadpNetworkMessage.PublisherId);

                BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDiscoveryAnnouncementPayloadProcessor? uadpDiscoveryAnnouncementPayloadProcessor;
                if (!_uadpDiscoveryAnnouncementPayloadProcessorDictionary.TryGetValue(publisherIdKey, out uadpDiscoveryAnnouncementPayloadProcessor))
                {
                    uadpDiscoveryAnnouncementPayloadProcessor = CreateUadpDiscoveryAnnouncementPayloadProcessor();
                    _uadpDiscoveryAnnouncementPayloadProcessorDictionary.AddNew(publisherIdKey,
                        uadpDiscoveryAnnouncementPayloadProcessor);
                }

                return uadpDiscoveryAnnouncementPayloadProcessor;
            }
        }

        /// <summary>
        /// Decodes the chunk payload in order: a UInt16 sequence number, a UInt32 offset, a UInt32
        /// total size and a length-prefixed ByteString.
        /// </summary>
        [return: global::JetBrains.Annotations.NotNullAttribute]
        private BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpChunkedMessage>
            ParseChunkedMessagePayload(
            [global::JetBrains.Annotations.NotNullAttribute]
            global::System.IO.Stream stream)
        {
            using (var decoder = new Opc.Ua.BinaryDecoder(stream, ServiceMessageContext))
            {
                try
                {
                    ushort messageSequenceNumber = decoder.ReadUInt16(null);
                    uint chunkOffset = decoder.ReadUInt32(null);
                    uint totalSize = decoder.ReadUInt32(null);
                    // A null ByteString, encoded with length -1, is rejected. An empty one is
                    // allowed.
                    byte[]? chunkData = decoder.ReadByteString(null);
                    if (chunkData is null)
                        return BriviNex.BaseLib.OperationModel.ValueResult.Failure<global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpChunkedMessage>(
                            new BriviNex.BaseLib.Portable.CustomException("ChunkData must not be null in chunked NetworkMessage."));
                    // The sum is taken in ulong so it cannot wrap. An offset of 4294967290 with 10
                    // bytes gives 4294967300, which exceeds any uint total, whereas uint
                    // arithmetic would wrap to 4 and pass a total of 4 or more.
                    if ((ulong) chunkOffset + (ulong) chunkData.Length > totalSize)
                        return BriviNex.BaseLib.OperationModel.ValueResult.Failure<global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpChunkedMessage>(
                            new BriviNex.BaseLib.Portable.CustomException("ChunkOffset plus ChunkData length must not exceed TotalSize in chunked NetworkMessage."));
                    return BriviNex.BaseLib.OperationModel.ValueResult.Success(new BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpChunkedMessage(
                        messageSequenceNumber, chunkOffset, totalSize, chunkData));
                }
                catch (global::System.Exception exception)
                {
                    // Only exceptions that BinaryDecoderUtilities.IsExpectedException accepts
                    // become a failed result; any other exception propagates to the caller.
                    if (BriviNex.EasyOpc.UA.Sdk.Utilities.BinaryDecoderUtilities.IsExpectedException(exception))
                    {
                        if (exception is global::System.IO.EndOfStreamException)
                        {
                            // An end-of-stream exception also gets a detail pointing to a
                            // malformed payload before it is returned as the failure.
                            BriviNex.BaseLib.Extensions.Internal.ExceptionExtension.AddDetail(exception, "This may indicate a malformed UADP chunked message payload.");
                        }
                        return BriviNex.BaseLib.OperationModel.ValueResult.Failure<global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpChunkedMessage>(exception);
                    }
                    throw;
                }
            }
        }


        /// <summary>
        /// Stores one chunk. Once the chunks of its message add up to the announced size, the
        /// method rebuilds the full payload and runs it through ProcessUnchunkedMessage. Everything
        /// after parsing runs under the chunk area lock, including that nested processing.
        /// </summary>
        protected void ProcessChunkedMessage(
            long tickReceived,
            [global::JetBrains.Annotations.NotNullAttribute]
            global::System.Object origin,
            [global::JetBrains.Annotations.NotNullAttribute]
            global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessage uadpNetworkMessage,
            int maximumChunkReassemblySequenceNumberDifference)
        {
            using (var stream = new global::System.IO.MemoryStream(uadpNetworkMessage.Payload, false))
            {
                var chunkedMessageResult = ParseChunkedMessagePayload(stream);
                if (!chunkedMessageResult.Succeeded)
                {
                    // A malformed chunk is reported and dropped: nothing is stored and no garbage
                    // collection runs.
                    OnParseFailure(chunkedMessageResult);
                    return;
                }
                BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpChunkedMessage chunkedMessage = chunkedMessageResult.Value;
                lock (_chunkAssemblyArea)
                {
                    uint totalSize = chunkedMessage.TotalSize;
                    // Chunks are grouped by the chunk's own sequence number from its payload, not
                    // by the network message's SequenceNumber.
                    var chunkKey = new ChunkKey(
                        uadpNetworkMessage.PublisherId,
                        uadpNetworkMessage.NetworkMessageType,
                        chunkedMessage.MessageSequenceNumber,
                        chunkedMessage.ChunkOffset);
                    // Indexer assignment, so a repeated chunk with the same publisher, type,
                    // sequence number and offset replaces the earlier one and is counted once.
                    _chunkAssemblyArea[chunkKey] = (totalSize, chunkedMessage.ChunkData);
                    // check if all chunks have been received
                    ulong combinedSize = 0;
                    // Sums the lengths of stored chunks of the same message that announce the same
                    // TotalSize. Chunks announcing another size are left out and stay until
                    // CollectGarbage drops them. Example: a TotalSize of 10 with chunks at offset
                    // 0 (4 bytes) and offset 4 (6 bytes) sums to 10.
                    foreach (var chunkAreaEntry in _chunkAssemblyArea)
                    {
                        // ReSharper disable once ArrangeRedundantParentheses
                        if (PublisherIdsEqual(chunkAreaEntry.Key.PublisherId, chunkKey.PublisherId))
                            if (chunkAreaEntry.Key.NetworkMessageType == chunkKey.NetworkMessageType)
                                if (chunkAreaEntry.Key.MessageSequenceNumber == chunkKey.MessageSequenceNumber)
                                    if (chunkAreaEntry.Value.TotalSize == totalSize)
                                        combinedSize += (ulong) chunkAreaEntry.Value.ChunkData.Length;
                    }
                    // Completion is decided by equality of byte counts alone. A TotalSize of 0
                    // with one empty chunk completes at once with an empty payload.
                    if (combinedSize == totalSize)
                    {
                        var chunkedData = new byte[totalSize];
                        var affectedKeys = new List<ChunkKey>();
                        // The second pass selects the same chunks, copies each to its offset and
                        // records its key. Offset plus length was checked against TotalSize at
                        // parse time, so every copy fits the buffer.
                        foreach (var chunkAreaEntry in _chunkAssemblyArea)
                        {
                            // ReSharper disable once ArrangeRedundantParentheses
                            if (PublisherIdsEqual(chunkAreaEntry.Key.PublisherId, chunkKey.PublisherId))
                                if (chunkAreaEntry.Key.NetworkMessageType == chunkKey.NetworkMessageType)
                                    if (chunkAreaEntry.Key.MessageSequenceNumber == chunkKey.MessageSequenceNumber)
                                    if (chunkAreaEntry.Value.TotalSize == totalSize)
                                    {
                                        long chunkOffset = chunkAreaEntry.Key.ChunkOffset;
                                        Array.Copy(chunkAreaEntry.Value.ChunkData, 0L, chunkedData, chunkOffset, chunkAreaEntry.Value.ChunkData.Length);
                                        affectedKeys.Add(chunkAreaEntry.Key);
                                    }
                        }
                        // All chunks of the completed message are removed before it is processed,
                        // so a later duplicate chunk starts a new set.
                        _chunkAssemblyArea.RemoveRange(affectedKeys);
                        // The rebuilt message takes its header values from the outer message, its
                        // origin from the current chunk, and the reassembled bytes as its payload.
                        var unchunkedMessage = new BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessage(
                            origin, false, uadpNetworkMessage.NetworkMessageType, uadpNetworkMessage.PublisherId,
                            uadpNetworkMessage.DataSetClassId,
                            uadpNetworkMessage.WriterGroupId,
                            uadpNetworkMessage.GroupVersion,
                            uadpNetworkMessage.NetworkMessageNumber,
                            uadpNetworkMessage.SequenceNumber,
                            uadpNetworkMessage.DataSetWriterIds,
                            uadpNetworkMessage.RequestOrResponseType,
                            uadpNetworkMessage.Timestamp, uadpNetworkMessage.Picoseconds,
                            uadpNetworkMessage.PromotedFields, -1L,
                            chunkedData);

                        // Runs with the chunk area still locked. Because the lock is re-entrant,
                        // the CollectGarbage call made from there does not block.
                        ProcessUnchunkedMessage(tickReceived, origin, unchunkedMessage,
                            maximumChunkReassemblySequenceNumberDifference);
                    }
                    // Runs after every stored chunk, complete or not, and drops sets of this
                    // publisher and type that lag too far behind this chunk's sequence number.
                    CollectGarbage(uadpNetworkMessage.PublisherId, uadpNetworkMessage.NetworkMessageType,
                        chunkedMessage.MessageSequenceNumber, maximumChunkReassemblySequenceNumberDifference);
                }
            }
        }

        /// <summary>
        /// Called by the timer with -1 and by DataSetMessageAccepted with the measured interval.
        /// The base implementation only sets the flag.
        /// </summary>
        protected virtual void OnMessageReceiveTimeout(long messageInterval)
        {
            InMessageReceiveTimeout = true;
        }

        protected virtual void OnMessageReceiveTimeoutCleared()
        {
            InMessageReceiveTimeout = false;
        }

        /// <summary>
        /// Receives failed results from network message parsing and from chunk header parsing, and
        /// does nothing by default.
        /// </summary>
        protected virtual void OnParseFailure(
            [global::JetBrains.Annotations.NotNullAttribute]
            global::BriviNex.BaseLib.OperationModel.OperationResult operationResult)
        {
        }

        /// <summary>
        /// Called for message types other than data set, discovery probe and discovery
        /// announcement, which are otherwise dropped.
        /// </summary>
        protected virtual void OnUnsupportedNetworkMessageType(byte networkMessageType,
            [global::JetBrains.Annotations.NotNullAttribute]
            global::System.Object origin)
        {
        }

        /// <summary>
        /// Called from Process with the parser's rejection reasons and the value that came with
        /// them, whenever the reasons are not None.
        /// </summary>
        protected virtual void OnReject(UadpNetworkMessageRejectionReasons uadpNetworkMessageRejectionReasons,
            [global::JetBrains.Annotations.CanBeNullAttribute]
            global::System.Object? value)
        {
        }

        protected virtual void ProcessUnchunkedMessage(long tickReceived,
            [global::JetBrains.Annotations.NotNullAttribute]
            global::System.Object origin,
            [global::JetBrains.Annotations.NotNullAttribute]
            global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessage uadpNetworkMessage,
            int maximumChunkReassemblySequenceNumberDifference)
        {
            byte networkMessageType = uadpNetworkMessage.NetworkMessageType;
            // -1 is used below as "sequence number not available"
            int sequenceNumber = -1;
            // Each handled type goes to its publisher's own processor as a tuple of tick, origin
            // and message.
            switch (networkMessageType)
            {
                case BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessageParser.NetworkMessageType.DataSetMessage:
                    {
                        var uadpDataSetPayloadProcessor = GetUadpDataSetPayloadProcessor(uadpNetworkMessage);
                        uadpDataSetPayloadProcessor.OnNext(new ValueTuple<long, object, BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessage>(
                            tickReceived, origin, uadpNetworkMessage));
                        // Read after OnNext returns, so the value reflects that processor's state
                        // after this message.
                        sequenceNumber = uadpDataSetPayloadProcessor.LastProcessedSequenceNumber;
                        break;
                    }

                case BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessageParser.NetworkMessageType.DiscoveryProbeMessage:
                    {
                        var uadpDiscoveryProbePayloadProcessor = GetUadpDiscoveryProbePayloadProcessor(uadpNetworkMessage);
                        uadpDiscoveryProbePayloadProcessor.OnNext(new ValueTuple<long, object, BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessage>(
                            tickReceived, origin, uadpNetworkMessage));
                        // The probe case leaves sequenceNumber at -1, so no garbage collection
                        // follows for probes.
                        break;
                    }

                case BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessageParser.NetworkMessageType.DiscoveryAnnouncementMessage:
                    {
                        var uadpDiscoveryAnnouncementPayloadProcessor = GetUadpDiscoveryAnnouncementPayloadProcessor(uadpNetworkMessage);
                        uadpDiscoveryAnnouncementPayloadProcessor.OnNext(new ValueTuple<long, object, BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessage>(
                            tickReceived, origin, uadpNetworkMessage));
                        sequenceNumber = uadpDiscoveryAnnouncementPayloadProcessor.LastProcessedSequenceNumber;
                        break;
                    }

                default:
                    {
                        OnUnsupportedNetworkMessageType(networkMessageType, origin);
                        break;
                    }
            }

            // Garbage collection runs only when chunking is enabled and a sequence number was
            // reported. The ushort cast keeps the low 16 bits, so 65537 becomes 1.
            if (maximumChunkReassemblySequenceNumberDifference != 0)
                // ReSharper disable once ArrangeRedundantParentheses
                if (sequenceNumber != -1)
                    CollectGarbage(uadpNetworkMessage.PublisherId, networkMessageType,
                        (ushort) sequenceNumber, maximumChunkReassemblySequenceNumberDifference);
        }

        /// <summary>
        /// Updates timeout supervision for an accepted data set message. With a timeout set, a
        /// message that arrives after the interval is over, while not already in timeout, reports a
        /// timeout with the elapsed ticks, e.g. 6500 - 5000 = 1500. Every other message clears the
        /// state, including the first one after the timer has fired.
        /// </summary>
        internal void DataSetMessageAccepted(long tickReceived)
        {
            // Remember the timestamp and optionally cancel the existing "timeout" timer scheduled.
            long tickLastMessageReceive = _lastMessageReceiveTick;
            // The previous tick is saved first because both the interval check and the reported
            // interval use it.
            _lastMessageReceiveTick = tickReceived;
            if (MessageReceiveTimeout != DefaultMessageReceiveTimeout)
            {
                if (!InMessageReceiveTimeout && BriviNex.BaseLib.Threading.TimePlus.IsIntervalOver(tickLastMessageReceive, MessageReceiveTimeout, tickReceived))
                {
                    OnMessageReceiveTimeout(tickReceived - tickLastMessageReceive);
                }
                else
                {
                    OnMessageReceiveTimeoutCleared();
                }
                // The timer is restarted from this tick after every accepted message while a
                // timeout is set.
                StartMessageReceiveTimer(tickReceived);
            }
        }


        #endregion
        [return: global::JetBrains.Annotations.NotNullAttribute]
        protected BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessageParser GetUadpNetworkMessageParser()
        {
            return _lazyCreateUadpNetworkMessageParser.Value;
        }

        /// <summary>
        /// Handles one received buffer in this order: origin filter, parsing with this object as
        /// the callbacks argument, then failure, rejection, chunked or unchunked handling, each of
        /// which ends the path.
        /// </summary>
        private void Process(long tickReceived, [global::JetBrains.Annotations.NotNullAttribute] global::System.Object origin, [global::JetBrains.Annotations.NotNullAttribute] byte[] buffer)
        {
            if (!AllowMessageOrigin(origin))
            {
                return;
            }
            // A read-only MemoryStream over the buffer itself, disposed once handling, including
            // any reassembly, is done.
            using (var stream = new System.IO.MemoryStream(buffer, false))
            {
                var messageResult = GetUadpNetworkMessageParser().Parse(tickReceived, origin, stream, this);
                if (!messageResult.Succeeded)
                {
                    OnParseFailure(messageResult);
                    return;
                }

                // Could deconstruct here.
                var messageResultTuple = messageResult.Value;
                // The parse result is a triple: rejection reasons, the parsed network message, and
                // a value that goes to OnReject.
                global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessageRejectionReasons rejectionReasons = messageResultTuple.Item1;
                global::BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessage uadpNetworkMessage = messageResultTuple.Item2;
                object? value = messageResultTuple.Item3;

                if (rejectionReasons != BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessageRejectionReasons.None)
                {
                    OnReject(rejectionReasons, value);
                    return;
                }

                // The property is read here once per buffer and passed down, so reassembly and
                // garbage collection for this buffer use the same value even if the property
                // changes meanwhile.
                if (uadpNetworkMessage.IsChunkMessage)
                {
                    ProcessChunkedMessage(tickReceived, origin, uadpNetworkMessage,
                        MaximumChunkReassemblySequenceNumberDifference);
                }
                else
                {
                    ProcessUnchunkedMessage(tickReceived, origin, uadpNetworkMessage,
                        MaximumChunkReassemblySequenceNumberDifference);
                }
            }
        }

        /// <summary>
        /// Arms the one-shot timer with the interval that TimePlus.TimeoutSince computes from the
        /// last receive tick, the timeout and the given tick.
        /// </summary>
        private void StartMessageReceiveTimer(long tickCount)
        {
            long interval = BriviNex.BaseLib.Threading.TimePlus.TimeoutSince(_lastMessageReceiveTick, MessageReceiveTimeout, tickCount);
            _messageReceiveTimer.Once(interval);
        }



        /// <summary>
        /// Each factory is called only from its lazy or per-publisher lookup, so an override
        /// decides which parser or processor instances are used.
        /// </summary>
        [return: global::JetBrains.Annotations.NotNullAttribute]
        protected virtual BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessageParser CreateUadpNetworkMessageParser()
        {
            return new UadpNetworkMessageParser();
        }


        [return: global::JetBrains.Annotations.NotNullAttribute]
        protected virtual BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDataSetPayloadProcessor CreateUadpDataSetPayloadProcessor()
        {
            // The data set payload processor is given this instance.
            return new UadpDataSetPayloadProcessor(this);
        }


        [return: global::JetBrains.Annotations.NotNullAttribute]
        protected virtual BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDiscoveryProbePayloadProcessor
            CreateUadpDiscoveryProbePayloadProcessor()
        {
            return new UadpDiscoveryProbePayloadProcessor();
        }


        [return: global::JetBrains.Annotations.NotNullAttribute]
        protected virtual BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDiscoveryAnnouncementPayloadProcessor
            CreateUadpDiscoveryAnnouncementPayloadProcessor()
        {
            return new UadpDiscoveryAnnouncementPayloadProcessor();
        }

        /// <summary>
        /// Dictionary key for one stored chunk. Equality includes ChunkOffset, so different chunks
        /// of one message are separate entries, while a resent chunk hits the same entry.
        /// </summary>
        private struct ChunkKey
        {
            public ChunkKey([global::JetBrains.Annotations.CanBeNullAttribute] object? publisherId,
                byte networkMessageType, ushort messageSequenceNumber, uint chunkOffset)
            {
                ChunkOffset = chunkOffset;
                MessageSequenceNumber = messageSequenceNumber;
                NetworkMessageType = networkMessageType;
                PublisherId = publisherId;
            }

            public uint ChunkOffset
            {
                get;
            }

            public ushort MessageSequenceNumber
            {
                get;
            }

            public byte NetworkMessageType
            {
                get;
            }

            [global::JetBrains.Annotations.CanBeNullAttribute]
            public object? PublisherId
            {
                get;
            }

            /// <summary>
            /// The dictionary's default comparer uses this override, because the struct does not
            /// implement IEquatable.
            /// </summary>
            public override bool Equals(object? obj)
            {
                if (obj is null)
                    return false;
                return obj is ChunkKey other && Equals(other);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // The hash is mixed with the factor 397 in an unchecked context, so overflow
                    // and the uint-to-int cast wrap instead of throwing.
                    int hashCode = (int) ChunkOffset;
                    hashCode = (hashCode * 397) ^ MessageSequenceNumber.GetHashCode();
                    hashCode = (hashCode * 397) ^ NetworkMessageType.GetHashCode();
                    // PublisherId's own hash is used. Ids that are equal under PublisherIdsEqual
                    // share a type and pass Equals, so they hash alike as long as that type keeps
                    // the usual Equals and GetHashCode contract.
                    hashCode = (hashCode * 397) ^ (PublisherId != null ? PublisherId.GetHashCode() : 0);
                    return hashCode;
                }
            }

            private bool Equals(ChunkKey other)
            {
                // PublisherIdsEqual is used here too, so null ids match each other and ids of
                // different runtime types never match.
                return ChunkOffset == other.ChunkOffset &&
                    MessageSequenceNumber == other.MessageSequenceNumber &&
                    NetworkMessageType == other.NetworkMessageType &&
                    PublisherIdsEqual(PublisherId, other.PublisherId);
            }
        }
    }
}
