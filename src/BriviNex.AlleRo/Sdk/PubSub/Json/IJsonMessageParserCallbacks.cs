using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

/// <summary>
/// Specifies the interface for the callbacks that occur while the JSON message is processed.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public interface IJsonMessageParserCallbacks
{
	/// <summary>
	/// Queried by the parser, when it determines whether the DataSetMessage fields should be parsed, or skipped.
	/// </summary>
	bool ShouldParseDataSetDataFields
	{
		// The getter is marked pure, so the parser may query it repeatedly or cache the answer; an
		// implementation must return the same value without side effects for the duration of a
		// parse.
		[JetBrains.Annotations.Pure]
		get;
	}

	/// <summary>
	/// Queried by the parser, when it determines whether the DataSetMessage metadata should be parsed, or skipped.
	/// </summary>
	bool ShouldParseDataSetMetaData
	{
		// When this returns false, metadata messages are skipped, so AcceptMetaDataVersion and
		// OnMetaDataFailure are not reached for the skipped content.
		get;
	}

	/// <summary>
	/// Queried by the parser, when it determines whether the body of discovery messages should be parsed, or skipped.
	/// </summary>
	bool ShouldParseDiscoveryMessageBodies
	{
		// Only discovery message bodies are governed here; the message type still passes through
		// AcceptMessageType, which sees the type string whether or not the body is parsed.
		get;
	}

	/// <summary>
	/// Queried by the parser, when it decides whether the DataSetMessage has been requested to be processed based on its DataSetClassId or DataSetWriterId.
	/// </summary>
	/// <param name="publisherId">JSON object denoting PublisherId.</param>
	/// <param name="dataSetClassId">DataSet class UUID.</param>
	/// <param name="dataSetIndex">Index of DataSet within the NetworkMessage.</param>
	// ReSharper disable once AvailabilityDocumentationComments
	bool AcceptDataSetIndex([CanBeNull] object publisherId, Guid dataSetClassId, int dataSetIndex);

	/// <summary>
	/// Queried by the parser, when it decides whether the DataSetMessage has been requested to be processed based on its DataSetMessageType.
	/// </summary>
	/// <param name="publisherId">JSON object denoting PublisherId.</param>
	/// <param name="dataSetWriterId">DataSetWriter used for this DataSet message.</param>
	/// <param name="dataSetWriterName">Identifies the DataSetWriter used for this DataSet message.</param>
	/// <param name="jsonDataSetMessageType">The JSON representation of the DataSetMessage type for the DataSet message.</param>
	// ReSharper disable once AvailabilityDocumentationComments
	bool AcceptDataSetMessageType([CanBeNull] object publisherId, ushort dataSetWriterId, [CanBeNull] string dataSetWriterName, JsonDataSetMessageType jsonDataSetMessageType);

	/// <summary>
	/// Queried by the parser, when it decides whether the DataSetMessage has been requested to be processed based on its DataSetWriterId.
	/// </summary>
	/// <param name="publisherId">JSON object denoting PublisherId.</param>
	/// <param name="dataSetClassId">DataSet class UUID.</param>
	/// <param name="dataSetWriterId">DataSetWriter used for this DataSet message.</param>
	// ReSharper disable once AvailabilityDocumentationComments
	bool AcceptDataSetWriterId([CanBeNull] object publisherId, Guid dataSetClassId, ushort dataSetWriterId);

	/// <summary>
	/// Queried by the parser, when it decides whether the DataSetMessage has been requested to be processed based on its DataSetWriter name.
	/// </summary>
	/// <param name="publisherId">JSON object denoting PublisherId.</param>
	/// <param name="dataSetClassId">DataSet class UUID.</param>
	/// <param name="dataSetWriterId">DataSetWriter used for this DataSet message.</param>
	/// <param name="dataSetWriterName">Identifies the DataSetWriter used for this DataSet message.</param>
	// ReSharper disable once AvailabilityDocumentationComments
	bool AcceptDataSetWriterName([CanBeNull] object publisherId, Guid dataSetClassId, ushort dataSetWriterId, [CanBeNull] string dataSetWriterName);

	/// <summary>
	/// Queried by the parser, when it decides whether the DataSetMessage has been requested to be processed based on its WriterGroup name.
	/// </summary>
	/// <param name="publisherId">JSON object denoting PublisherId.</param>
	/// <param name="writerGroupName">Name of the WriterGroup used to transport this NetworkMessage.</param>
	// ReSharper disable once AvailabilityDocumentationComments
	bool AcceptWriterGroupName([CanBeNull] object publisherId, [CanBeNull] string writerGroupName);

	/// <summary>
	/// Queried by the parser, when it decides whether the DataSetMessage has been requested to be processed based on its MetaData version.
	/// </summary>
	/// <param name="publisherId">JSON object denoting PublisherId.</param>
	/// <param name="dataSetClassId">DataSet class UUID.</param>
	/// <param name="dataSetWriterId">DataSetWriter used for this DataSet message.</param>
	/// <param name="dataSetWriterName">Identifies the DataSetWriter used for this DataSet message.</param>
	/// <param name="majorVersion">Major version of the metadata (ConfiguratonVersion.MajorVersion property).</param>
	/// <param name="minorVersion">Minor version of the metadata (ConfiguratonVersion.MinorVersion property).</param>
	// ReSharper disable once AvailabilityDocumentationComments
	bool AcceptMetaDataVersion([CanBeNull] object publisherId, Guid dataSetClassId, ushort dataSetWriterId, [CanBeNull] string dataSetWriterName, uint majorVersion, uint minorVersion);

	/// <summary>
	/// Queried by the parser, when it decides whether the DataSetMessage (or, Heartbeat) has been requested to be processed based on its message type.
	/// </summary>
	/// <param name="messageType">The message type, in the MessageType field of the NetworkMessage.</param>
	// ReSharper disable once AvailabilityDocumentationComments
	bool AcceptMessageType([CanBeNull] string messageType);

	/// <summary>
	/// Queried by the parser, when it decides whether the DataSetMessage has been requested to be processed based on its DataSet status code.
	/// </summary>
	/// <remarks>
	/// DataSetMessage status is not mandatory any more. When it is absent, <b>zero</b> is used as value of status.
	/// </remarks>
	/// <param name="publisherId">JSON object denoting PublisherId.</param>
	/// <param name="dataSetClassId">DataSet class UUID.</param>
	/// <param name="dataSetWriterId">DataSetWriter used for this DataSet message.</param>
	/// <param name="dataSetWriterName">Identifies the DataSetWriter used for this DataSet message.</param>
	/// <param name="status">DataSet status code (see OpcUaStatusCodes).</param>
	// ReSharper disable once AvailabilityDocumentationComments
	bool AcceptStatus([CanBeNull] object publisherId, Guid dataSetClassId, ushort dataSetWriterId, [CanBeNull] string dataSetWriterName, uint status);

	/// <summary>
	/// Queried by the parser, when it determines the DataSetFieldContentMask to be used for parsing the contents of the DataSetMessage.
	/// </summary>
	/// <param name="publisherId">JSON object denoting PublisherId.</param>
	/// <param name="dataSetClassId">DataSet class UUID.</param>
	/// <param name="dataSetWriterId">DataSetWriter used for this DataSet message.</param>
	/// <param name="dataSetWriterName">Identifies the DataSetWriter used for this DataSet message.</param>
	DataSetFieldContentMask GetDataSetFieldContentMask([CanBeNull] object publisherId, Guid dataSetClassId, ushort dataSetWriterId, [CanBeNull] string dataSetWriterName);

	/// <summary>
	/// Queried by the parser, when it determines the JsonDataSetMessageContentMask to be used for parsing the contents of the DataSetMessage.
	/// </summary>
	/// <param name="publisherId">JSON object denoting PublisherId.</param>
	/// <param name="dataSetClassId">DataSet class UUID.</param>
	JsonDataSetMessageContentMask GetDataSetMessageContentMask([CanBeNull] object publisherId, Guid dataSetClassId);

	/// <summary>
	/// Queried by the parser, when it determines the default DataSetMessageType.
	/// </summary>
	/// <remarks>In OPC UA 1.04, DataSetMessageType is optional, and when it is missing, the default value must be known to the parser, to correctly parse the message.</remarks>
	/// <param name="publisherId">JSON object denoting PublisherId.</param>
	/// <param name="dataSetMessageIndex">Index of the DataSetMessage in the NetworkMessage.</param>
	/// <param name="dataSetWriterId">DataSetWriter used for this DataSet message.</param>
	/// <param name="dataSetWriterName">Identifies the DataSetWriter used for this DataSet message.</param>
	JsonDataSetMessageType GetDefaultDataSetMessageType([CanBeNull] object publisherId, int dataSetMessageIndex, ushort dataSetWriterId, [CanBeNull] string dataSetWriterName);

	/// <summary>
	/// Queried by the parser, to decide whether the JSON message contents represents multiple network-messages (also called incorrectly JSON batch processing).
	/// </summary>
	bool GetMultipleNetworkMessages();

	/// <summary>
	/// Queried by the parser, when it determines the NetworkMessageContentMask to be used for parsing the contents of the network message.
	/// </summary>
	JsonNetworkMessageContentMask GetNetworkMessageContentMask();

	/// <summary>
	/// Called to import the PublisherId from what it is represented in the JSON message.
	/// </summary>
	/// <param name="publisherIdString">String that represents the Publisher ID in the JSON message.</param>
	// ReSharper disable once AvailabilityDocumentationComments
	[CanBeNull, ContractAnnotation("null => null; notnull => notnull")]
	object IngestPublisherId([CanBeNull] string publisherIdString);

	/// <summary>
	/// Called by the parser, when the processing of dataset fields failed.
	/// </summary>
	/// <param name="publisherId">JSON object denoting PublisherId.</param>
	/// <param name="dataSetClassId">DataSet class UUID.</param>
	/// <param name="operationResult">Operation result object describing the processing error.</param>
	void OnDataSetFailure([CanBeNull] object publisherId, Guid dataSetClassId, [NotNull] OperationResult operationResult);

	/// <summary>
	/// Called by the parser, when a DataSetMessage has been rejected.
	/// </summary>
	/// <param name="publisherId">JSON object denoting PublisherId.</param>
	/// <param name="dataSetClassId">DataSet class UUID.</param>
	/// <param name="rejectionReason">Rejection reason.</param>
	/// <param name="info">Additional information associated with the rejection reason. The type of this information depends on the rejection reason.</param>
	void OnDataSetRejected([CanBeNull] object publisherId, Guid dataSetClassId, JsonDataSetMessageRejectionReasons rejectionReason, [CanBeNull] object info);

	/// <summary>
	/// Called by the parser, when the parsing of a metadata message failed.
	/// </summary>
	/// <param name="publisherId">JSON object denoting PublisherId.</param>
	/// <param name="dataSetClassId">DataSet class UUID.</param>
	/// <param name="majorVersion">Major version of the metadata (ConfigurationVersion.MajorVersion property).</param>
	/// <param name="minorVersion">Minor version of the metadata (ConfigurationVersion.MinorVersion property).</param>
	/// <param name="operationResult">Parsing error information.</param>
	void OnMetaDataFailure([CanBeNull] object publisherId, Guid dataSetClassId, uint majorVersion, uint minorVersion, [NotNull] OperationResult operationResult);
}
