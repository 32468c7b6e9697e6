/*
 * Turns the data set messages pulled from registered data generators into UADP network messages
 * and passes each one to the network message generator. Generate works out the security size
 * functions, then holds _serialize while PullCombinedDataSetMessageElements assigns each element a
 * network message number. A generator's fixed number is used as is; otherwise a number is taken
 * from those not fixed, and a new one is started when the size limit or the ordering mode requires
 * it. Oversized elements are split into chunk elements. The elements are grouped by number, and
 * each group becomes either one chunked or one unchunked network message. Sequence numbers and
 * keep-alive ticks are kept per generator in dictionaries that compare generators by reference.
 */
namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

using global::System;
using global::System.Collections.Generic;
using global::System.IO;
using global::System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using Opc.Ua;

/// <summary>
/// The generator set is guarded by _serialize, and each per-generator dictionary is guarded by a
/// lock on that dictionary, so sequence and keep-alive state can be updated without holding
/// _serialize.
/// </summary>
[InheritTesters(false)]
internal class UadpDataSetMessageGenerator : UadpMessagePayloadGenerator
{
	/// <summary>
	/// The callbacks supply ordering, size limits, AllowSizes and the keep-alive period for every
	/// Generate pass. The formatter wrapper captures a lambda over the virtual factory instead of
	/// calling it here.
	/// </summary>
	public UadpDataSetMessageGenerator([NotNull] IUadpDataSetMessageGeneratorCallbacks uadpDataSetMessageGeneratorCallbacks)
	{
		this.UadpDataSetMessageGeneratorCallbacks = uadpDataSetMessageGeneratorCallbacks;
		this._initializeUadpDataSetPayloadFormatter = new(() => this.CreateUadpDataSetPayloadFormatter());
	}

	/// <summary>
	/// 0 is returned for a Variant field mask and 1 for RawData. Any other mask gives 2, and the
	/// checks run in that order.
	/// </summary>
	private static byte GetEncodingFlags([NotNull] UadpDataSetMessageDataGenerator uadpDataSetMessageDataGenerator)
	{
		byte encodingFlags;
		var dataSetFieldContentMask = uadpDataSetMessageDataGenerator.DataSetMessageGeneratorCallbacks.DataSetFieldContentMask;
		if (dataSetFieldContentMask.IsRepresentedAsUadpVariant())
		{
			encodingFlags = 0;
		}
		else if (dataSetFieldContentMask.IsRepresentedAsUadpRawData())
		{
			encodingFlags = 1;
		}
		else
		{
			encodingFlags = 2;
		}

		return encodingFlags;
	}

	public void AddDataSetMessageGenerator([NotNull] UadpDataSetMessageDataGenerator uadpDataSetMessageDataGenerator)
	{
		// Changes to the set are serialized with Generate, so the set is never modified while a
		// pass enumerates it.
		lock (this._serialize)
		{
			this._uadpDataSetMessageDataGeneratorSet.AddNew(uadpDataSetMessageDataGenerator);
		}
	}

	[NotNull]
	public virtual UadpDataSetPayloadFormatter CreateUadpDataSetPayloadFormatter()
	{
		return new UadpDataSetPayloadFormatter();
	}

	/// <summary>
	/// Runs one publishing pass. If the sender security methods cannot be obtained, the failure
	/// goes to every generator and nothing is pulled on that tick.
	/// </summary>
	public override void Generate(long currentTick, DateTimeOffset currentDateTimeOffset,
		UadpNetworkMessageGenerator uadpNetworkMessageGenerator)
	{
		var securityHeaderEnabled = uadpNetworkMessageGenerator.UadpNetworkMessageFormatterCallbacks.SecurityHeaderEnabled;
		var isEncrypted = uadpNetworkMessageGenerator.UadpNetworkMessageFormatterCallbacks.IsEncrypted;
		Func<int> messageNonceSizeFunction;
		Func<long, int> securityFooterSizeFunction;
		Func<int> signatureSizeFunction;
		if (securityHeaderEnabled)
		{
			var senderSecurityMethodsResult = uadpNetworkMessageGenerator.UadpNetworkMessageFormatterCallbacks.ObtainSenderSecurityMethods(currentTick);
			if (!senderSecurityMethodsResult.Succeeded)
			{
				this.FormatFailure(senderSecurityMethodsResult);
				return;
			}

			var senderSecurityMethods = senderSecurityMethodsResult.Value;
			// The lambdas capture senderSecurityMethods, so the size calculations later in the
			// pass all use the methods obtained for this tick.
			messageNonceSizeFunction = () => senderSecurityMethods.MessageNonceSize;
			securityFooterSizeFunction = payloadSize =>
			{
				var computeEncryptedSizeFunction = senderSecurityMethods.ComputeEncryptedSizeFunction;
				// The footer size is the encrypted size minus the plain size. For example, a
				// 100-byte payload that encrypts to 112 bytes gives 12. When there is no compute
				// function the result is -1, which is the same value the unsecured branch returns.
				return computeEncryptedSizeFunction == null ? -1 : (int)(computeEncryptedSizeFunction(payloadSize) - payloadSize);
			};
			signatureSizeFunction = () => senderSecurityMethods.SignatureSize;
		}
		else
		{
			messageNonceSizeFunction = () => 0;
			securityFooterSizeFunction = _ => -1;
			signatureSizeFunction = () => 0;
		}

		// GroupBy buffers the whole lazy sequence before the first group is produced. Every
		// generator is therefore pulled and numbered before any network message is generated.
		// OrderBy then sends the groups in ascending network message number.
		lock (this._serialize)
		{
			foreach (var tuple in this.PullCombinedDataSetMessageElements(currentTick, uadpNetworkMessageGenerator, this._uadpDataSetMessageDataGeneratorSet, messageNonceSizeFunction,
				securityFooterSizeFunction, signatureSizeFunction).GroupBy(tuple => tuple.NetworkMessageNumber, tuple => tuple.DataSetMessageElement,
				(networkMessageNumber, tuples) => (NetworkMessageNumber: networkMessageNumber, CombinedTuples: tuples)).OrderBy(tuple => tuple.NetworkMessageNumber))
			{
				this.GenerateNetworkMessage(currentTick, currentDateTimeOffset, uadpNetworkMessageGenerator,
					tuple.NetworkMessageNumber, securityHeaderEnabled, isEncrypted, tuple.CombinedTuples, messageNonceSizeFunction, securityFooterSizeFunction);
			}
		}
	}

