using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.BaseLib.Security.KeyManagement.Implementation;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Specifies the interface for the callbacks that occur while the UADP message is parsed.
/// </summary>
internal interface IUadpNetworkMessageParserCallbacks
{
	/// <summary>
	/// Queried by the parser, when it determines whether the chunked message should be accepted or rejected.
	/// </summary>
	/// <param name="networkMessageType">Network message type.</param>
	// ReSharper disable once AvailabilityDocumentationComments
	bool AcceptChunked(byte networkMessageType);

	/// <summary>
	/// Queried by the parser, when it determines whether the DataSetWriterId fields should be parsed, or skipped.
	/// </summary>
	/// <param name="publisherId">Publisher identifier. The UInt64/Guid/String type is determined by publisher id type parameter in UadpNetworkMessageBits.</param>
	/// <param name="writerGroupId">WriterGroup identifier.</param>
	/// <param name="dataSetWriterId">DataSetWriter identifier.</param>
	// ReSharper disable once AvailabilityDocumentationComments
	bool AcceptDataSetWriterId([CanBeNull] object publisherId, ushort writerGroupId, ushort dataSetWriterId);

	/// <summary>
	/// Queried by the parser, when it determines whether the NetworkMessage has been requested to be parsed at all
	/// (decides whether the group version and Network Message Number are non-default).
	/// </summary>
	/// <param name="publisherId">Publisher identifier. The UInt64/Guid/String type is determined by publisher id type parameter in UadpNetworkMessageBits.</param>
	/// <param name="writerGroupId">WriterGroup identifier.</param>
	/// <param name="groupVersion">WriterGroup version number.</param>
	/// <param name="networkMessageNumber">Sequence number of the NetworkMessage.</param>
	// ReSharper disable once AvailabilityDocumentationComments
	bool AcceptGroup([CanBeNull] object publisherId, ushort writerGroupId, uint groupVersion, ushort networkMessageNumber);

	/// <summary>
	/// Queried by the parser, when it determines whether the NetworkMessage has been requested to be parsed at all
	/// (decides whether the UADP message type is requested by the callbacks, i.e. accepted).
	/// </summary>
	/// <param name="networkMessageType">Type of this NetworkMessage.</param>
	// ReSharper disable once AvailabilityDocumentationComments
	bool AcceptNetworkMessageType(byte networkMessageType);

	/// <summary>
	/// Queried by the parser, when it determines whether the DataSetMessage should be rejected,
	/// based on the promoted field values.
	/// </summary>
	/// <param name="publisherId">Publisher identifier. The UInt64/Guid/String type is determined by publisher id type parameter in UadpNetworkMessageBits.</param>
	/// <param name="writerGroupId">WriterGroup identifier.</param>
	/// <param name="groupVersion">WriterGroup version number.</param>
	/// <param name="dataSetMetaData">DataSet MetaData for the set of promoted fields in this message.</param>
	/// <param name="fieldValues">Collection of promoted fields in this NetworkMessage. The key is the FieldMetaData.Properties["PromotedFieldIndex"] value. </param>
	// ReSharper disable once AvailabilityDocumentationComments
	bool AcceptPromotedFields([CanBeNull] object publisherId, ushort writerGroupId, uint groupVersion, [CanBeNull] DataSetMetaDataType dataSetMetaData, [CanBeNull] [ElementsCanBeNull] Dictionary<ushort, object> fieldValues);

	/// <summary>
	/// Queried by the parser, when it determines whether the NetworkMessage should be parsed, depending on the security header values.
	/// </summary>
	/// <param name="publisherId">Publisher identifier. The UInt64/Guid/String type is determined by publisher id type parameter in UadpNetworkMessageBits.</param>
	/// <param name="signed">A boolean value that indicates whether the message content is signed.</param>
	/// <param name="encrypted">A boolean value that indicates whether the message content is encrypted.</param>
	// ReSharper disable once AvailabilityDocumentationComments
	bool AcceptSecurity([CanBeNull] object publisherId, bool signed, bool encrypted);

