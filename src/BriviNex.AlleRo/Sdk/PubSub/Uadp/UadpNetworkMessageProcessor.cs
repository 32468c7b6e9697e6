using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.IO.Compression;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp
{
    /// <summary>
    /// UADP network message processor.
    /// </summary>
    [InheritTesters(false)]
    internal class UadpNetworkMessageProcessor : NetworkMessageProcessor
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="UadpNetworkMessageProcessor"/> class.
        /// </summary>
        /// <param name="networkMessageProcessorCallbacks">Network message processor callbacks.</param>
        /// <param name="networkMessageParserCallbacks">Generic parsing callbacks.</param>
        /// <param name="uadpNetworkMessageProcessorCallbacks">The UADP network message processor callbacks.</param>
        /// <param name="uadpNetworkMessageParserCallbacks">UADP network message parser callbacks.</param>
        /// <param name="uadpRawDataParserCallbacks">The raw data parser callbacks.</param>
        /// <param name="dataSetMessageProcessorCallbacks">Data set message processor callbacks.</param>
        /// <param name="uadpDataSetMessageProcessorCallbacks">UADP data set message processor callbacks.</param>
        /// <param name="uadpDataSetPayloadProcessorCallbacks">UADP data set payload processor callbacks.</param>
        /// <param name="uadpDataSetPayloadParserCallbacks">UADP data set payload parser callbacks.</param>
        /// <param name="uadpDiscoveryProbePayloadParserCallbacks">UADP discovery probe payload parser callbacks.</param>
        /// <param name="uadpDiscoveryProbePayloadProcessorCallbacks">UADP discovery probe payload processor callbacks.</param>
        /// <param name="uadpDiscoveryAnnouncementPayloadParserCallbacks">UADP discovery announcement payload parser callbacks.</param>
        /// <param name="uadpDiscoveryAnnouncementPayloadProcessorCallbacks">UADP discovery announcement payload processor callbacks.</param>
        /// <param name="dataSetMetaDataCallback">The data set meta data callback.</param>
        public UadpNetworkMessageProcessor(
            [NotNull] INetworkMessageProcessorCallbacks networkMessageProcessorCallbacks,
            [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
            [NotNull] IUadpNetworkMessageProcessorCallbacks uadpNetworkMessageProcessorCallbacks,
            [NotNull] IUadpNetworkMessageParserCallbacks uadpNetworkMessageParserCallbacks,
            [NotNull] IUadpRawDataParserCallbacks uadpRawDataParserCallbacks,
            [NotNull] IDataSetMessageProcessorCallbacks dataSetMessageProcessorCallbacks,
            [NotNull] IUadpDataSetMessageProcessorCallbacks uadpDataSetMessageProcessorCallbacks,
            [NotNull] IUadpDataSetPayloadProcessorCallbacks uadpDataSetPayloadProcessorCallbacks,
            [NotNull] IUadpDataSetPayloadParserCallbacks uadpDataSetPayloadParserCallbacks,
            [NotNull] IUadpDiscoveryProbePayloadParserCallbacks uadpDiscoveryProbePayloadParserCallbacks,
            [NotNull] IUadpDiscoveryProbePayloadProcessorCallbacks uadpDiscoveryProbePayloadProcessorCallbacks,
            [NotNull] IUadpDiscoveryAnnouncementPayloadParserCallbacks uadpDiscoveryAnnouncementPayloadParserCallbacks,
            [NotNull] IUadpDiscoveryAnnouncementPayloadProcessorCallbacks uadpDiscoveryAnnouncementPayloadProcessorCallbacks,
            [NotNull] IDataSetMetaDataCallback dataSetMetaDataCallback)
            : base(
                Check.PassThroughNonNull(networkMessageProcessorCallbacks, nameof(networkMessageProcessorCallbacks)),
                Check.PassThroughNonNull(networkMessageParserCallbacks, nameof(networkMessageParserCallbacks)),
                Check.PassThroughNonNull(dataSetMetaDataCallback, nameof(dataSetMetaDataCallback)))
        {
            DataSetMessageProcessorCallbacks = dataSetMessageProcessorCallbacks;
            UadpDataSetMessageProcessorCallbacks = uadpDataSetMessageProcessorCallbacks;
            UadpDataSetPayloadParserCallbacks = uadpDataSetPayloadParserCallbacks;
            UadpDataSetPayloadProcessorCallbacks = uadpDataSetPayloadProcessorCallbacks;
            UadpDiscoveryAnnouncementPayloadParserCallbacks = uadpDiscoveryAnnouncementPayloadParserCallbacks;
            UadpDiscoveryAnnouncementPayloadProcessorCallbacks = uadpDiscoveryAnnouncementPayloadProcessorCallbacks;
            UadpDiscoveryProbePayloadParserCallbacks = uadpDiscoveryProbePayloadParserCallbacks;
            UadpDiscoveryProbePayloadProcessorCallbacks = uadpDiscoveryProbePayloadProcessorCallbacks;
            UadpNetworkMessageParserCallbacks = uadpNetworkMessageParserCallbacks;
            UadpNetworkMessageProcessorCallbacks = uadpNetworkMessageProcessorCallbacks;
            UadpRawDataParserCallbacks = uadpRawDataParserCallbacks;

            _initializeCreateUadpNetworkMessageParser = new Initialize<UadpNetworkMessageParser>(CreateUadpNetworkMessageParser);

            TraceSource.TraceEvent(TraceEventType.Information, 0,
                "{0:B} Network message parser callbacks: {1}",
                TracingLineage, NetworkMessageParserCallbacks);

            TraceSource.TraceEvent(TraceEventType.Information, 0,
                "{0:B} UADP network message parser callbacks: {1}",
                TracingLineage, UadpNetworkMessageParserCallbacks);
        }
        #endregion

        #region Private Fields

        [NotNull]
        private readonly Initialize<UadpNetworkMessageParser> _initializeCreateUadpNetworkMessageParser;

        #endregion

        #region Protected Properties

        /// <summary>
        /// Data set message processor callbacks.
        /// </summary>
        [NotNull]
        protected IDataSetMessageProcessorCallbacks DataSetMessageProcessorCallbacks { get; }

        /// <summary>
        /// UADP data set message processor callbacks.
        /// </summary>
        [NotNull]
        protected IUadpDataSetMessageProcessorCallbacks UadpDataSetMessageProcessorCallbacks { get; }

        /// <summary>
        /// UADP data set payload parser callbacks.
        /// </summary>
        [NotNull]
        protected IUadpDataSetPayloadParserCallbacks UadpDataSetPayloadParserCallbacks { get; }

        /// <summary>
        /// UADP data set payload processor callbacks.
        /// </summary>
        [NotNull]
        protected IUadpDataSetPayloadProcessorCallbacks UadpDataSetPayloadProcessorCallbacks { get; }

        /// <summary>
        /// UADP discovery announcement payload parser callbacks.
        /// </summary>
        [NotNull]
        protected IUadpDiscoveryAnnouncementPayloadParserCallbacks UadpDiscoveryAnnouncementPayloadParserCallbacks { get; }

        /// <summary>
        /// UADP discovery announcement payload processor callbacks.
        /// </summary>
        [NotNull]
        protected IUadpDiscoveryAnnouncementPayloadProcessorCallbacks UadpDiscoveryAnnouncementPayloadProcessorCallbacks { get; }

        /// <summary>
        /// UADP discovery probe payload parser callbacks.
        /// </summary>
        [NotNull]
        protected IUadpDiscoveryProbePayloadParserCallbacks UadpDiscoveryProbePayloadParserCallbacks { get; }

        /// <summary>
        /// UADP discovery probe payload processor callbacks.
        /// </summary>
        [NotNull]
        protected IUadpDiscoveryProbePayloadProcessorCallbacks UadpDiscoveryProbePayloadProcessorCallbacks { get; }

        /// <summary>
        /// UADP network message parser callbacks.
        /// </summary>
        [NotNull]
        protected IUadpNetworkMessageParserCallbacks UadpNetworkMessageParserCallbacks { get; }

        /// <summary>
        /// UADP network message processor callbacks.
        /// </summary>
        [NotNull]
        protected IUadpNetworkMessageProcessorCallbacks UadpNetworkMessageProcessorCallbacks { get; }

        /// <summary>
        /// UADP raw data parser callbacks.
        /// </summary>
        [NotNull]
        protected IUadpRawDataParserCallbacks UadpRawDataParserCallbacks { get; }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Creates a UADP data set message payload processor.
        /// </summary>
        /// <returns>UADP data set message processor.</returns>
        [NotNull]
        protected virtual UadpDataSetPayloadProcessor CreateUadpDataSetPayloadProcessor()
        {
            return new UadpDataSetPayloadProcessor(this,
                DataSetMessageProcessorCallbacks,
                UadpRawDataParserCallbacks,
                UadpDataSetMessageProcessorCallbacks,
                UadpDataSetPayloadParserCallbacks,
                UadpDataSetPayloadProcessorCallbacks,
                DataSetMetaDataCallback);
        }

        /// <summary>
        /// Creates a UADP discovery probe message payload processor.
        /// </summary>
        /// <returns>UADP discovery probe message payload processor.</returns>
        [NotNull]
        protected virtual UadpDiscoveryProbePayloadProcessor CreateUadpDiscoveryProbePayloadProcessor()
        {
            return new UadpDiscoveryProbePayloadProcessor(
                UadpDiscoveryProbePayloadParserCallbacks,
                UadpDiscoveryProbePayloadProcessorCallbacks);
        }


        /// <summary>
        /// Creates a UADP discovery announcement message payload processor.
        /// </summary>
        /// <returns>UADP discovery announcement message payload processor.</returns>
        [NotNull]
        protected virtual UadpDiscoveryAnnouncementPayloadProcessor CreateUadpDiscoveryAnnouncementPayloadProcessor()
        {
            return new UadpDiscoveryAnnouncementPayloadProcessor(
                UadpDiscoveryAnnouncementPayloadParserCallbacks,
                UadpDiscoveryAnnouncementPayloadProcessorCallbacks);
        }


        /// <summary>
        /// Creates a UADP network message parser.
        /// </summary>
        [NotNull]
        protected virtual UadpNetworkMessageParser CreateUadpNetworkMessageParser()
        {
            return new UadpNetworkMessageParser();
        }

        /// <summary>
        /// Gets a UADP network message parser.
        /// </summary>
        [NotNull]
        protected UadpNetworkMessageParser GetUadpNetworkMessageParser()
        {
            return _initializeCreateUadpNetworkMessageParser.Value;
        }

        /// <summary>
        /// Called when unsupported network message type is detected.
        /// </summary>
        /// <param name="networkMessageType">Unsupported network message type.</param>
        /// <param name="origin">Origin of the data.</param>
        protected virtual void OnUnsupportedNetworkMessageType(byte networkMessageType, [NotNull] object origin)
        {
            TraceSource.TraceEvent(TraceEventType.Warning, 0,
                "{0:B} Unsupported network message type {1} from {2}",
                TracingLineage, networkMessageType, origin);
        }

        /// <summary>
        /// Rejects the network message.
        /// </summary>
        /// <param name="uadpNetworkMessageRejectionReasons">The reasons for the network message rejection.</param>
        /// <param name="value">The value received that caused the rejection, if applicable.</param>
        protected virtual void OnReject(UadpNetworkMessageRejectionReasons uadpNetworkMessageRejectionReasons, [CanBeNull] object value)
        {
            TraceSource.TraceEvent(TraceEventType.Information, 0,
                "{0:B} Reject '{1}': {2}",
                TracingLineage, uadpNetworkMessageRejectionReasons, value);
        }

        /// <summary>
        /// Consumes and processes network message data from the specified buffer.
        /// </summary>
        /// <param name="tickReceived">Tick count when the data was received.</param>
        /// <param name="dateTimeOffsetReceived">Time stamp of when the data was received.</param>
        /// <param name="origin">Origin of the data.</param>
        /// <param name="buffer">Data buffer.</param>
        /// <param name="retain">The Retain flag if given extension field is present, false otherwise.</param>
        /// <param name="compressed">Compression flag.</param>
        protected override void Process(long tickReceived, DateTimeOffset dateTimeOffsetReceived, object origin, byte[] buffer, bool retain, bool compressed)
        {
            using (MemoryStream memoryStream = new MemoryStream(buffer, false))
            {
                // Get a UADP network message parser
                UadpNetworkMessageParser uadpNetworkMessageParser = GetUadpNetworkMessageParser();

                // Parse the stream
                var parseResult = uadpNetworkMessageParser.Parse(
                    tickReceived, dateTimeOffsetReceived, origin, memoryStream,
                    NetworkMessageParserCallbacks,
                    UadpNetworkMessageParserCallbacks,
                    UadpRawDataParserCallbacks,
                    DataSetMetaDataCallback,
                    retain, compressed);

                // The stream position tells how far parsing got, so it is attached to the
                // exception together with the buffer before the failure is signalled.
                if (!parseResult.Succeeded)
                {
                    MessageProcessor.AddBufferAndBytesConsumed(parseResult.Exception, buffer, memoryStream);
                    SignalParseFailure(tickReceived, dateTimeOffsetReceived, uadpNetworkMessageParser, parseResult);
                    // A failed parse yields no message or rejection reason, so nothing further can
                    // be done with this buffer.
                    return;
                }

                (UadpNetworkMessageRejectionReasons uadpNetworkMessageRejectionReasons,
                    UadpNetworkMessage uadpNetworkMessage,
                    object rejectionValue) = parseResult.Value;

                // Did we reject it?
                if (uadpNetworkMessageRejectionReasons != UadpNetworkMessageRejectionReasons.None)
                {
                    // Try to recognize the message as a common JSON one, which could still look as an array of UTF8 bytes as well.
                    if (uadpNetworkMessageRejectionReasons == UadpNetworkMessageRejectionReasons.Version)
                    {
                        // The JSON and GZIP guesses run only for a Version rejection, because text
                        // or compressed bytes fail the version check first. An empty buffer cannot
                        // start with a bracket, so it falls through to the GZIP test and then to
                        // the generic rejection.
                        if (buffer.Length > 0)
                        {
                            byte firstByte = buffer[0];
                            // A leading '{' or '[' is treated as JSON. The whole buffer is decoded
                            // as UTF-8 only to put a short excerpt, cut to 20 characters, into the
                            // error text.
                            if (firstByte == '{' || firstByte == '[')
                            {
                                string message = Encoding.UTF8.GetString(buffer);
                                SignalParseFailure(tickReceived, dateTimeOffsetReceived, uadpNetworkMessageParser,
                                    ValueResult.Failure<(UadpNetworkMessageRejectionReasons uadpNetworkMessageRejectionReasons, UadpNetworkMessage uadpNetworkMessage, object rejectionValue)>(
                                        new CustomException($"The UADP network message looks like JSON message instead. Text: \"{message.ReplaceLineBreaks(" ").Ellipt(20)}\".").SetErrorId("BriviNex.{DA8E18F6}")));
                                // Returning here keeps a JSON-looking buffer from also being
                                // reported through OnReject.
                                return;
                            }
                        }
                    }

                    // Try to recognize the message as a GZIP-encoded one
                    if (uadpNetworkMessageRejectionReasons == UadpNetworkMessageRejectionReasons.Version)
                    {
                        // This runs only when the buffer did not look like JSON. A buffer with a
                        // GZIP header is reported as a parse failure instead of a plain rejection.
                        if (CompressionUtilities.HasGZipHeader(buffer))
                        {
                            SignalParseFailure(tickReceived, dateTimeOffsetReceived, uadpNetworkMessageParser,
                                ValueResult.Failure<(UadpNetworkMessageRejectionReasons uadpNetworkMessageRejectionReasons, UadpNetworkMessage uadpNetworkMessage, object rejectionValue)>(
                                    new CustomException($"The UADP network message is probably compressed using GZIP. Bytes: {buffer.ToString(ArrayFormattingParameters.OfByteHexLimitedTo5)}").SetErrorId("BriviNex.{F3BA93F4}")));
                            // Returning here keeps a GZIP-looking buffer from also being reported
                            // through OnReject.
                            return;
                        }
                    }

                    // Generic behavior
                    OnReject(uadpNetworkMessageRejectionReasons, rejectionValue);

                    // A rejected message never reaches chunk reassembly or payload processing.
                    return;
                }

                // Are we dealing with a chunked message?
                if (uadpNetworkMessage.IsChunkMessage && (uadpNetworkMessage.Payload != null))
                {
                    // Process a chunk (or the whole message, if this is the last one).
                    ProcessChunkedMessage(tickReceived, dateTimeOffsetReceived, origin,
                        uadpNetworkMessage, UadpNetworkMessageProcessorCallbacks.MaximumChunkReassemblySequenceNumberDifference);
                    // A chunk is not processed on its own. ProcessChunkedMessage calls
                    // ProcessUnchunkedMessage only after every byte of the message has arrived. A
                    // chunk-flagged message with a null payload skips this branch and is processed
                    // as unchunked.
                    return;
                }

                // Process this (unchunked) network message
                ProcessUnchunkedMessage(tickReceived, dateTimeOffsetReceived, origin,
                    uadpNetworkMessage, UadpNetworkMessageProcessorCallbacks.MaximumChunkReassemblySequenceNumberDifference);
            }
        }


        /// <summary>
        /// Process network message chunk.
        /// </summary>
        /// <param name="tickReceived">Tick count when the data was received.</param>
        /// <param name="dateTimeOffsetReceived">Time stamp of when the data was received.</param>
        /// <param name="origin">Origin of the data.</param>
        /// <param name="uadpNetworkMessage">The UADP message.</param>
        /// <param name="maximumChunkReassemblySequenceNumberDifference">Maximum allowable difference of sequence numbers of consecutive chunked messages.</param>
        protected void ProcessChunkedMessage(long tickReceived, DateTimeOffset dateTimeOffsetReceived, [NotNull] object origin,
            [NotNull] UadpNetworkMessage uadpNetworkMessage, int maximumChunkReassemblySequenceNumberDifference)
        {
            // Parse chunk payload.
            using (MemoryStream memoryStream = new MemoryStream(uadpNetworkMessage.Payload, false))
            {
                // Parse the stream
                var parseResult = ParseChunkedMessagePayload(memoryStream);
                // A bad chunk payload is reported with its publisher and writer group, and it is
                // never stored, so it cannot count toward any reassembly.
                if (!parseResult.Succeeded)
                {
                    SignalParseFailure(tickReceived, dateTimeOffsetReceived, this, parseResult,
                        uadpNetworkMessage.PublisherId, uadpNetworkMessage.WriterGroupId);
                    return;
                }

                UadpChunkedMessage uadpChunkedMessage = parseResult.Value;

                // Safely access the chunk assembly area.
                lock (_chunkAssemblyArea)
                {
                    // Remember this chunk.
                    uint totalSize = uadpChunkedMessage.TotalSize;
                    // The key holds the publisher, message type, sequence number and offset. A
                    // repeated chunk at the same offset therefore replaces the stored one and is
                    // counted only once.
                    ChunkKey chunkKey = new ChunkKey(uadpNetworkMessage.PublisherId, uadpNetworkMessage.NetworkMessageType, uadpChunkedMessage.MessageSequenceNumber, uadpChunkedMessage.ChunkOffset);
                    // Storing, summing, copying and removing all happen under one lock, so two
                    // threads cannot both complete and assemble the same message.
                    _chunkAssemblyArea[chunkKey] = (totalSize, uadpChunkedMessage.ChunkData, uadpNetworkMessage.Signed, uadpNetworkMessage.Encrypted, uadpNetworkMessage.Retain, uadpNetworkMessage.Compressed);

                    // Determine the total number of bytes received so far, for (PublisherId, MessageSequenceNumber) pair.
                    ulong bytesReceived = 0;
                    // Chunks count toward completion only when publisher, message type, sequence
                    // number and total size all match. A chunk that claims a different total size
                    // for the same sequence number stays apart. For example, chunks of 40, 40 and
                    // 20 bytes with a total size of 100 complete the message on the third arrival.
                    foreach (var pair in _chunkAssemblyArea)
                    {
                        if (PublisherIdsEqual(pair.Key.PublisherId, chunkKey.PublisherId))
                        {
                            if (pair.Key.NetworkMessageType == chunkKey.NetworkMessageType)
                            {
                                // The total size is part of the match, so one chunk cannot
                                // complete another message whose stated size differs.
                                if (pair.Key.MessageSequenceNumber == chunkKey.MessageSequenceNumber && pair.Value.totalSize == totalSize)
                                {
                                    bytesReceived += (ulong)pair.Value.chunkData.Length;
                                }
                            }
                        }
                    }

                    // Completion requires an exact byte count. Until then the chunks stay in the
                    // area and wait for more chunks or for garbage collection.
                    if (bytesReceived == totalSize)
                    {
                        // OK, we have received the whole message.
                        bool signed = true;
                        // The flags start at the identity of their operators. The assembled
                        // message counts as signed, encrypted and retained only if every chunk
                        // was, and as compressed if any chunk was.
                        bool encrypted = true;
                        bool retain = true;
                        bool compressed = false;

                        // Reassemble the buffer.
                        byte[] assembledBuffer = new byte[(int)totalSize];
                        // Removal is done after the loop, because a dictionary cannot be changed
                        // while it is being enumerated.
                        List<ChunkKey> keysToBeRemoved = new List<ChunkKey>();
                        foreach (var pair in _chunkAssemblyArea)
                        {
                            if (PublisherIdsEqual(pair.Key.PublisherId, chunkKey.PublisherId))
                            {
                                if (pair.Key.NetworkMessageType == chunkKey.NetworkMessageType)
                                {
                                    if (pair.Key.MessageSequenceNumber == chunkKey.MessageSequenceNumber && pair.Value.totalSize == totalSize)
                                    {
                                        long offset = pair.Key.ChunkOffset;
                                        // ParseChunkedMessagePayload already checked that offset
                                        // plus length does not exceed the total size, so this copy
                                        // stays inside the assembled buffer.
                                        Array.Copy(pair.Value.chunkData, 0, assembledBuffer, offset, pair.Value.chunkData.Length);
                                        keysToBeRemoved.Add(pair.Key);

                                        signed &= pair.Value.signed;
                                        encrypted &= pair.Value.encrypted;
                                        retain &= pair.Value.retain;
                                        compressed |= pair.Value.compressed;
                                    }
                                }
                            }
                        }

                        // The used chunks are removed before the assembled message is processed,
                        // so a later chunk with the same sequence number starts a new reassembly.
                        _chunkAssemblyArea.RemoveRange(keysToBeRemoved);

                        // Process assembled buffer
                        {
                            // Parse the stream
                            UadpNetworkMessage assembledMessage = new UadpNetworkMessage(
                                tickReceived, dateTimeOffsetReceived, origin,
                                // Chunk flag - pass false because this is already assembled chunk.
                                false,
                                uadpNetworkMessage.NetworkMessageType,
                                uadpNetworkMessage.PublisherId,
                                uadpNetworkMessage.DataSetClassId,
                                uadpNetworkMessage.WriterGroupId,
                                uadpNetworkMessage.GroupVersion,
                                uadpNetworkMessage.NetworkMessageNumber,
                                uadpNetworkMessage.SequenceNumber,
                                uadpNetworkMessage.DataSetWriterIds,
                                uadpNetworkMessage.Timestamp,
                                uadpNetworkMessage.Picoseconds,
                                uadpNetworkMessage.PromotedFields,
                                signed,
                                encrypted,
                                // Security footer size - pass disambiguated security footer size as -1
                                -1L,
                                assembledBuffer,
                                retain,
                                compressed);

                            // This runs while the chunk lock is still held. CollectGarbage takes
                            // the same lock from here, and the Monitor lock allows a thread to
                            // enter it again.
                            ProcessUnchunkedMessage(tickReceived, dateTimeOffsetReceived, origin,
                                assembledMessage, maximumChunkReassemblySequenceNumberDifference);
                        }
                    }

                    // Collect garbage
                    CollectGarbage(uadpNetworkMessage.PublisherId, uadpNetworkMessage.NetworkMessageType,
                        uadpChunkedMessage.MessageSequenceNumber, maximumChunkReassemblySequenceNumberDifference);
                }
            }
        }

        /// <summary>
        /// Process non-chunked message.
        /// </summary>
        /// <param name="tickReceived">Tick count when the data was received.</param>
        /// <param name="dateTimeOffsetReceived">Time stamp of when the data was received.</param>
        /// <param name="origin">Origin of the data.</param>
        /// <param name="uadpNetworkMessage">The UADP message.</param>
        /// <param name="maximumChunkReassemblySequenceNumberDifference">Maximum allowable difference of sequence numbers of consecutive chunked messages.</param>
        protected virtual void ProcessUnchunkedMessage(long tickReceived, DateTimeOffset dateTimeOffsetReceived, [NotNull] object origin,
            [NotNull] UadpNetworkMessage uadpNetworkMessage, int maximumChunkReassemblySequenceNumberDifference)
        {
            // Every complete message is announced first, including reassembled ones and those of
            // unsupported type.
            NetworkMessageProcessorCallbacks.OnNetworkMessage(uadpNetworkMessage);

            // Process the network message payload.
            byte networkMessageType = uadpNetworkMessage.NetworkMessageType;
            // -1 means no sequence number is known. Discovery probes and unsupported types leave
            // it at -1, so they never trigger garbage collection.
            long lastProcessedSequenceNumber = -1;
            switch (networkMessageType)
            {
                case (byte)UadpNetworkMessageType.DataSet:
                    var uadpDataSetPayloadProcessor = GetUadpDataSetPayloadProcessor(uadpNetworkMessage);
                    uadpDataSetPayloadProcessor.OnNext((tickReceived, dateTimeOffsetReceived, origin, uadpNetworkMessage));
                    // The payload processor's last sequence number drives garbage collection of
                    // older chunks.
                    lastProcessedSequenceNumber = uadpDataSetPayloadProcessor.LastProcessedSequenceNumber;
                    break;
                case (byte)UadpNetworkMessageType.DiscoveryProbe:
                    var uadpDiscoveryProbePayloadProcessor = GetUadpDiscoveryProbePayloadProcessor(uadpNetworkMessage);
                    uadpDiscoveryProbePayloadProcessor.OnNext((tickReceived, dateTimeOffsetReceived, origin, uadpNetworkMessage));
                    break;
                case (byte)UadpNetworkMessageType.DiscoveryAnnouncement:
                    var uadpDiscoveryAnnouncementPayloadProcessor = GetUadpDiscoveryAnnouncementPayloadProcessor(uadpNetworkMessage);
                    uadpDiscoveryAnnouncementPayloadProcessor.OnNext((tickReceived, dateTimeOffsetReceived, origin, uadpNetworkMessage));
                    lastProcessedSequenceNumber = uadpDiscoveryAnnouncementPayloadProcessor.LastProcessedSequenceNumber;
                    break;
                default:
                    OnUnsupportedNetworkMessageType(networkMessageType, origin);
                    break;
            }

            // Collect garbage, if relevant.
            if (lastProcessedSequenceNumber != -1)
            {
                // The cast to ushort relies on the value not being -1; chunk sequence numbers are
                // 16-bit.
                CollectGarbage(uadpNetworkMessage.PublisherId, networkMessageType,
                    (ushort)lastProcessedSequenceNumber, maximumChunkReassemblySequenceNumberDifference);
            }
        }

        /// <summary>
        /// Discards stored chunks of the same publisher and message type whose sequence number is
        /// too far from the given one. Such chunks can no longer be completed.
        /// </summary>
        private void CollectGarbage([CanBeNull] object publisherId, byte networkMessageType,
            ushort messageSequenceNumber, int maximumChunkReassemblySequenceNumberDifference)
        {
            lock (_chunkAssemblyArea)
            {
                // Collect chunks to be cleaned up.
                List<ChunkKey> keysToBeRemoved = new List<ChunkKey>();
                foreach (var pair in _chunkAssemblyArea)
                {
                    if (PublisherIdsEqual(pair.Key.PublisherId, publisherId))
                    {
                        if (pair.Key.NetworkMessageType == networkMessageType)
                        {
                            // Chunk sequence numbers are UInt16, so the formula is evaluated with
                            // UInt16 arithmetic.
                            SequenceNumberType sequenceNumberType = SequenceNumberType.UInt16;
                            long formulaResult = sequenceNumberType.Formula(messageSequenceNumber, pair.Key.MessageSequenceNumber);
                            int checkResult = SequenceNumberType.UInt16.CheckFormulaResult(formulaResult);
                            // With the default difference of 2, a positive check result removes
                            // the entry once the formula result is at least 2. A zero check result
                            // (the same sequence number) keeps the entry, whose chunks may still
                            // be reassembled.
                            if ((checkResult > 0) && (formulaResult + 1 > maximumChunkReassemblySequenceNumberDifference))
                            {
                                keysToBeRemoved.Add(pair.Key);
                            }
                        }
                    }
                }
                _chunkAssemblyArea.RemoveRange(keysToBeRemoved);
            }
        }

        #endregion

        #region Private Methods

        [NotNull]
        private UadpDataSetPayloadProcessor GetUadpDataSetPayloadProcessor([NotNull] UadpNetworkMessage uadpNetworkMessage)
        {
            lock (_uadpDataSetPayloadProcessorDictionary)
            {
                // Payload processors are kept per publisher-id key, so each publisher keeps its
                // own sequence state. The three dictionaries each have their own lock.
                object publisherIdKey = GetPublisherIdKey(uadpNetworkMessage.PublisherId);
                if (!_uadpDataSetPayloadProcessorDictionary.TryGetValue(publisherIdKey, out UadpDataSetPayloadProcessor result))
                {
                    // Auto-create
                    result = CreateUadpDataSetPayloadProcessor();
                    // The processor is created while the lock is held, so concurrent first
                    // messages from one publisher share a single instance.
                    _uadpDataSetPayloadProcessorDictionary.AddNew(publisherIdKey, result);
                }
                return result;
            }
        }

        [NotNull]
        private UadpDiscoveryProbePayloadProcessor GetUadpDiscoveryProbePayloadProcessor([NotNull] UadpNetworkMessage uadpNetworkMessage)
        {
            lock (_uadpDiscoveryProbePayloadProcessorDictionary)
            {
                // Probe processors are kept per publisher-id key, in the same way as data set
                // processors.
                object publisherIdKey = GetPublisherIdKey(uadpNetworkMessage.PublisherId);
                if (!_uadpDiscoveryProbePayloadProcessorDictionary.TryGetValue(publisherIdKey, out UadpDiscoveryProbePayloadProcessor result))
                {
                    // Auto-create
                    result = CreateUadpDiscoveryProbePayloadProcessor();
                    _uadpDiscoveryProbePayloadProcessorDictionary.AddNew(publisherIdKey, result);
                }
                return result;
            }
        }

        [NotNull]
        private UadpDiscoveryAnnouncementPayloadProcessor GetUadpDiscoveryAnnouncementPayloadProcessor([NotNull] UadpNetworkMessage uadpNetworkMessage)
        {
            lock (_uadpDiscoveryAnnouncementPayloadProcessorDictionary)
            {
                // Announcement processors are kept per publisher-id key, in the same way as data
                // set processors.
                object publisherIdKey = GetPublisherIdKey(uadpNetworkMessage.PublisherId);
                if (!_uadpDiscoveryAnnouncementPayloadProcessorDictionary.TryGetValue(publisherIdKey, out UadpDiscoveryAnnouncementPayloadProcessor result))
                {
                    // Auto-create
                    result = CreateUadpDiscoveryAnnouncementPayloadProcessor();
                    _uadpDiscoveryAnnouncementPayloadProcessorDictionary.AddNew(publisherIdKey, result);
                }
                return result;
            }
        }


        [NotNull]
        private ValueResult<UadpChunkedMessage> ParseChunkedMessagePayload([NotNull] Stream stream)
        {
            // Create a decoder.
            BinaryDecoder decoder = new BinaryDecoder(stream, ServiceMessageContext, false);
            try
            {
                // ChunkSequenceNumber : Uint16
                ushort chunkSequenceNumber = decoder.ReadUInt16(null);
                // TotalSize : UInt32
                uint totalSize = decoder.ReadUInt32(null);
                // ChunkOffset : UInt32
                uint chunkOffset = decoder.ReadUInt32(null);
                // ChunkData : String (byte array)
                byte[] chunkData = decoder.ReadByteString(null);
                // OPC UA 1.05 does specify tht chunk data is mandatory, wjile OPC UA 1.04 does not seem to be making it obligatory. (Conservative approach.)
                if (chunkData == null)
                {
                    // A null ChunkData is rejected, so the stored data array is never null when
                    // lengths are summed later.
                    return ValueResult.Failure<UadpChunkedMessage>(new UAEngineException(UAPubSubEngineErrorCodes.UadpNetworkMessageChunkDataNull,
                        "ChunkData must not be null in chunked NetworkMessage."));
                }
                // The chunk must lie within the total size of the message.
                if (totalSize > int.MaxValue || (ulong)chunkOffset + (ulong)chunkData.Length > totalSize)
                {
                    return ValueResult.Failure<UadpChunkedMessage>(new UAEngineException(UAPubSubEngineErrorCodes.UadpNetworkMessageChunkDataNull,
                        "ChunkOffset and ChunkData must lie within TotalSize in chunked NetworkMessage."));
                }
                // Return result
                return ValueResult.Success(new UadpChunkedMessage(chunkSequenceNumber, totalSize, chunkOffset, chunkData));
            }
            catch (Exception exception)
            {
                // Only the decoder's expected exceptions become a failure result. Any other
                // exception is rethrown.
                if (BinaryDecoderUtilities.IsExpectedException(exception))
                {
                    // We need to check EOF exception type specifically here.
                    if (exception is EndOfStreamException)
                    {
                        exception.AddDetail("This may indicate a malformed UADP chunked message payload.");
                    }

                    (exception as ServiceResultException)?.ImproveMessage();
                    return ValueResult.Failure<UadpChunkedMessage>(exception);
                }
                throw;
            }
            finally
            {
                // Detach the stream from the decoder, so that the caller can keep using the stream.
                decoder.Detach();
            }
        }

        #endregion

        #region Private Constants
        /// <summary>
        /// This is the default for the allowed sequence-number distance used by garbage collection.
        /// </summary>
        public const int DefaultMaximumChunkReassemblySequenceNumberDifference = 2;
        #endregion

        #region TraceSource

        /// <summary>
        /// Trace source name. Used both for the <see cref="TraceSource"/> instance and for the switch name.
        /// </summary>
        private const string TraceSourceName = "BriviNex.EasyOpc.UA.Sdk.UadpNetworkMessageProcessor";

        /// <summary>
        /// Trace source.
        /// </summary>
        [NotNull]
        [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "Processing of UADP network messages.")]
        [SwitchDefault(TraceSourceName, "Error")]
        [TraceSource(TraceSourceName)]
        private static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

        #endregion

        #region Private Fields
        /// <summary>
        /// This is shared by all publishers and is guarded by locking on the dictionary itself. The
        /// value keeps each chunk's stated total size and flags for the match and combine steps
        /// during reassembly.
        /// </summary>
        [NotNull]
        private readonly Dictionary<ChunkKey, (uint totalSize, byte[] chunkData, bool signed, bool encrypted, bool retain, bool compressed)> _chunkAssemblyArea
            = new Dictionary<ChunkKey, (uint totalSize, byte[] chunkData, bool signed, bool encrypted, bool retain, bool compressed)>();

        [ElementsNotNull, NotNull]
        private readonly Dictionary<object, UadpDataSetPayloadProcessor> _uadpDataSetPayloadProcessorDictionary = new Dictionary<object, UadpDataSetPayloadProcessor>();

        [ElementsNotNull, NotNull]
        private readonly Dictionary<object, UadpDiscoveryProbePayloadProcessor> _uadpDiscoveryProbePayloadProcessorDictionary = new Dictionary<object, UadpDiscoveryProbePayloadProcessor>();

        [ElementsNotNull, NotNull]
        private readonly Dictionary<object, UadpDiscoveryAnnouncementPayloadProcessor> _uadpDiscoveryAnnouncementPayloadProcessorDictionary = new Dictionary<object, UadpDiscoveryAnnouncementPayloadProcessor>();
        #endregion

        #region Private Structures

        /// <summary>
        /// Identifies one chunk. Two chunks are equal when offset, sequence number and message type
        /// match and PublisherIdsEqual holds for their publisher ids.
        /// </summary>
        private readonly struct ChunkKey : IEquatable<ChunkKey>
        {
            #region Public Methods

            /// <summary>
            /// Determines whether the specified Object is equal to the current Object.
            /// </summary>
            /// <returns>
            /// true if the specified Object is equal to the current Object; otherwise, false.
            /// </returns>
            /// <param name="other">Other item to compare to.</param>
            public bool Equals(ChunkKey other)
            {
                // The publisher id is compared with PublisherIdsEqual rather than reference
                // equality, because it is a boxed object.
                return
                    ChunkOffset == other.ChunkOffset &&
                    MessageSequenceNumber == other.MessageSequenceNumber &&
                    NetworkMessageType == other.NetworkMessageType &&
                    PublisherIdsEqual(PublisherId, other.PublisherId);
            }

            /// <summary>
            /// Determines whether the specified Object is equal to the current Object.
            /// </summary>
            /// <returns>
            /// true if the specified Object is equal to the current Object; otherwise, false.
            /// </returns>
            /// <param name="obj">Other object to compare to.</param>
            [MustUseReturnValue]
            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;

                return obj is ChunkKey otherOne
                    ? Equals(otherOne) : false;
            }

            /// <summary>
            /// Serves as a hash function for a particular type.
            /// </summary>
            /// <returns>A hash code for the current <see cref="T:System.Object"/>.
            /// </returns>
            [MustUseReturnValue]
            public override int GetHashCode()
            {
                unchecked
                {
                    // unchecked lets the multiplication overflow silently. The 397 multiplier
                    // mixes the fields, and a null publisher id contributes 0.
                    int result = (int)ChunkOffset;
                    result = (result * 397) ^ MessageSequenceNumber.GetHashCode();
                    result = (result * 397) ^ NetworkMessageType.GetHashCode();
                    result = (result * 397) ^ (PublisherId != null ? PublisherId.GetHashCode() : 0);
                    return result;
                }
            }

            #endregion

            #region Construction

            /// <summary>
            /// Initializes a new instance of the <see cref="ChunkKey"/> structure.
            /// </summary>
            /// <param name="publisherId">Publisher ID.</param>
            /// <param name="networkMessageType">Network message type.</param>
            /// <param name="messageSequenceNumber">Message sequence number.</param>
            /// <param name="chunkOffset">Chunk offset.</param>
            public ChunkKey([CanBeNull] object publisherId, byte networkMessageType, ushort messageSequenceNumber, uint chunkOffset)
            {
                ChunkOffset = chunkOffset;
                MessageSequenceNumber = messageSequenceNumber;
                NetworkMessageType = networkMessageType;
                PublisherId = publisherId;
            }
            #endregion

            #region Public Properties

            /// <summary>
            /// Chunk offset property.
            /// </summary>
            public uint ChunkOffset { get; }

            /// <summary>
            /// Message sequence number property.
            /// </summary>
            public ushort MessageSequenceNumber { get; }

            /// <summary>
            /// Network message type property.
            /// </summary>
            public byte NetworkMessageType { get; }

            /// <summary>
            /// Publisher ID property.
            /// </summary>
            [CanBeNull]
            public object PublisherId { get; }

            #endregion
        }
        #endregion
    }
}