	/// <summary>
	/// Only the set entry is removed here. The sequence-number and keep-alive dictionaries are not
	/// touched.
	/// </summary>
	public void RemoveDataSetMessageGenerator([NotNull] UadpDataSetMessageDataGenerator uadpDataSetMessageDataGenerator)
	{
		lock (this._serialize)
		{
			this._uadpDataSetMessageDataGeneratorSet.RemoveExisting(uadpDataSetMessageDataGenerator);
		}
	}

	[NotNull]
	protected IUadpDataSetMessageGeneratorCallbacks UadpDataSetMessageGeneratorCallbacks { get; }

	/// <summary>
	/// The failure is reported to every registered generator, not only to the one that caused it.
	/// Callers that already hold _serialize can call this because C# locks are re-entrant for the
	/// owning thread.
	/// </summary>
	protected internal void FormatFailure([NotNull] OperationResult operationResult)
	{
		lock (this._serialize)
		{
			this._uadpDataSetMessageDataGeneratorSet.ForAll(generator => generator.DataSetMessageGeneratorCallbacks.OnFormatFailure(operationResult));
		}
	}

	/// <summary>
	/// The message tuple comes from PullMessages or from the keep-alive path. The content mask is
	/// passed in separately because keep-alives use a reduced mask.
	/// </summary>
	private UadpDataSetMessageElement CreateDataSetMessageElement(
		[NotNull] UadpDataSetMessageDataGenerator uadpDataSetMessageDataGenerator,
		UadpDataSetMessageContentMask uadpDataSetMessageContentMask,
		(byte MessageType, DateTime DataSetMessageTimestamp, ushort PicoSeconds,
		StatusCode MessageStatus, byte[] PreparedMessageData, DataValue[] DataValues, bool Retain) message)
	{
		var dataSetOffset = uadpDataSetMessageDataGenerator.UadpDataSetMessageDataGeneratorCallbacks.DataSetOffset;
		var configuredSize = uadpDataSetMessageDataGenerator.UadpDataSetMessageDataGeneratorCallbacks.ConfiguredSize;
		var encodingFlags = GetEncodingFlags(uadpDataSetMessageDataGenerator);
		var configurationVersionData = uadpDataSetMessageDataGenerator.DataSetMessageGeneratorCallbacks.ConfigurationVersionData;
		var preparedMessageData = message.PreparedMessageData;
		// A ConfiguredSize of zero means the size is not fixed. Otherwise the data is
		// zero-extended so that header plus data reaches that size. For example, with a configured
		// size of 100, a header of 12 and 80 bytes of data, the data is padded to 88 bytes. Data
		// that is already longer is left unchanged.
		if (configuredSize != 0)
		{
			// Pad with zero if necessary
			var headerSize = UadpDataSetPayloadFormatter.ComputeHeaderSize(uadpDataSetMessageContentMask, message.MessageType);
			var actualDataSize = configuredSize - headerSize;
			if (actualDataSize > preparedMessageData.Length)
			{
				var padded = new byte[actualDataSize];
				Array.Copy(preparedMessageData, padded, preparedMessageData.Length);
				preparedMessageData = padded;
			}
		}

		// This is called once per element, so every pulled message and every keep-alive advances
		// the writer's sequence counter.
		var dataSetMessageSequenceNumber = this.GetNextDataSetMessageSequenceNumber(uadpDataSetMessageDataGenerator);
		// Only the upper 16 bits of the status code's CodeBits are carried as the message status.
		var uadpDataSetMessage = new UadpDataSetMessage(uadpDataSetMessageDataGenerator.UadpDataSetMessageDataGeneratorCallbacks.DataSetWriterId, -1, true,
			encodingFlags, message.MessageType, dataSetMessageSequenceNumber,
			message.DataSetMessageTimestamp, message.PicoSeconds, (ushort)(message.MessageStatus.CodeBits >> 16), configurationVersionData.MajorVersion,
			configurationVersionData.MinorVersion, preparedMessageData, message.DataValues, uadpDataSetMessageDataGenerator.DataSetMessageGeneratorCallbacks.ObtainDataSetMetaData);
		return new UadpDataSetMessageElement(dataSetOffset, configuredSize, uadpDataSetMessageDataGenerator.DataSetClassId,
			uadpDataSetMessageContentMask, uadpDataSetMessage, message.Retain);
	}