	/// <summary>
	/// Called by the parser when the key reset state is detected and needs to be passed to the user.
	/// </summary>
	/// <param name="publisherId">Publisher identifier. The UInt64/Guid/String type is determined by publisher id type parameter in UadpNetworkMessageBits.</param>
	/// <param name="writerGroupId">WriterGroup identifier to which the key belongs.</param>
	/// <param name="dataSetWriterId">Datasetwriter identifier to which the key belongs.</param>
	/// <param name="state">State of the key reset flag.</param>
	/// <param name="securityTokenId">Current security token identifier.</param>
	// ReSharper disable once AvailabilityDocumentationComments
	void ForceKeyReset([CanBeNull] object publisherId, ushort writerGroupId, ushort dataSetWriterId, bool state, uint securityTokenId);

	/// <summary>
	/// Called by the parser to provide keys for the encryption process.
	/// </summary>
	/// <param name="origin">Origin of the message.</param>
	/// <param name="publisherId">Publisher identifier. The exact type used is determined by parser implementation.</param>
	/// <param name="writerGroupId">WriterGroup identifier to which the key keeps belongs.</param>
	/// <param name="dataSetWriterId">DataSetWriter identifier to which the key belongs.</param>
	/// <param name="securityTokenId">Security token identifier.</param>
	// ReSharper disable once AvailabilityDocumentationComments
	[NotNull]
	ValueResult<ReceiverSecurityMethods> ObtainReceiverSecurityMethods([NotNull] object origin, [CanBeNull] object publisherId, ushort writerGroupId, ushort dataSetWriterId, uint securityTokenId);

	/// <summary>
	/// Queried by the parser, to decide whether the message payload should be decrypted.
	/// </summary>
	/// <param name="publisherId">Publisher identifier. The UInt64/Guid/String type is determined by publisher id type parameter in UadpNetworkMessageBits.</param>
	/// <param name="writerGroupId">WriterGroup identifier to which the key belongs.</param>
	/// <param name="dataSetWriterId">Datasetwriter identifier to which the key belongs.</param>
	/// <returns><b>true</b> if the decryption should take place, <b>false</b> otherwise.</returns>
	// ReSharper disable once AvailabilityDocumentationComments
	bool ShouldDecryptData([CanBeNull] object publisherId, ushort writerGroupId, ushort dataSetWriterId);

	/// <summary>
	/// Queried by the parser, to decide whether the message payload should be parsed or skipped.
	/// </summary>
	/// <param name="publisherId">Publisher identifier. The UInt64/Guid/String type is determined by publisher id type parameter in UadpNetworkMessageBits.</param>
	/// <param name="writerGroupId">WriterGroup identifier to which the key belongs.</param>
	/// <param name="dataSetWriterId">Datasetwriter identifier to which the key belongs.</param>
	// ReSharper disable once AvailabilityDocumentationComments
	bool ShouldParsePayload([CanBeNull] object publisherId, ushort writerGroupId, ushort dataSetWriterId);

	/// <summary>
	/// Queried by the parser, to decide whether the payload header should be parsed or skipped.
	/// </summary>
	/// <param name="publisherId">Publisher identifier. The UInt64/Guid/String type is determined by publisher id type parameter in UadpNetworkMessageBits.</param>
	/// <param name="writerGroupId">WriterGroup identifier to which the key belongs.</param>
	/// <param name="groupVersion">WriterGroup version number.</param>
	// ReSharper disable once AvailabilityDocumentationComments
	bool ShouldParsePromotedFields([CanBeNull] object publisherId, ushort writerGroupId, uint groupVersion);

	/// <summary>
	/// Queried by the parser, to decide whether the signature should be verified or not.
	/// </summary>
	/// <param name="publisherId">Publisher identifier. The UInt64/Guid/String type is determined by publisher id type parameter in UadpNetworkMessageBits.</param>
	/// <param name="writerGroupId">WriterGroup identifier to which the key belongs.</param>
	/// <param name="dataSetWriterId">Datasetwriter identifier to which the key belongs.</param>
	/// <returns><b>true</b> if the signature verification should take place, <b>false</b> otherwise.</returns>
	// ReSharper disable once AvailabilityDocumentationComments
	bool ShouldVerifySignature([CanBeNull] object publisherId, ushort writerGroupId, ushort dataSetWriterId);
}
