/*
 * Turns the data set messages of registered UADP data set message generators into network message
 * payloads and hands each payload to a UADP network message generator. Generate holds one lock
 * while it pulls messages from every registered generator and builds elements that carry sequence
 * numbers, padding and keep-alives. It then gives each element a network message number, groups
 * the elements by that number and encodes each group as one payload. An element gets its
 * generator's fixed number or the next free one, and a new number opens whenever
 * MaxNetworkMessageSize would be exceeded; a single oversize element is split into chunks that
 * each get their own number. Per-generator sequence counters and last-activity ticks persist
 * across calls and are keyed by reference identity. Failures go to OnFormatFailure, and only the
 * affected element or message is skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Security;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    /// <summary>
    /// A UADP DataSet Payload generator.
    /// </summary>
    /// <seealso cref="UadpNetworkMessageGenerator"/>
    /// <seealso cref="UadpNetworkMessageGenerator.PayloadGeneratorObject"/>
    /// <seealso cref="UadpDataSetMessageGenerator"/>
    internal class UadpDataSetPayloadGenerator : UadpMessagePayloadGenerator
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UadpDataSetPayloadGenerator()
        {
            // BinaryEncoder in FormatChunkedMessagePayload uses this context when it writes the
            // chunk fields.
            this.ServiceMessageContext = new ServiceMessageContext();
            // The factory delegate runs on the first Value access, not here, so a subclass
            // override of CreateUadpDataSetPayloadFormatter is honoured. The single formatter it
            // returns is then reused for every unchunked payload and every oversize element.
            this._lazyUadpDataSetPayloadFormatter = new Lazy<UadpDataSetPayloadFormatter>(this.CreateUadpDataSetPayloadFormatter);
        }

        /// <summary>
        /// Gets an encoding flags from the data set message generator.
        /// </summary>
        /// <param name="uadpDataSetMessageGenerator">UADP DataSet message generator.</param>
        /// <returns>Encoding flags.</returns>
        private static byte GetEncodingFlags([NotNull] UadpDataSetMessageGenerator uadpDataSetMessageGenerator)
        {
            // Variant is tested first, so a mask that both tests accept yields 0x00; a mask that
            // neither accepts falls through to 0x02.
            var dataSetFieldContentMask = uadpDataSetMessageGenerator.DataSetFieldContentMask;
            if (dataSetFieldContentMask.IsRepresentedAsVariant())
                return 0x00;
            if (dataSetFieldContentMask.IsRepresentedAsRawData())
                return 0x01;
            return 0x02;
        }

        /// <summary>
        /// Allow sizes.
        /// </summary>
        public virtual bool AllowSizes
        {
            // Passed unchanged to every UadpDataSetPayloadFormatter.Format call in this class.
            get { return false; }
        }

        /// <summary>
        /// Data Set Ordering.
        /// </summary>
        public virtual DataSetOrderingType DataSetOrdering
        {
            // Undefined leaves generators in hash set order. AscendingWriterId sorts them by
            // DataSetWriterId. AscendingWriterIdSingle sorts them the same way and also puts every
            // auto-numbered data set message into a network message of its own.
            get { return DataSetOrderingType.Undefined; }
        }

        /// <summary>
        /// Keep-alive period.
        /// </summary>
        public virtual double KeepAlivePeriod
        {
            // A negative value turns off keep-alive handling in PullDataSetMessageElements; the
            // value is compared against differences of the currentTick values passed to Generate.
            get { return -1; }
        }

        /// <summary>
        /// Maximum network message size.
        /// </summary>
        public virtual uint MaxNetworkMessageSize
        {
            // Zero means no limit, so auto-numbered elements are never split across network
            // messages or chunked for size.
            get { return 0; }
        }

        /// <summary>
        /// Adds the specified data set message generator.
        /// </summary>
        /// <param name="uadpDataSetMessageGenerator">The UADP data set message generator.</param>
        /// <seealso cref="RemoveDataSetMessageGenerator"/>
        public void AddDataSetMessageGenerator([NotNull] UadpDataSetMessageGenerator uadpDataSetMessageGenerator)
        {
            // Takes the same lock as Generate, so the set never changes while a generation pass is
            // enumerating it.
            lock (_serialize)
                _uadpDataSetMessageGeneratorSet.AddNew(uadpDataSetMessageGenerator);
        }

        /// <summary>
        /// Creates a UADP DataSet Payload formatter.
        /// <para>
        /// Although the caller may cache the formatter instance and reuse it multiple times,
        /// as of this version, the formatters are stateless and thus thread-safe and reusable.
        /// Creating a new instance each time also should be acceptable from performance perspective.
        /// </para>
        /// </summary>
        /// <returns>An initialized instance of UADP DataSet Payload formatter.</returns>
        [NotNull]
        public virtual UadpDataSetPayloadFormatter CreateUadpDataSetPayloadFormatter()
        {
            // Called only once per instance, through the lazy field, to get the formatter this
            // class uses internally.
            return new UadpDataSetPayloadFormatter();
        }

        /// <summary>
        /// Generates a UADP NetworkMessage Payload.
        /// </summary>
        /// <param name="currentTick">The instant for which to generate.</param>
        /// <param name="uadpNetworkMessageGenerator">UADP NetworkMessage generator.</param>
        /// <seealso cref="UadpNetworkMessageGenerator.NetworkMessageReady"/>
        public override void Generate(long currentTick, UadpNetworkMessageGenerator uadpNetworkMessageGenerator)
        {
            // Read once so that size estimation and payload offset computation in this pass agree
            // on whether security is on.
            var securityEnabled = uadpNetworkMessageGenerator.SecurityEnabled;

            // The three size functions hide the security overhead from the sizing code, which
            // calls them the same way whether or not security is enabled.
            Func<int> messageNonceSizeFunction;
            Func<long, int> securityFooterSizeFunction;
            Func<int> signatureSizeFunction;
            if (securityEnabled)
            {
                // When the security methods cannot be obtained, the failure is reported and
                // nothing is pulled or generated for this tick.
                var obtainSenderSecurityMethodsResult = uadpNetworkMessageGenerator.ObtainSenderSecurityMethods(currentTick);
                if (!obtainSenderSecurityMethodsResult.Succeeded)
                {
                    this.OnFormatFailure(obtainSenderSecurityMethodsResult);
                    return;
                }
                SenderSecurityMethods senderSecurityMethods = obtainSenderSecurityMethodsResult.Value;

                messageNonceSizeFunction = () => senderSecurityMethods.MessageNonceSize;
                // The footer size is the growth caused by encryption; for example, if the function
                // maps a 100-byte payload to 112 bytes, the footer is 12. Without an encryption
                // function it is -1.
                securityFooterSizeFunction = (payloadSize) =>
                {
                    var encryptFunction = senderSecurityMethods.ComputeEncryptedSizeFunction;
                    if (encryptFunction == null)
                        return -1;
                    return (int)(encryptFunction.Invoke(payloadSize) - payloadSize);
                };
                signatureSizeFunction = () => senderSecurityMethods.SignatureSize;
            }
            else
            {
                // Without security there is no nonce and no signature, and the footer reports -1,
                // the same value as a missing encryption function.
                messageNonceSizeFunction = () => 0;
                securityFooterSizeFunction = (_) => -1;
                signatureSizeFunction = () => 0;
            }

            // The lock spans pulling and emitting, so concurrent Generate, Add and Remove calls
            // are serialized against one another.
            lock (this._serialize)
            {
                // GroupBy buffers the whole lazy pull before the first network message is
                // generated and keeps pull order inside each group, and OrderBy emits groups by
                // ascending number. For example, the pairs (2,a), (1,b), (2,c) give message 1 with
                // [b] and then message 2 with [a, c].
                foreach (var tuple in this.PullCombinedDataSetMessageElements(currentTick, uadpNetworkMessageGenerator, this._uadpDataSetMessageGeneratorSet, messageNonceSizeFunction, securityFooterSizeFunction, signatureSizeFunction)
                    .GroupBy(tuple => tuple.Item1, tuple => tuple.Item2, (networkMessageNumber, tuples) => (networkMessageNumber, tuples))
                    .OrderBy(tuple => tuple.networkMessageNumber))
                {
                    this.GenerateNetworkMessage(currentTick, uadpNetworkMessageGenerator, tuple.networkMessageNumber, securityEnabled, tuple.tuples, messageNonceSizeFunction, securityFooterSizeFunction);
                }
            }
        }

        /// <summary>
        /// Removes the specified UADP data set message generator.
        /// </summary>
        /// <param name="uadpDataSetMessageGenerator">UADP data set message generator.</param>
        /// <seealso cref="AddDataSetMessageGenerator"/>
        public void RemoveDataSetMessageGenerator([NotNull] UadpDataSetMessageGenerator uadpDataSetMessageGenerator)
        {
            // Uses the same lock as Add and Generate; the sequence counter and last-tick entries
            // kept for the generator stay in their dictionaries.
            lock (_serialize)
                _uadpDataSetMessageGeneratorSet.RemoveExisting(uadpDataSetMessageGenerator);
        }

        /// <summary>
        /// Service message context.
        /// </summary>
        [NotNull]
        protected ServiceMessageContext ServiceMessageContext { get; }

        /// <summary>
        /// Creates a data set message element from specified UADP data set message generator and intermediaty values.
        /// </summary>
        /// <param name="uadpDataSetMessageGenerator">The UADP data set message generator.</param>
        /// <param name="uadpDataSetMessageContentMask">The content flags of the data set message.</param>
        /// <param name="message">The (DataSetMessageType, Timestamp, PicoSeconds, Status, DataSetMessagePayload) tuple</param>
        [NotNull]
        private UadpDataSetMessageElement CreateDataSetMessageElement(
            [NotNull] UadpDataSetMessageGenerator uadpDataSetMessageGenerator,
            UadpDataSetMessageContentMask uadpDataSetMessageContentMask,
            (byte DataSetMessageType, DateTime Timestamp, ushort PicoSeconds, StatusCode Status, byte[] DataSetMessagePayload) message)
        {
            // Offset, configured size and class id are copied into the element unchanged; only the
            // payload may be replaced below.
            var dataSetOffset = uadpDataSetMessageGenerator.DataSetOffset;
            var configuredSize = uadpDataSetMessageGenerator.ConfiguredSize;
            var encodingFlags = GetEncodingFlags(uadpDataSetMessageGenerator);
            var configurationVersionData = uadpDataSetMessageGenerator.ConfigurationVersionData;
            var dataSetMessagePayload = message.DataSetMessagePayload;
            // A nonzero configured size pads the payload with zero bytes so that header plus
            // payload reach it. For example, configured 64 with a 14-byte header gives padSize 50,
            // and a 30-byte payload becomes a 50-byte array whose last 20 bytes are zero. A
            // payload already at least padSize long is kept as it is, not truncated.
            if (configuredSize != 0)
            {
                int headerSize = UadpDataSetPayloadFormatter.ComputeHeaderSize(uadpDataSetMessageContentMask, message.DataSetMessageType);
                int padSize = configuredSize - headerSize;
                if (padSize > dataSetMessagePayload.Length)
                {
                    var newDataSetMessagePayload = new byte[padSize];
                    Array.Copy(dataSetMessagePayload, newDataSetMessagePayload, dataSetMessagePayload.Length);
                    dataSetMessagePayload = newDataSetMessagePayload;
                }
            }

            // The number is taken as the element is built, so every element created, including
            // keep-alives, advances the generator's counter.
            var dataSetMessageSequenceNumber = this.GetNextDataSetMessageSequenceNumber(uadpDataSetMessageGenerator);
            // The status argument keeps only the upper 16 bits of the StatusCode; for example
            // 0x80340000 becomes 0x8034.
            var dataSetMessage = new UadpDataSetMessage(
                uadpDataSetMessageGenerator.DataSetWriterId,
                -1,
                true,
                encodingFlags,
                message.DataSetMessageType,
                dataSetMessageSequenceNumber,
                message.Timestamp,
                message.PicoSeconds,
                (ushort)(((uint)message.Status) >> 16),
                configurationVersionData.MajorVersion,
                configurationVersionData.MinorVersion,
                dataSetMessagePayload);

            return new UadpDataSetMessageElement(
                dataSetOffset,
                configuredSize,
                uadpDataSetMessageGenerator.DataSetClassId,
                uadpDataSetMessageContentMask,
                dataSetMessage);
        }

        /// <summary>
        /// Encodes chunked UADP DataSet message.
        /// </summary>
        /// <param name="dataSetMessageElement">UADP DataSet message element.</param>
        /// <param name="stream">Output stream.</param>
        /// <returns>Operation result.</returns>
        [NotNull]
        private OperationResult FormatChunkedMessagePayload([NotNull] UadpDataSetMessageElement dataSetMessageElement, [NotNull] Stream stream)
        {
            // Writes the chunk body as a uint16 sequence number, a uint32 chunk offset, the uint32
            // total length and a length-prefixed byte string. These are the same four fields whose
            // 2+4+4+4 bytes PullCombinedDataSetMessageElements adds to the chunked envelope size.
            var writer = new BinaryEncoder(stream, this.ServiceMessageContext);
            try
            {
                // The cast keeps the low 16 bits, and the counter already wraps at 0xFFFF.
                writer.WriteUInt16(null, (ushort)dataSetMessageElement.DataSetMessage.DataSetMessageSequenceNumber);
                writer.WriteUInt32(null, dataSetMessageElement.ChunkOffset);

                var dataSetMessageData = dataSetMessageElement.DataSetMessageHeaderAndData;
                // This is the length of the whole encoded data set message, not of the chunk, so a
                // receiver can tell when every chunk has arrived.
                writer.WriteUInt32(null, (uint)dataSetMessageData.Length);

                var chunkSize = dataSetMessageElement.ChunkSize;
                var chunk = new byte[chunkSize];
                // Copies only this chunk's slice, starting at ChunkOffset, out of the full encoded
                // data set message shared by all chunks of the element.
                Array.Copy(dataSetMessageData, dataSetMessageElement.ChunkOffset, chunk, 0, chunkSize);
                writer.WriteByteString(null, chunk);

                return OperationResult.Success;
            }
            catch (Exception exception)
            {
                // Only exceptions that BinaryEncoderUtilities accepts as expected become a failure
                // result; any other exception propagates out of Generate.
                if (BinaryEncoderUtilities.IsExpectedException(exception))
                    return ValueResult.Failure(exception);

                throw;
            }
        }

        /// <summary>
        /// Generates a chunked network message.
        /// </summary>
        /// <param name="currentTick">The instant for which to generate.</param>
        /// <param name="uadpNetworkMessageGenerator">UADP NetworkMessage generator.</param>
        /// <param name="networkMessageNumber">NetworkMessage number.</param>
        /// <param name="dataSetMessageElements">Data set message elements.</param>
        /// <seealso cref="GenerateNetworkMessage"/>
        private void GenerateChunkedNetworkMessage(
            long currentTick, [NotNull] UadpNetworkMessageGenerator uadpNetworkMessageGenerator,
            ushort networkMessageNumber, [NotNull] IEnumerable<UadpDataSetMessageElement> dataSetMessageElements)
        {
            // Single throws unless the group holds exactly one element; each chunk element is
            // flagged in PullCombinedDataSetMessageElements so that it draws a number of its own.
            var dataSetMessageElement = dataSetMessageElements.Single();

            byte[] messageChunk;
            using (var memoryStream = new MemoryStream())
            {
                var formatResult = this.FormatChunkedMessagePayload(dataSetMessageElement, memoryStream);
                if (!formatResult.Succeeded)
                {
                    this.OnFormatFailure(formatResult);
                    return;
                }
                // Rewinds to the start so the whole encoded chunk is read back.
                memoryStream.Seek(0, SeekOrigin.Begin);
                messageChunk = memoryStream.ReadToArrayOfBytes();
            }

            var chunkedMessageAttributes = new Dictionary<ushort, object>();
            // Passes true as the chunk flag, and the writer id list holds just the one writer id
            // of the chunked data set message.
            uadpNetworkMessageGenerator.Generate(
                currentTick,
                messageChunk,
                true,
                dataSetMessageElement.DataSetClassId,
                networkMessageNumber,
                new UInt16Collection(new[] { dataSetMessageElement.DataSetMessage.DataSetWriterId }),
                chunkedMessageAttributes);
        }

        /// <summary>
        /// Generates a network message.
        /// </summary>
        /// <param name="currentTick">The instant for which to generate.</param>
        /// <param name="uadpNetworkMessageGenerator">UADP NetworkMessage generator.</param>
        /// <param name="networkMessageNumber">NetworkMessage number.</param>
        /// <param name="securityEnabled">If set to true security is enabled.</param>
        /// <param name="dataSetMessageElements">Data set message elements.</param>
        /// <param name="messageNonceSizeFunction">Function that returns message nonce size.</param>
        /// <param name="securityFooterSizeFunction">Function that returns security footer size.</param>
        /// <seealso cref="GenerateChunkedNetworkMessage"/>
        /// <seealso cref="GenerateUnchunkedNetworkMessage"/>
        private void GenerateNetworkMessage(
            long currentTick, [NotNull] UadpNetworkMessageGenerator uadpNetworkMessageGenerator,
            ushort networkMessageNumber, bool securityEnabled, [NotNull] IEnumerable<UadpDataSetMessageElement> dataSetMessageElements, [NotNull] Func<int> messageNonceSizeFunction, [NotNull] Func<long, int> securityFooterSizeFunction)
        {
            // Memoize keeps First() and the later enumeration from running the group sequence
            // twice; a group from GroupBy is never empty, so First() has an element.
            var dataSetMessageElementMemoizeList = dataSetMessageElements.Memoize();
            // The first element alone decides between chunked and unchunked handling for the whole
            // group.
            if (dataSetMessageElementMemoizeList.First().IsChunk)
            {
                this.GenerateChunkedNetworkMessage(currentTick, uadpNetworkMessageGenerator, networkMessageNumber, dataSetMessageElementMemoizeList);
                return;
            }

            this.GenerateUnchunkedNetworkMessage(currentTick, uadpNetworkMessageGenerator, networkMessageNumber, securityEnabled, dataSetMessageElementMemoizeList, messageNonceSizeFunction, securityFooterSizeFunction);
        }

        /// <summary>
        /// Generates an unchunked message.
        /// </summary>
        /// <param name="currentTick">The current tick.</param>
        /// <param name="uadpNetworkMessageGenerator">The UADP network message generator.</param>
        /// <param name="networkMessageNumber">The network message number.</param>
        /// <param name="securityEnabled">If set to true security is enabled.</param>
        /// <param name="dataSetMessageElements">The data set message elements.</param>
        /// <param name="messageNonceSizeFunction">Function that returns message nonce size.</param>
        /// <param name="securityFooterSizeFunction">Function that returns security footer size.</param>
        private void GenerateUnchunkedNetworkMessage(
            long currentTick, [NotNull] UadpNetworkMessageGenerator uadpNetworkMessageGenerator,
            ushort networkMessageNumber, bool securityEnabled, [NotNull] IEnumerable<UadpDataSetMessageElement> dataSetMessageElements, [NotNull] Func<int> messageNonceSizeFunction, [NotNull] Func<long, int> securityFooterSizeFunction)
        {
            var dataSetMessageElementList = dataSetMessageElements.ToList();
            int dataSetMessageCount = dataSetMessageElementList.Count;
            // An empty group produces no network message.
            if (dataSetMessageCount == 0)
                return;

            Guid? dataSetClassId = null;
            const string cannotHandleDifferentDataSetClassIds =
                "The UADP DataSet Payload generator cannot generate a network message with network message number {0}, " +
                "because (among {1} elements) there are dataset message elements with at least two different dataset class IDs: {2} and {3}.\r\n";

            // The header can carry only one class id, so all elements must share it when the
            // DataSetClassId flag is set; the first element's id becomes the reference. For
            // example, ids A, A, B fail on the third element and the whole message is dropped.
            // Without the flag the id stays null, and Guid.Empty is passed below.
            if (uadpNetworkMessageGenerator.NetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.DataSetClassId))
            {
                foreach (var dataSetMessageElement in dataSetMessageElementList)
                {
                    var currentDataSetClassId = dataSetMessageElement.DataSetClassId;
                    if (!dataSetClassId.HasValue)
                    {
                        dataSetClassId = currentDataSetClassId;
                    }
                    else if (currentDataSetClassId != dataSetClassId.Value)
                    {
                        this.OnFormatFailure(OperationResult.Failure(
                            new CustomException(string.Format(cannotHandleDifferentDataSetClassIds, networkMessageNumber, dataSetMessageCount, dataSetClassId, currentDataSetClassId) +
                                string.Format("This affects the UADP network message generator for publisher ID {0} and writer group {1}.", PubSubUtilities.FormatPublisherId(uadpNetworkMessageGenerator.PublisherId), uadpNetworkMessageGenerator.WriterGroupId))));
                        return;
                    }
                }
            }

            var uadpDataSetPayloadFormatter = this._lazyUadpDataSetPayloadFormatter.Value;

            byte[] networkMessagePayload;
            using (var memoryStream = new MemoryStream())
            {
                // The offset is computed for an unchunked message whose element count equals this
                // group's size and is passed into the formatter.
                int payloadOffset = UadpNetworkMessageFormatter.ComputePayloadOffset(
                    uadpNetworkMessageGenerator.NetworkMessageContentMask,
                    uadpNetworkMessageGenerator.PublisherId,
                    securityEnabled,
                    false,
                    uadpNetworkMessageGenerator.NetworkMessageType,
                    -1,
                    () => dataSetMessageElementList.Count,
                    () => -1,
                    messageNonceSizeFunction,
                    securityFooterSizeFunction);

                var formatResult = uadpDataSetPayloadFormatter.Format(
                    this.AllowSizes, dataSetMessageElementList,
                    payloadOffset,
                    memoryStream);
                if (!formatResult.Succeeded)
                {
                    this.OnFormatFailure(formatResult);
                    return;
                }
                // ToArray copies the whole stream regardless of its position, so no rewind is
                // needed here.
                networkMessagePayload = memoryStream.ToArray();
            }

            UInt16Collection networkMessagePayloadHeader = null;
            // The payload header lists one writer id per data set message, in the same order the
            // formatter received the elements.
            if (uadpNetworkMessageGenerator.NetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PayloadHeader))
            {
                networkMessagePayloadHeader = new UInt16Collection(dataSetMessageElementList
                    .Select(tuple => tuple.DataSetMessage.DataSetWriterId));
            }

            var generateAttributes = new Dictionary<ushort, object>();
            // Passes false as the chunk flag; the attribute dictionary is empty.
            uadpNetworkMessageGenerator.Generate(
                currentTick,
                networkMessagePayload,
                false,
                dataSetClassId ?? Guid.Empty,
                networkMessageNumber,
                networkMessagePayloadHeader,
                generateAttributes);
        }

        /// <summary>
        /// Gets the next data set message sequence number.
        /// </summary>
        /// <param name="uadpDataSetMessageGenerator">The UADP data set message generator.</param>
        private int GetNextDataSetMessageSequenceNumber([NotNull] UadpDataSetMessageGenerator uadpDataSetMessageGenerator)
        {
            // Generators without the SequenceNumber flag always get 0 and never advance a counter.
            if (!uadpDataSetMessageGenerator.DataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.SequenceNumber))
            {
                return 0;
            }
            // Returns the stored value and stores its successor masked to 16 bits. The first call
            // for a generator returns 0, and the call that returns 65535 stores 0.
            lock (this._dataSetMessageSequenceNumberDictionary)
            {
                this._dataSetMessageSequenceNumberDictionary.TryGetValue(uadpDataSetMessageGenerator, out int dataSetMessageSequenceNumber);
                // ReSharper disable once RedundantAssignment
                this._dataSetMessageSequenceNumberDictionary[uadpDataSetMessageGenerator] = (dataSetMessageSequenceNumber + 1) & 0xFFFF;
                return dataSetMessageSequenceNumber;
            }
        }

        /// <summary>
        /// Iterates pairs of network number and data set message element, taking a dictionary of generators as input.
        /// </summary>
        /// <param name="currentTick">The instant for which to generate.</param>
        /// <param name="uadpNetworkMessageGenerator">UADP NetworkMessage generator.</param>
        /// <param name="uadpDataSetMessageGeneratorSet">UADP data set message generator set.</param>
        /// <param name="messageNonceSizeFunction">Function that returns message nonce size.</param>
        /// <param name="securityFooterSizeFunction">Function that returns security footer size.</param>
        /// <param name="signatureSizeFunction">Function that returns signature size.</param>
        /// <returns>Iterator</returns>
        /// <seealso cref="GenerateNetworkMessage"/>
        [NotNull]
        [ItemNotNull]
        private IEnumerable<(ushort NetworkMessageNumber, UadpDataSetMessageElement UadpDataSetMessageElement)> PullCombinedDataSetMessageElements(
            long currentTick, [NotNull] UadpNetworkMessageGenerator uadpNetworkMessageGenerator,
            [NotNull] HashSet<UadpDataSetMessageGenerator> uadpDataSetMessageGeneratorSet,
            [NotNull] Func<int> messageNonceSizeFunction,
            [NotNull] Func<long, int> securityFooterSizeFunction,
            [NotNull] Func<int> signatureSizeFunction)
        {
            // Nonzero fixed numbers are reserved, and automatic numbers come from 1 to 65535 minus
            // those; for example, fixed {1, 3} leave 2, 4, 5 and so on. Number 0 is never handed
            // out.
            HashSet<ushort> fixedNetworkMessageNumbers = new HashSet<ushort>(uadpDataSetMessageGeneratorSet.Select(generator => generator.NetworkMessageNumber).Where(number => number != 0));
            // The sequence is lazy and a fresh enumerator is taken on every call, so automatic
            // numbering restarts at the lowest free number in each Generate pass.
            IEnumerable<ushort> availableNetworkMessageNumbers = Enumerable.Range(1, (int)ushort.MaxValue)
                    .Select(i => (ushort)i).Except(fixedNetworkMessageNumbers);

            // Depending on DataSet ordering the DataSets are retrieved from the generators in correct order.
            IEnumerable<UadpDataSetMessageGenerator> messageGeneratorEnumerable;
            switch (this.DataSetOrdering)
            {
                case DataSetOrderingType.AscendingWriterId:
                case DataSetOrderingType.AscendingWriterIdSingle:
                    // OrderBy is stable, so generators with equal writer ids keep their hash set
                    // order.
                    var messageGeneratorEnumerableOrderedByDataSetWriterId = uadpDataSetMessageGeneratorSet.OrderBy(generator => generator.DataSetWriterId);
                    messageGeneratorEnumerable = messageGeneratorEnumerableOrderedByDataSetWriterId;
                    break;
                case DataSetOrderingType.Undefined:
                default:
                    messageGeneratorEnumerable = uadpDataSetMessageGeneratorSet;
                    break;
            }

            // The using declaration disposes the enumerator when the iterator finishes or is
            // abandoned.
            using var availableNetworkMessageNumberEnumerator = availableNetworkMessageNumbers.GetEnumerator();
            // These four variables describe the automatically numbered message being filled: its
            // accumulated payload size, its writer id count, whether the next element must draw a
            // new number, and whether the numbers have run out.
            long accumulatedPayloadSize = 0;
            int dataSetWriterIdCount = 0;
            var needNextNumber = true;
            var numbersAreExhausted = false;
            var payloadHeaderEnabled = uadpNetworkMessageGenerator.NetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PayloadHeader);
            foreach (var uadpDataSetMessageGenerator in messageGeneratorEnumerable)
            {
                var dataSetMessageElements = this.PullDataSetMessageElements(currentTick, uadpDataSetMessageGenerator);
                foreach (var uadpDataSetMessageElement in dataSetMessageElements)
                {
                    var fixedNetworkMessageNumber = uadpDataSetMessageGenerator.NetworkMessageNumber;
                    // Elements of generators with a fixed number skip size checks, chunking and
                    // the accumulators entirely, and are still yielded after automatic numbers run
                    // out.
                    if (fixedNetworkMessageNumber != 0)
                    {
                        yield return (fixedNetworkMessageNumber, uadpDataSetMessageElement);
                        continue;
                    }
                    // After exhaustion has been reported once, every later automatically numbered
                    // element is dropped.
                    if (numbersAreExhausted)
                        continue;

                    // The envelope is sized as if this element were added to the open message,
                    // hence the writer id count plus one.
                    long payloadSize = uadpDataSetMessageElement.DataSetMessage.MessageData.Length;
                    int envelopeSize = UadpNetworkMessageFormatter.ComputeEnvelopeSize(
                        uadpNetworkMessageGenerator.NetworkMessageContentMask,
                        uadpNetworkMessageGenerator.PublisherId,
                        uadpNetworkMessageGenerator.SecurityEnabled,
                        false,
                        uadpNetworkMessageGenerator.NetworkMessageType,
                        payloadSize,
                        () => dataSetWriterIdCount + 1,
                        () => -1,
                        messageNonceSizeFunction,
                        securityFooterSizeFunction,
                        signatureSizeFunction);

                    var uadpDataSetMessageElementBufferWithAdditionFlags = new List<(bool AdditionalNetworkMessageNeeded, UadpDataSetMessageElement UadpDataSetMessageElement)>();
                    // Chunking depends only on this element, together with a full envelope, being
                    // larger than the limit; the accumulated size of the open message plays no
                    // part here.
                    if (this.MaxNetworkMessageSize != 0
                        && (envelopeSize + payloadSize) > this.MaxNetworkMessageSize)
                    {
                        // The oversize element is encoded alone, as a one-element payload, and the
                        // resulting bytes are what the chunks are cut from.
                        var uadpDataSetPayloadFormatter = this._lazyUadpDataSetPayloadFormatter.Value;

                        byte[] dataSetMessageElementData;
                        using (var memoryStream = new MemoryStream())
                        {
                            int payloadOffset = UadpNetworkMessageFormatter.ComputePayloadOffset(
                                uadpNetworkMessageGenerator.NetworkMessageContentMask,
                                uadpNetworkMessageGenerator.PublisherId,
                                uadpNetworkMessageGenerator.SecurityEnabled,
                                false,
                                uadpNetworkMessageGenerator.NetworkMessageType,
                                -1,
                                () => 1,
                                () => -1,
                                messageNonceSizeFunction,
                                securityFooterSizeFunction);

                            var formatResult = uadpDataSetPayloadFormatter.Format(this.AllowSizes, new[] { uadpDataSetMessageElement }, payloadOffset, memoryStream);
                            if (formatResult.Succeeded)
                            {
                                dataSetMessageElementData = memoryStream.ToArray();
                             }
                            else
                            {
                                this.OnFormatFailure(formatResult);
                                // On a format failure only this element is skipped, and the loop
                                // moves to the next one.
                                continue;
                            }
                        }

                        // The encoded network message can exceed the length of the Network Message Payload when the message is sent. For example, a network stack can add error correction codes and framing data to the network message. The additional data does not need to be considered when the publisher splits DataSetMessages into chunks.
                        long dataSetMessageLength = dataSetMessageElementData.Length;
                        // The total length travels as a uint32 in every chunk, so longer data
                        // cannot be chunked.
                        if (dataSetMessageLength > uint.MaxValue)
                        {
                            this.OnFormatFailure(OperationResult.Failure(
                                new CustomException(
                                    "NetworkMessage payload too long for chunking in UADP DataSet Payload generator.\r\n" +
                                    string.Format("This affects the UADP network message generator for publisher ID {0}, writer group {1} and dataset writer ID {2}.", PubSubUtilities.FormatPublisherId(uadpNetworkMessageGenerator.PublisherId), uadpNetworkMessageGenerator.WriterGroupId, uadpDataSetMessageElement.DataSetMessage.DataSetWriterId))));
                            continue;
                        }
                        // This is the envelope of a chunked network message, plus the 14 bytes of
                        // chunk fields written by FormatChunkedMessagePayload.
                        int bigMessageEnvelopeSize = UadpNetworkMessageFormatter.ComputeEnvelopeSize(
                            uadpNetworkMessageGenerator.NetworkMessageContentMask,
                            uadpNetworkMessageGenerator.PublisherId,
                            uadpNetworkMessageGenerator.SecurityEnabled,
                            true,
                            uadpNetworkMessageGenerator.NetworkMessageType,
                            dataSetMessageLength,
                            () => dataSetWriterIdCount + 1,
                            () => -1,
                            messageNonceSizeFunction,
                            securityFooterSizeFunction,
                            signatureSizeFunction);
                        // Chunk identifier: uint16
                        bigMessageEnvelopeSize += 2;
                        // Chunk offset: uint32
                        bigMessageEnvelopeSize += 4;
                        // Total chunk size: uint32
                        bigMessageEnvelopeSize += 4;
                        // Byte string length: uint32
                        bigMessageEnvelopeSize += 4;

                        // When the envelope alone reaches the limit, no chunk could carry data, so
                        // the element is reported and dropped.
                        if (this.MaxNetworkMessageSize <= bigMessageEnvelopeSize)
                        {
                            this.OnFormatFailure(OperationResult.Failure(
                                new CustomException(
                                        $"Cannot chunk the message in UADP DataSet Payload generator, because the maximum network message size ({this.MaxNetworkMessageSize}) is shorter then the chunked envelope size ({bigMessageEnvelopeSize}).\r\n" +
                                        string.Format("This affects the UADP network message generator for publisher ID {0}, writer group {1} and dataset writer ID {2}.", PubSubUtilities.FormatPublisherId(uadpNetworkMessageGenerator.PublisherId), uadpNetworkMessageGenerator.WriterGroupId, uadpDataSetMessageElement.DataSetMessage.DataSetWriterId))));
                            continue;
                        }

                        // For example, a limit of 1400 with a 60-byte envelope gives maxChunkSize
                        // 1340. A 3000-byte message then becomes chunks at offsets 0 (1340 bytes),
                        // 1340 (1340) and 2680 (320).
                        uint maxChunkSize = (uint)((ulong)this.MaxNetworkMessageSize - (ulong)bigMessageEnvelopeSize);
                        uint chunkOffset = 0;
                        do
                        {
                            var chunkSize = (uint)Math.Min(dataSetMessageLength - chunkOffset, maxChunkSize);
                            var element = new UadpDataSetMessageElement(uadpDataSetMessageElement, dataSetMessageElementData, chunkOffset, chunkSize);
                            // Every chunk is flagged as needing a new network message, so each
                            // chunk gets a number of its own.
                            uadpDataSetMessageElementBufferWithAdditionFlags.Add((true, element));

                            chunkOffset += chunkSize;
                        }
                        while (chunkOffset < dataSetMessageLength);
                    }
                    else
                    {
                        var checkedLimit = false;
                        // With single ordering every element is flagged, so each automatically
                        // numbered message holds exactly one data set message.
                        if (this.DataSetOrdering == DataSetOrderingType.AscendingWriterIdSingle)
                        {
                            checkedLimit = true;
                        }
                        else if (this.MaxNetworkMessageSize != 0)
                        {
                            // With a payload header, each data set message adds a 2-byte writer id
                            // to it, so those bytes count toward the size.
                            if (payloadHeaderEnabled)
                            {
                                payloadSize += 2;
                            }
                            accumulatedPayloadSize += payloadSize;

                            // With a payload header enabled, an accumulated size above 65535
                            // starts a new message.
                            if (payloadHeaderEnabled && accumulatedPayloadSize > ushort.MaxValue)
                            {
                                checkedLimit = true;
                            }

                            // A negative envelope size skips this test. For example, with a limit
                            // of 1000, an envelope of 100 and 850 bytes accumulated, a 100-byte
                            // element raises the total to 952, and 100 + 952 > 1000 opens a new
                            // message.
                            if (envelopeSize >= 0 && envelopeSize + accumulatedPayloadSize > this.MaxNetworkMessageSize)
                            {
                                checkedLimit = true;
                            }
                        }

                        uadpDataSetMessageElementBufferWithAdditionFlags.Add((checkedLimit, uadpDataSetMessageElement));
                        dataSetWriterIdCount++;
                    }

                    // Flagged elements open a new message whose accumulators restart from this
                    // element alone: its payloadSize, which includes any payload header bytes
                    // added above, and a writer id count of 1.
                    foreach (var (additionalNetworkMessageNeeded, messageElements) in uadpDataSetMessageElementBufferWithAdditionFlags)
                    {
                        if (additionalNetworkMessageNeeded)
                        {
                            needNextNumber = true;
                            accumulatedPayloadSize = payloadSize;
                            dataSetWriterIdCount = 1;
                        }
                        // needNextNumber starts true, so the very first automatically numbered
                        // element also draws a number.
                        if (needNextNumber)
                        {
                            needNextNumber = false;
                            // When no free number is left, the failure is reported and the element
                            // is skipped; the flag set here then drops all later automatically
                            // numbered elements at the check above.
                            if (!availableNetworkMessageNumberEnumerator.MoveNext())
                            {
                                this.OnFormatFailure(OperationResult.Failure(
                                                         new CustomException(
                                                             "Available network message numbers exhausted in UADP DataSet Payload generator.\r\n" +
                                                             string.Format("This affects the UADP network message generator for publisher ID {0} and writer group {1}.", PubSubUtilities.FormatPublisherId(uadpNetworkMessageGenerator.PublisherId), uadpNetworkMessageGenerator.WriterGroupId))));
                                numbersAreExhausted = true;
                                continue;
                            }
                        }
                        // Current stays the number of the open message until a flagged element
                        // moves the enumerator on.
                        yield return (availableNetworkMessageNumberEnumerator.Current, messageElements);
                    }
                }
            }
        }

        /// <summary>
        /// Pulls the UADP DataSet Message elements from generator.
        /// </summary>
        /// <param name="currentTick">The current tick.</param>
        /// <param name="uadpDataSetMessageGenerator">The UADP data set message generator.</param>
        /// <returns>Enumerable of UADP DataSet Message elements.</returns>
        [NotNull]
        private IEnumerable<UadpDataSetMessageElement> PullDataSetMessageElements(long currentTick, [NotNull] UadpDataSetMessageGenerator uadpDataSetMessageGenerator)
        {
            // Memoize prevents the pulled messages from being fetched, and their elements (each
            // taking a sequence number) from being created, more than once when Any() and later
            // enumeration both run.
            IEnumerable<UadpDataSetMessageElement> dataSetMessageElements = uadpDataSetMessageGenerator.PullMessages()
                    .Memoize()
                    .Select(tuple => CreateDataSetMessageElement(uadpDataSetMessageGenerator, uadpDataSetMessageGenerator.DataSetMessageContentMask, tuple))
                    .Memoize();

            // Keep-alive tracking runs only for a period of zero or more.
            var keepAlivePeriod = this.KeepAlivePeriod;
            // Any() triggers the pull, and the memoized sequence keeps the pulled elements for the
            // caller.
            if (keepAlivePeriod >= 0 && !dataSetMessageElements.Any())
            {
                lock (this._lastDataSetMessageTickDictionary)
                {
                    // A keep-alive is due only after a tick has been recorded and the period has
                    // elapsed. For example, with period 1000 and last tick 5000, tick 5999 sends
                    // nothing and tick 6000 sends one. The first idle tick only records the time.
                    if (this._lastDataSetMessageTickDictionary.TryGetValue(uadpDataSetMessageGenerator, out long tick) && currentTick >= tick + keepAlivePeriod)
                    {
                        // The keep-alive header keeps just the SequenceNumber flag of the
                        // generator's mask, so it carries a sequence number only when the
                        // generator's messages do.
                        var keepAliveMask = uadpDataSetMessageGenerator.DataSetMessageContentMask & UadpDataSetMessageContentMask.SequenceNumber;
                        var keepAliveMessageDataResult = uadpDataSetMessageGenerator.CreateKeepAliveMessageData();
                        if (keepAliveMessageDataResult.Succeeded)
                        {
                            var keepAliveMessageData = keepAliveMessageDataResult.Value;
                            // The keep-alive carries a minimum timestamp, zero picoseconds and a
                            // zero status, with the generator's keep-alive data as payload.
                            var dataSetMessageTuple = (
                                DataSetMessageType: (byte)DataSetMessageTypes.KeepAlive,
                                Timestamp: DateTime.MinValue,
                                PicoSeconds: (ushort)0,
                                Status: (StatusCode)0u,
                                DataSetMessagePayload: keepAliveMessageData);
                            dataSetMessageElements = dataSetMessageElements.AppendOne(this.CreateDataSetMessageElement(uadpDataSetMessageGenerator, keepAliveMask, dataSetMessageTuple));
                        }
                        else
                        {
                            // The tick is still updated below when creation fails, so the next
                            // attempt waits another full period.
                            this.OnFormatFailure(keepAliveMessageDataResult);
                        }
                    }
                    // The time is recorded on the first idle tick and whenever a keep-alive is due,
                    // so each check is measured from the last data or keep-alive tick.
                    if (!this._lastDataSetMessageTickDictionary.ContainsKey(uadpDataSetMessageGenerator) || currentTick >= tick + keepAlivePeriod)
                    {
                        this._lastDataSetMessageTickDictionary[uadpDataSetMessageGenerator] = currentTick;
                    }
                }
            }
            else if (keepAlivePeriod >= 0)
            {
                // Any pulled data restarts the keep-alive period from this tick.
                lock (this._lastDataSetMessageTickDictionary)
                {
                    this._lastDataSetMessageTickDictionary[uadpDataSetMessageGenerator] = currentTick;
                }
            }

            return dataSetMessageElements;
        }

        /// <summary>
        /// Holds the next sequence number of each generator, keyed by reference identity and
        /// created on first use.
        /// </summary>
        [NotNull] private readonly Dictionary<UadpDataSetMessageGenerator, int> _dataSetMessageSequenceNumberDictionary = new Dictionary<UadpDataSetMessageGenerator, int>(ReferenceEqualityComparer<UadpDataSetMessageGenerator>.Instance);
        /// <summary>
        /// Holds, for each generator, the tick of its last data or of its last keep-alive check
        /// that recorded a time.
        /// </summary>
        [NotNull] private readonly Dictionary<UadpDataSetMessageGenerator, long> _lastDataSetMessageTickDictionary = new Dictionary<UadpDataSetMessageGenerator, long>(ReferenceEqualityComparer<UadpDataSetMessageGenerator>.Instance);
        [NotNull] private readonly Lazy<UadpDataSetPayloadFormatter> _lazyUadpDataSetPayloadFormatter;
        /// <summary>
        /// Guards the generator set and serializes whole generation passes against Add and Remove.
        /// </summary>
        [NotNull] private readonly object _serialize = new object();
        /// <summary>
        /// The registered generators, compared by reference, so two distinct instances that compare
        /// equal by value can both be registered.
        /// </summary>
        [NotNull] private readonly HashSet<UadpDataSetMessageGenerator> _uadpDataSetMessageGeneratorSet = new HashSet<UadpDataSetMessageGenerator>(ReferenceEqualityComparer<UadpDataSetMessageGenerator>.Instance);
    }
}