	[NotNull]
	private OperationResult FormatChunkedMessagePayload(UadpDataSetMessageElement dataSetMessageElement, [NotNull] Stream stream)
	{
		// The encoder writes straight into the caller's MemoryStream. Each field is written in a
		// fixed order: sequence number, chunk offset, total size, then chunk bytes.
		var binaryEncoder = new BinaryEncoder(stream, this.ServiceMessageContext, false);
		try
		{
			// Build chunk message
			binaryEncoder.WriteUInt16(null, (ushort)dataSetMessageElement.DataSetMessage.DataSetMessageSequenceNumber);
			binaryEncoder.WriteUInt32(null, dataSetMessageElement.ChunkOffset);
			var array = dataSetMessageElement.DataSetMessageHeaderAndData;
			// TotalSize is the length of the complete padded message, not of this chunk. A
			// receiver can use it with ChunkOffset to reassemble the chunks.
			binaryEncoder.WriteUInt32(null, (uint)array.Length);
			var chunkSize = dataSetMessageElement.ChunkSize;
			var bytes = new byte[chunkSize];
			// The chunk is copied out of the shared full-message buffer. WriteByteString adds its
			// own Int32 length prefix, which is the 4 bytes counted as chunk data length in the
			// envelope overhead.
			Array.Copy(array, dataSetMessageElement.ChunkOffset, bytes, 0, chunkSize);
			binaryEncoder.WriteByteString(null, bytes);

			return OperationResult.Success;
		}
		catch (Exception exception)
		{
			// Only encoder exceptions classed as expected become failure results. Anything else
			// propagates to the caller of Generate.
			if (BinaryEncoderUtilities.IsExpectedException(exception))
			{
				if (exception is ServiceResultException serviceResultException)
				{
					serviceResultException.ImproveMessage();
				}

				return ValueResult.Failure(exception);
			}

			throw;
		}
		finally
		{
			// Detach from the stream, so that it does not get closed/disposed.
			binaryEncoder.Detach();
		}
	}

	private void GenerateChunkedNetworkMessage(long currentTick, DateTimeOffset currentDateTimeOffset, [NotNull] UadpNetworkMessageGenerator uadpNetworkMessageGenerator,
		ushort networkMessageNumber, [NotNull] IEnumerable<UadpDataSetMessageElement> dataSetMessageElements)
	{
		// Single throws unless the group holds exactly one element. The chunked path therefore
		// relies on each chunk having received its own network message number.
		var dataSetMessageElement = dataSetMessageElements.Single();

		byte[] payload;
		using (var stream = new MemoryStream())
		{
			var formatPayloadResult = this.FormatChunkedMessagePayload(dataSetMessageElement, stream);
			if (!formatPayloadResult.Succeeded)
			{
				this.FormatFailure(formatPayloadResult);
				return;
			}

			stream.Seek(0, SeekOrigin.Begin);
			payload = stream.ReadToArrayOfBytes();
		}

		var messageSecuritySettings = new Dictionary<ushort, object>();
		// The chunk goes out with an empty security settings dictionary, a one-item writer ID
		// list, and the class ID and retain flag of the element it came from.
		uadpNetworkMessageGenerator.Generate(currentTick, currentDateTimeOffset, payload, isChunkMessage: true,
			dataSetMessageElement.DataSetClassId, networkMessageNumber, new UInt16Collection(new[] { dataSetMessageElement.DataSetMessage.DataSetWriterId }),
			messageSecuritySettings, [dataSetMessageElement.DataSetMessage], retain: dataSetMessageElement.Retain,
			compressed: false);
	}

