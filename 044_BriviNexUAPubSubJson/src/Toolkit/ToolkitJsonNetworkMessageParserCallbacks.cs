using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;
using BriviNex.UAPubSubJson.Sdk.PubSub;
using Opc.Ua;

namespace BriviNex.UAPubSubJson.Toolkit
{
	/// <summary>
	/// ToolkitJsonNetworkMessageParserCallbacks.
	/// </summary>
	internal class ToolkitJsonNetworkMessageParserCallbacks : ToolkitNetworkMessageParserCallbacks, IJsonNetworkMessageParserCallbacks
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ToolkitJsonNetworkMessageParserCallbacks" /> class.
		/// </summary>
		/// <param name="pubSubConnectionData"></param>
		/// <param name="dataTypeSchemaHeader"></param>
		/// <param name="readerGroupData"></param>
		/// <param name="dataSetReaderData"></param>
		/// <param name="jsonDataSetReaderMessageData"></param>
		public ToolkitJsonNetworkMessageParserCallbacks(
			[NotNull] PubSubConnectionDataType pubSubConnectionData,
			[NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
			[NotNull] ReaderGroupDataType readerGroupData,
			[NotNull] DataSetReaderDataType dataSetReaderData,
			[NotNull] JsonDataSetReaderMessageDataType jsonDataSetReaderMessageData)
			: base(Check.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)),
			  Check.PassThroughNonNull(readerGroupData, nameof(readerGroupData)),
			  Check.PassThroughNonNull(dataSetReaderData, nameof(dataSetReaderData)))
		{
			// Only this value is stored without the null check that the other constructor
			// arguments get.
			this.JsonDataSetReaderMessageData = jsonDataSetReaderMessageData;
		}

		/// <summary>
		/// Gets the <see cref="JsonDataSetReaderMessageDataType"/> object of the opc ua structure.
		/// </summary>
		[NotNull]
		protected JsonDataSetReaderMessageDataType JsonDataSetReaderMessageData { get; }

		/// <summary>
		/// Determines whether to accept this data set message type. If returns false, the data set message is skipped.
		/// </summary>
		/// <param name="publisherId">Publisher identifier.</param>
		/// <param name="dataSetWriterId">Data set writer identifier.</param>
		/// <param name="jsonDataSetMessageType">The data set message type.</param>
		/// <returns>
		///   <c>true</c> if the data set message shall be accepted; otherwise, <c>false</c>.
		/// </returns>
		public bool AcceptDataSetMessageType(object publisherId,
			ushort dataSetWriterId, JsonDataSetMessageType jsonDataSetMessageType)
		{
			// Every data set message type is accepted, so any filtering by type has to happen
			// elsewhere.
			return true;
		}

		/// <summary>
		/// Determines whether to accept this data set writer identifier. If returns false, the data set is skipped.
		/// </summary>
		/// <param name="publisherId">Publisher identifier.</param>
		/// <param name="dataSetClassId">Data set class identifier.</param>
		/// <param name="dataSetWriterId">Data set writer identifier.</param>
		/// <returns>
		///   <c>true</c> if the data set writer identifier shall be accepted; otherwise, <c>false</c>.
		/// </returns>
		public bool AcceptDataSetWriterId(object publisherId, System.Guid dataSetClassId, ushort dataSetWriterId)
		{
			// A configured writer id of zero accepts data sets from every writer. Any other value
			// accepts only the writer with that exact id.
			return base.DataSetReaderData.DataSetWriterId == 0 || dataSetWriterId == base.DataSetReaderData.DataSetWriterId;
		}

		/// <summary>
		/// Determines whether to accept this data set metadata version. If returns false, the data set is skipped.
		/// </summary>
		/// <param name="publisherId">Publisher identifier.</param>
		/// <param name="dataSetClassId">Data set class identifier.</param>
		/// <param name="dataSetWriterId">Data set writer identifier.</param>
		/// <param name="majorVersion">Major version number of the data set metadata.</param>
		/// <param name="minorVersion">Minor version number of the data set metadata.</param>
		/// <returns>
		///   <c>true</c> if the message header data set metadata version instance shall be accepted; otherwise, <c>false</c>.
		/// </returns>
		public bool AcceptMetaDataVersion(object publisherId, System.Guid dataSetClassId,
			ushort dataSetWriterId, uint majorVersion, uint minorVersion)
		{
			// Both expected versions fall back to zero when the reader has no metadata or no
			// configuration version, and zero turns that part of the check off.
			var configurationVersion = DataSetReaderData.DataSetMetaData?.ConfigurationVersion;
			uint exceptedMajorVersion = configurationVersion?.MajorVersion ?? 0;
			uint exceptedMinorVersion = configurationVersion?.MinorVersion ?? 0;

			// The major version must match exactly, while the minor version only has to be at
			// least the configured one. With a configured version of 2.5, a message at 2.7 passes,
			// while 2.4 and 3.5 are rejected.
			return (exceptedMajorVersion == 0 || majorVersion == exceptedMajorVersion) &&
				(exceptedMinorVersion == 0 || minorVersion >= exceptedMinorVersion);
		}

		/// <summary>
		/// Determines whether to accept this message type. If returns false, the message is skipped.
		/// </summary>
		/// <param name="messageType">The message schema identifier.</param>
		/// <returns>
		///   <c>true</c> if the message type shall be accepted; otherwise, <c>false</c>.
		/// </returns>
		public bool AcceptMessageType(string messageType)
		{
			// Only the "ua-data" message type is accepted. The comparison is ordinal and
			// case-sensitive, and a null message type is rejected.
			return messageType == "ua-data";
		}

		/// <summary>
		/// Determines whether to accept this status. If returns false, the data set is skipped.
		/// </summary>
		/// <param name="publisherId">Publisher identifier.</param>
		/// <param name="dataSetClassId">Data set class identifier.</param>
		/// <param name="dataSetWriterId">Data set writer identifier.</param>
		/// <param name="status">The status.</param>
		/// <returns>
		///   <c>true</c> if the status shall be accepted; otherwise, <c>false</c>.
		/// </returns>
		public bool AcceptStatus(object publisherId, System.Guid dataSetClassId, ushort dataSetWriterId, uint status)
		{
			// Every status is accepted. Data sets are never skipped because of their status here.
			return true;
		}

		/// <summary>
		/// Gets the data set field content mask.
		/// </summary>
		/// <param name="publisherId">The publisher identifier.</param>
		/// <param name="dataSetClassId">Data set class identifier.</param>
		/// <param name="dataSetWriterId">Data set writer identifier.</param>
		/// <returns>
		/// The content mask.
		/// </returns>
		public DataSetFieldContentMask GetDataSetFieldContentMask(object publisherId, System.Guid dataSetClassId, ushort dataSetWriterId)
		{
			// The configured mask is converted through int into the library's own enum, so the two
			// enums must keep the same bit values.
			return (DataSetFieldContentMask)(int)DataSetReaderData.DataSetFieldContentMask;
		}

		/// <summary>
		/// Gets the data set message content mask.
		/// </summary>
		/// <param name="publisherId">The publisher identifier.</param>
		/// <param name="dataSetClassId">Data set class identifier.</param>
		/// <returns>
		/// The content mask.
		/// </returns>
		public JsonDataSetMessageContentMask GetDataSetMessageContentMask(object publisherId, System.Guid dataSetClassId)
		{
			// This relies on the same bit-for-bit match between the configured mask and the
			// library enum.
			return (JsonDataSetMessageContentMask)(int)JsonDataSetReaderMessageData.DataSetMessageContentMask;
		}

		/// <summary>
		/// Gets the default data set message type. The default data set message type is used if dataSetMessageContentMask doesn't contain DataSetMessageType.
		/// </summary>
		/// <param name="publisherId">The publisher identifier.</param>
		/// <param name="dataSetMessageIndex">Index of the data set message.</param>
		/// <param name="dataSetWriterId">The data set writer identifier.</param>
		/// <returns>
		/// Default data set message type.
		/// </returns>
		public JsonDataSetMessageType GetDefaultDataSetMessageType(object publisherId, int dataSetMessageIndex, ushort dataSetWriterId)
		{
			// This applies only when the content mask leaves out the message type. Such messages
			// are then treated as key frames.
			return JsonDataSetMessageType.KeyFrame;
		}

		/// <summary>
		/// Gets the network message content mask.
		/// </summary>
		/// <returns>
		/// The content mask.
		/// </returns>
		public JsonNetworkMessageContentMask GetNetworkMessageContentMask()
		{
			// Bits in the configured value with no named member still pass through this cast
			// unchanged.
			return (JsonNetworkMessageContentMask)(int)JsonDataSetReaderMessageData.NetworkMessageContentMask;
		}

		/// <summary>
		/// Occurs when validation of the received data set meta data instance fails.
		/// Can be used to implement additional error handling and diagnostics.
		/// </summary>
		/// <param name="publisherId">The publisher identifier.</param>
		/// <param name="dataSetClassId">Data set class identifier.</param>
		/// <param name="operationResult">The validation result.</param>
		public void OnDataSetFailure(object publisherId, System.Guid dataSetClassId, OperationResult operationResult)
		{
		}

		/// <summary>
		/// Occurs when a data set message is rejected because of data set message type, data set writer is or data set meta data version.
		/// Can be used to implement additional error handling and diagnostics.
		/// </summary>
		/// <param name="publisherId">The publisher identifier.</param>
		/// <param name="dataSetClassId">Data set class identifier.</param>
		/// <param name="rejectionReason">The rejection reason.</param>
		/// <param name="info">The info.</param>
		public void OnDataSetRejected(object publisherId, System.Guid dataSetClassId,
			JsonDataSetMessageRejectionReasons rejectionReason, object info)
		{
		}

		/// <summary>
		/// Occurs when validation of the received data set message meta data instance fails .
		/// May be used to add additional data set meta data resolution logic.
		/// </summary>
		/// <param name="publisherId">The publisher identifier.</param>
		/// <param name="dataSetClassId">Data set class identifier.</param>
		/// <param name="majorVersion">Major version number of the expected meta data version.</param>
		/// <param name="minorVersion">Minor version number of the expected meta data version.</param>
		/// <param name="operationResult">The validation result.</param>
		public void OnMetaDataFailure(object publisherId, System.Guid dataSetClassId, uint majorVersion, uint minorVersion, OperationResult operationResult)
		{
		}
	}
}