	private void GenerateNetworkMessage(long currentTick, DateTimeOffset currentDateTimeOffset,
		[NotNull] UadpNetworkMessageGenerator uadpNetworkMessageGenerator, ushort networkMessageNumber,
		bool securityEnabled, bool isEncrypted,
		[NotNull] IEnumerable<UadpDataSetMessageElement> dataSetMessageElements, [NotNull] Func<int> messageNonceSizeFunction, [NotNull] Func<long, int> securityFooterSizeFunction)
	{
		// The sequence is memoized so that checking the first element and then formatting the
		// group does not re-run the grouped enumeration.
		var dataSetMessageElementsMemoized = dataSetMessageElements.MemoizeAll();
		// Only the first element decides the path, so the number assignment must not mix chunks
		// with whole messages in one group.
		if (dataSetMessageElementsMemoized.First().IsChunk)
		{
			this.GenerateChunkedNetworkMessage(currentTick, currentDateTimeOffset, uadpNetworkMessageGenerator, networkMessageNumber,
				dataSetMessageElementsMemoized);
			return;
		}

		this.GenerateUnchunkedNetworkMessage(currentTick, currentDateTimeOffset, uadpNetworkMessageGenerator, networkMessageNumber, securityEnabled, isEncrypted,
			dataSetMessageElementsMemoized, messageNonceSizeFunction, securityFooterSizeFunction);
	}

	private void GenerateUnchunkedNetworkMessage(long currentTick, DateTimeOffset currentDateTimeOffset,
		[NotNull] UadpNetworkMessageGenerator uadpNetworkMessageGenerator, ushort networkMessageNumber,
		bool securityEnabled, bool isEncrypted,
		[NotNull] IEnumerable<UadpDataSetMessageElement> dataSetMessageElements, [NotNull] Func<int> messageNonceSizeFunction, [NotNull] Func<long, int> securityFooterSizeFunction)
	{
		var dataSetMessageElementList = dataSetMessageElements.AsIReadOnlyList();
		var count = dataSetMessageElementList.Count;
		// An empty group produces no network message.
		if (count == 0)
		{
			return;
		}

		// Check the same class ID
		Guid? commonClassId = default;
		// A DataSetClassId can appear only once in the network header. When that field is enabled,
		// every element in the group must share one class ID, and a mismatch drops the whole
		// network message after reporting the failure.
		if (uadpNetworkMessageGenerator.UadpNetworkMessageGeneratorCallbacks.NetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.DataSetClassId))
		{
			foreach (var tuple in dataSetMessageElementList)
			{
				var classId = tuple.DataSetClassId;
				if (!commonClassId.HasValue)
				{
					commonClassId = classId;
				}
				else if (classId != commonClassId)
				{
					this.FormatFailure(OperationResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpDataSetClassIdConflict,
						$"The UADP DataSet Payload generator cannot generate a network message with network message number {networkMessageNumber}, because (among {count} elements) there are dataset message elements with at least two different dataset class IDs: {commonClassId} and {classId}.\r\n" +
						$"This affects the UADP network message generator for publisher ID {UAPubSubUtilities.FormatInternalPublisherId(uadpNetworkMessageGenerator.NetworkMessageGeneratorCallbacks.PublisherId)} and writer group {uadpNetworkMessageGenerator.UadpNetworkMessageGeneratorCallbacks.WriterGroupId}.")));
					return;
				}
			}

		}

		var uadpDataSetPayloadFormatter = this._initializeUadpDataSetPayloadFormatter.Value;
		byte[] data;
		using (var memoryStream = new MemoryStream())
		{
			// The payload offset uses the group's element count as the writer count, so the
			// formatter can account for the header bytes that come before the payload.
			var payloadOffset = UadpNetworkMessageFormatter.ComputePayloadOffset(uadpNetworkMessageGenerator.UadpNetworkMessageGeneratorCallbacks.NetworkMessageContentMask,
				uadpNetworkMessageGenerator.NetworkMessageGeneratorCallbacks.PublisherId, securityEnabled, false, uadpNetworkMessageGenerator.UadpNetworkMessageGeneratorCallbacks.NetworkMessageType,
				isEncrypted, -1, () => dataSetMessageElementList.Count, () => -1, messageNonceSizeFunction, securityFooterSizeFunction);
			// A formatting failure is reported and the group is dropped. Other groups in the same
			// pass are still generated.
			var formatResult = uadpDataSetPayloadFormatter.Format(this.UadpDataSetMessageGeneratorCallbacks.AllowSizes, dataSetMessageElementList, payloadOffset, memoryStream);
			if (!formatResult.Succeeded)
			{
				this.FormatFailure(formatResult);
				return;
			}

			data = memoryStream.ToArray();
		}

		UInt16Collection? dataSetWriterIds = default;
		// Writer IDs are listed only when the payload header is enabled. Otherwise null is passed.
		if (uadpNetworkMessageGenerator.UadpNetworkMessageGeneratorCallbacks.NetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PayloadHeader))
		{
			dataSetWriterIds = new UInt16Collection(
				dataSetMessageElementList.Select(tuple => tuple.DataSetMessage.DataSetWriterId));
		}

		// The network message is retained if any of its data set messages asks for retain.
		var retain = dataSetMessageElementList.Aggregate(false, (b, element) => b || element.Retain);

		var messageSecuritySettings = new Dictionary<ushort, object>();
		// When class IDs are not checked, commonClassId stays null and Guid.Empty is sent.
		uadpNetworkMessageGenerator.Generate(currentTick, currentDateTimeOffset, data, false, commonClassId ?? Guid.Empty,
			networkMessageNumber, dataSetWriterIds, messageSecuritySettings, dataSetMessageElementList.Select(element => element.DataSetMessage), retain: retain,
			compressed: false);
	}

	private int GetNextDataSetMessageSequenceNumber([NotNull] UadpDataSetMessageDataGenerator uadpDataSetMessageDataGenerator)
	{
		// When the writer's mask has no SequenceNumber, 0 is returned and no counter is created or
		// advanced.
		if (!uadpDataSetMessageDataGenerator.UadpDataSetMessageDataGeneratorCallbacks.DataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.SequenceNumber))
		{
			return 0;
		}

		lock (this._dataSetMessageSequenceNumberDictionary)
		{
			// A writer seen for the first time starts at 0 because TryGetValue leaves result at
			// its default.
			this._dataSetMessageSequenceNumberDictionary.TryGetValue(uadpDataSetMessageDataGenerator, out int result);
			// The stored next value wraps at 16 bits, so after 65535 the next call returns 0.
			this._dataSetMessageSequenceNumberDictionary[uadpDataSetMessageDataGenerator] = (result + 1) & ((1 << 16) - 1);
			return result;
		}
	}

	/// <summary>
	/// This is a lazy iterator that runs while Generate holds _serialize. It assigns each element a
	/// network message number, and may turn one element into several chunk elements that each get
	/// their own number.
	/// </summary>
	[NotNull]
	private IEnumerable<(ushort NetworkMessageNumber, UadpDataSetMessageElement DataSetMessageElement)> PullCombinedDataSetMessageElements(long currentTick,
		[NotNull] UadpNetworkMessageGenerator uadpNetworkMessageGenerator,
		[ItemNotNull] [NotNull] HashSet<UadpDataSetMessageDataGenerator> uadpDataSetMessageGeneratorSet,
		[NotNull] Func<int> messageNonceSizeFunction, [NotNull] Func<long, int> securityFooterSizeFunction, [NotNull] Func<int> signatureSizeFunction)
	{
		// Zero means no fixed number. The non-zero fixed numbers are collected so that automatic
		// numbering never reuses them.
		var networkMessageNumberSpecifiedCount = uadpDataSetMessageGeneratorSet.Select(generator => generator.UadpDataSetMessageDataGeneratorCallbacks.NetworkMessageNumber)
			.Where(number => number != 0).ToHashSet();
		// Automatic numbers come from 1 to 65535, in ascending order, minus the fixed ones. Each
		// new automatic network message takes the next one.
		var availableNetworkMessageNumbers = Enumerable.Range(1, ushort.MaxValue).Select(i => (ushort)i).Except(networkMessageNumberSpecifiedCount);
		IEnumerable<UadpDataSetMessageDataGenerator> orderedGenerators = uadpDataSetMessageGeneratorSet;
		// In both ascending modes, generators are visited by writer ID. In any other mode, the
		// order is the set's enumeration order.
		if (this.UadpDataSetMessageGeneratorCallbacks.DataSetOrdering is DataSetOrderingType.AscendingWriterId or DataSetOrderingType.AscendingWriterIdSingle)
		{
			orderedGenerators = uadpDataSetMessageGeneratorSet.OrderBy(generator => generator.UadpDataSetMessageDataGeneratorCallbacks.DataSetWriterId);
		}

		using var availableNetworkMessageNumberEnumerator = availableNetworkMessageNumbers.GetEnumerator();
		long messageDataCumulativeLength = 0;
		var dataSetWriterIdCount = 0;
		// The first automatically numbered element always opens a network message.
		var startNewNetworkMessage = true;
		var availableNetworkMessageNumbersExhausted = false;
		var payloadHeaderEnabled = uadpNetworkMessageGenerator.UadpNetworkMessageGeneratorCallbacks.NetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PayloadHeader);

		foreach (var uadpDataSetMessageDataGenerator in orderedGenerators)
		{
			foreach (var dataSetMessageElement in this.PullDataSetMessageElements(currentTick, uadpDataSetMessageDataGenerator))
			{
				var networkMessageNumber = uadpDataSetMessageDataGenerator.UadpDataSetMessageDataGeneratorCallbacks.NetworkMessageNumber;
				// Fixed-number elements skip size accounting and chunking entirely, and they are
				// still yielded after automatic numbers run out.
				if (networkMessageNumber != 0)
				{
					yield return (networkMessageNumber, dataSetMessageElement);
					continue;
				}

				// Once automatic numbers are exhausted, later automatic elements are silently
				// dropped. The failure has already been reported once.
				if (availableNetworkMessageNumbersExhausted)
				{
					continue;
				}

				long messageLength = dataSetMessageElement.DataSetMessage.MessageData.Length;
				// The envelope is sized as if this element joins the current network message,
				// which is why the writer count is the current count plus one.
				var overheadSize = UadpNetworkMessageFormatter.ComputeEnvelopeSize(uadpNetworkMessageGenerator.UadpNetworkMessageGeneratorCallbacks.NetworkMessageContentMask,
					uadpNetworkMessageGenerator.NetworkMessageGeneratorCallbacks.PublisherId, uadpNetworkMessageGenerator.UadpNetworkMessageFormatterCallbacks.SecurityHeaderEnabled,
					false, uadpNetworkMessageGenerator.UadpNetworkMessageGeneratorCallbacks.NetworkMessageType, uadpNetworkMessageGenerator.UadpNetworkMessageFormatterCallbacks.IsEncrypted, messageLength,
					() => dataSetWriterIdCount + 1, () => -1, messageNonceSizeFunction, securityFooterSizeFunction, signatureSizeFunction);
				var dataSetMessageElementTuples = new List<(bool StartNewNetworkMessage, UadpDataSetMessageElement DataSetMessageElement)>();

				// A MaxNetworkMessageSize of zero disables both the size limit and chunking.
				if (this.UadpDataSetMessageGeneratorCallbacks.MaxNetworkMessageSize != 0 &&
					overheadSize + messageLength > (long)this.UadpDataSetMessageGeneratorCallbacks.MaxNetworkMessageSize)
				{
					// The data set message length is too high to fit along with the UADP envelope information, so it has to be chunked
					var uadpDataSetPayloadFormatter = this._initializeUadpDataSetPayloadFormatter.Value;
					byte[] data;
					using (var memoryStream = new MemoryStream())
					{
						// The element is formatted alone, as a one-writer payload, to get its full
						// serialized bytes including any padding. Those bytes are what the chunks
						// are cut from.
						var payloadOffset = UadpNetworkMessageFormatter.ComputePayloadOffset(uadpNetworkMessageGenerator.UadpNetworkMessageGeneratorCallbacks.NetworkMessageContentMask,
							uadpNetworkMessageGenerator.NetworkMessageGeneratorCallbacks.PublisherId, uadpNetworkMessageGenerator.UadpNetworkMessageFormatterCallbacks.SecurityHeaderEnabled, false,
							uadpNetworkMessageGenerator.UadpNetworkMessageGeneratorCallbacks.NetworkMessageType, uadpNetworkMessageGenerator.UadpNetworkMessageFormatterCallbacks.IsEncrypted,
							-1, () => 1, () => -1, messageNonceSizeFunction, securityFooterSizeFunction);
						var formatResult = uadpDataSetPayloadFormatter.Format(this.UadpDataSetMessageGeneratorCallbacks.AllowSizes, new[] { dataSetMessageElement }, payloadOffset,
							memoryStream);
						if (!formatResult.Succeeded)
						{
							this.FormatFailure(formatResult);
							continue;
						}

						data = memoryStream.ToArray();
					}

					// TotalSize and ChunkOffset are 32-bit fields, so a larger payload cannot be
					// described and the element is dropped.
					long messageLengthWithPadding = data.Length;
					if (messageLengthWithPadding > uint.MaxValue)
					{
						this.FormatFailure(OperationResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpChunkedPayloadSizeMaximumExceeded,
							"NetworkMessage payload too long for chunking in UADP DataSet Payload generator.\r\n" +
#pragma warning disable CA1305 // Specify IFormatProvider
							$"This affects the UADP network message generator for publisher ID {UAPubSubUtilities.FormatInternalPublisherId(uadpNetworkMessageGenerator.NetworkMessageGeneratorCallbacks.PublisherId)}, writer group {uadpNetworkMessageGenerator.UadpNetworkMessageGeneratorCallbacks.WriterGroupId} and dataset writer ID {dataSetMessageElement.DataSetMessage.DataSetWriterId}.")));
#pragma warning restore CA1305 // Specify IFormatProvider
						continue;
					}

					// The envelope is recomputed in chunked form for the padded length.
					var overheadSizeWithPadding = UadpNetworkMessageFormatter.ComputeEnvelopeSize(uadpNetworkMessageGenerator.UadpNetworkMessageGeneratorCallbacks.NetworkMessageContentMask,
						uadpNetworkMessageGenerator.NetworkMessageGeneratorCallbacks.PublisherId, uadpNetworkMessageGenerator.UadpNetworkMessageFormatterCallbacks.SecurityHeaderEnabled, true,
						uadpNetworkMessageGenerator.UadpNetworkMessageGeneratorCallbacks.NetworkMessageType, uadpNetworkMessageGenerator.UadpNetworkMessageFormatterCallbacks.IsEncrypted,
						messageLengthWithPadding, () => dataSetWriterIdCount + 1, () => -1, messageNonceSizeFunction, securityFooterSizeFunction, signatureSizeFunction);

					// These four additions account for the chunk header fields written by
					// FormatChunkedMessagePayload.
					overheadSizeWithPadding += 2; // DataSetMessageSequenceNumber
					overheadSizeWithPadding += 4; // ChunkOffset
					overheadSizeWithPadding += 4; // TotalSize
					overheadSizeWithPadding += 4; // Length of the chunk data

					// If the envelope alone fills the limit, no chunk could carry any data, so the
					// element is dropped.
					if (this.UadpDataSetMessageGeneratorCallbacks.MaxNetworkMessageSize <= overheadSizeWithPadding)
					{
						this.FormatFailure(OperationResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpChunkedEnvelopeSizeTooLong,
#pragma warning disable CA1305 // Specify IFormatProvider
							$"Cannot chunk the message in UADP DataSet Payload generator, because the maximum network message size ({this.UadpDataSetMessageGeneratorCallbacks.MaxNetworkMessageSize}) is shorter than or equal to the chunked envelope size ({overheadSizeWithPadding}).\r\n" +
							$"This affects the UADP network message generator for publisher ID {UAPubSubUtilities.FormatInternalPublisherId(uadpNetworkMessageGenerator.NetworkMessageGeneratorCallbacks.PublisherId)}, writer group {uadpNetworkMessageGenerator.UadpNetworkMessageGeneratorCallbacks.WriterGroupId} and dataset writer ID {dataSetMessageElement.DataSetMessage.DataSetWriterId}.")));
#pragma warning restore CA1305 // Specify IFormatProvider
						continue;
					}

					// Every chunk carries at most this many data bytes. For example, with a limit
					// of 1400 and an overhead of 100, 3000 bytes are split into chunks of 1300,
					// 1300 and 400 at offsets 0, 1300 and 2600.
					var amountLeftAvailable = (uint)(this.UadpDataSetMessageGeneratorCallbacks.MaxNetworkMessageSize - overheadSizeWithPadding);
					uint chunkOffset = 0;
					do
					{
						var chunkSize = (uint)Math.Min(messageLengthWithPadding - chunkOffset, amountLeftAvailable);
						var chunkedMessageElement = new UadpDataSetMessageElement(dataSetMessageElement, data, chunkOffset, chunkSize);
						// Each chunk is flagged to start a new network message, so every chunk
						// receives a distinct automatic number.
						dataSetMessageElementTuples.Add((true, chunkedMessageElement));
						chunkOffset += chunkSize;
					}
					while (chunkOffset < messageLengthWithPadding);
				}
				else
				{
					// Not chunked, everything will fit into the datagram
					var startNewTuple = false;
					// AscendingWriterIdSingle places every data set message in a network message
					// of its own.
					if (this.UadpDataSetMessageGeneratorCallbacks.DataSetOrdering == DataSetOrderingType.AscendingWriterIdSingle)
					{
						startNewTuple = true;
					}
					else if (this.UadpDataSetMessageGeneratorCallbacks.MaxNetworkMessageSize != 0)
					{
						// With a payload header, each data set message adds a 2-byte size entry.
						if (payloadHeaderEnabled)
						{
							messageLength += 2; // MessageLength overhead
						}

						messageDataCumulativeLength += messageLength;
						// The payload header's size entries are 16 bits wide, so the accumulated
						// data cannot exceed 65535 bytes in one network message.
						if (payloadHeaderEnabled && messageDataCumulativeLength > ushort.MaxValue)
						{
							startNewTuple = true;
						}
						else if (overheadSize >= 0 && overheadSize + messageDataCumulativeLength > (long)this.UadpDataSetMessageGeneratorCallbacks.MaxNetworkMessageSize)
						{
							// A negative overhead skips the size check. When the element would
							// push the envelope plus data past the limit, it starts a new network
							// message instead.
							startNewTuple = true;
						}
					}

					// The writer count grows with each whole message. A new network message resets
					// it to 1 in the loop below.
					dataSetMessageElementTuples.Add((startNewTuple, dataSetMessageElement));
					dataSetWriterIdCount++;
				}

				foreach (var (startNewTuple, element) in dataSetMessageElementTuples)
				{
					if (startNewTuple)
					{
						// Starting fresh, the counters restart from this element alone: cumulative
						// length becomes this message's length and the writer count becomes 1.
						startNewNetworkMessage = true;
						messageDataCumulativeLength = messageLength;
						dataSetWriterIdCount = 1;
					}

					if (startNewNetworkMessage)
					{
						startNewNetworkMessage = false;
						// A new automatic number is taken only when a network message starts.
						// Elements that follow share the current number until the next start.
						if (!availableNetworkMessageNumberEnumerator.MoveNext())
						{
							this.FormatFailure(OperationResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpNetworkMessageNumbersExhausted,
								"Available network message numbers exhausted in UADP DataSet Payload generator.\r\n" +
								$"This affects the UADP network message generator for publisher ID {UAPubSubUtilities.FormatInternalPublisherId(uadpNetworkMessageGenerator.NetworkMessageGeneratorCallbacks.PublisherId)} and writer group {uadpNetworkMessageGenerator.UadpNetworkMessageGeneratorCallbacks.WriterGroupId}.")));
							availableNetworkMessageNumbersExhausted = true;
							continue;
						}
					}

					// Elements that share this number are grouped into one network message by
					// Generate.
					yield return (availableNetworkMessageNumberEnumerator.Current, element);
				}
			}
		}
	}

	[NotNull]
	private IEnumerable<UadpDataSetMessageElement> PullDataSetMessageElements(long currentTick,
		[NotNull] UadpDataSetMessageDataGenerator uadpDataSetMessageDataGenerator)
	{
		// The pulled messages and the resulting elements are both memoized. This means Any and the
		// later enumeration do not pull or convert twice, and sequence numbers are not consumed
		// twice.
		var dataSetMessageElements =
			uadpDataSetMessageDataGenerator.PullMessages()
				.MemoizeAll().Select(tuple => this.CreateDataSetMessageElement(uadpDataSetMessageDataGenerator, uadpDataSetMessageDataGenerator.UadpDataSetMessageDataGeneratorCallbacks.DataSetMessageContentMask, tuple))
				.MemoizeAll();

		// A negative KeepAlivePeriod disables keep-alive tracking entirely.
		var period = this.UadpDataSetMessageGeneratorCallbacks.KeepAlivePeriod;
		if (period >= 0 && !dataSetMessageElements.Any())
		{
			lock (this._lastDataSetMessageTickDictionary)
			{
				if (this._lastDataSetMessageTickDictionary.TryGetValue(uadpDataSetMessageDataGenerator, out var lastTick))
				{
					// The keep-alive is due only when the writer produced nothing and at least one
					// period has passed since its recorded tick. For example, with a period of
					// 1000 and a last tick of 5000, an empty pass at 5600 sends nothing, and one
					// at 6000 sends a keep-alive and records 6000.
					if (currentTick >= lastTick + period)
					{
						// The keep-alive header keeps only the SequenceNumber bit of the writer's
						// content mask, so timestamp, status and version fields are left out of
						// its header.
						var uadpDataSetMessageContentMask = uadpDataSetMessageDataGenerator.UadpDataSetMessageDataGeneratorCallbacks.DataSetMessageContentMask & UadpDataSetMessageContentMask.SequenceNumber;
						var result = uadpDataSetMessageDataGenerator.CreateKeepAliveMessageData();
						if (result.Succeeded)
						{	// If we failed to create the keep alive message buffer, we will not send a keep alive message
							var dataSetKeepAliveBuffer = result.Value;
							// Message type 3 is used with a minimum timestamp, zero picoseconds, a
							// zero status, no data values and no retain. The keep-alive buffer
							// comes from the data generator.
							var tuple = ((byte)3,
								DateTime.MinValue, (ushort)0, 0u, dataSetKeepAliveBuffer, Array.Empty<DataValue>(), false);
							dataSetMessageElements = dataSetMessageElements.AppendOne(this.CreateDataSetMessageElement(uadpDataSetMessageDataGenerator, uadpDataSetMessageContentMask, tuple));
						}
						else
						{
							this.FormatFailure(result);
						}
					}
				}

				// The tick is recorded on the first empty pass and whenever a keep-alive is due, so
				// each check is measured from the last data or keep-alive pass.
				if (!this._lastDataSetMessageTickDictionary.ContainsKey(uadpDataSetMessageDataGenerator) || currentTick >= lastTick + period)
				{
					this._lastDataSetMessageTickDictionary[uadpDataSetMessageDataGenerator] = currentTick;
				}
			}
		}
		else if (period >= 0)
		{
			lock (this._lastDataSetMessageTickDictionary)
			{
				// Any pass that produced data restarts the keep-alive period from the current
				// tick.
				this._lastDataSetMessageTickDictionary[uadpDataSetMessageDataGenerator] = currentTick;
			}
		}

		return dataSetMessageElements;
	}

	[NotNull]
	private readonly Initialize<UadpDataSetPayloadFormatter> _initializeUadpDataSetPayloadFormatter;

	[NotNull]
	private readonly Dictionary<UadpDataSetMessageDataGenerator, int> _dataSetMessageSequenceNumberDictionary =
		new(ReferenceEqualityComparer<UadpDataSetMessageDataGenerator>.Default);

	[NotNull]
	private readonly Dictionary<UadpDataSetMessageDataGenerator, long> _lastDataSetMessageTickDictionary =
		new(ReferenceEqualityComparer<UadpDataSetMessageDataGenerator>.Default);

	[NotNull]
	private readonly object _serialize = new();

	/// <summary>
	/// The set holds the data generators pulled on each pass. It uses reference identity, so adding
	/// and removing must pass the same instance.
	/// </summary>
	[ItemNotNull]
	[NotNull]
	private readonly HashSet<UadpDataSetMessageDataGenerator> _uadpDataSetMessageDataGeneratorSet =
		new(ReferenceEqualityComparer<UadpDataSetMessageDataGenerator>.Default);
}
