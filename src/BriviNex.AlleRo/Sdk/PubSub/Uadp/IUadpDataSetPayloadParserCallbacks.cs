namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Specifies the interface for the callbacks that occur while the UADP dataset payload is parsed.
/// </summary>
internal interface IUadpDataSetPayloadParserCallbacks
{
	/// <summary>
	/// Queried by the parser, when it determines whether the DataSet fields should be parsed, or skipped.
	/// </summary>
	bool ShouldParseDataSetDataFields
	{
		// When this returns false, the field bytes are skipped, but the header checks below
		// (writer id, type, version, status) can still reject the message.
		get;
	}

	/// <summary>
	/// Queried by the parser; when it decides whether the DataSetMessage has been requested to be processed
	/// based on its DataSetMessageType.
	/// </summary>
	/// <param name="dataSetMessageType">DataSet message type.</param>
	bool AcceptDataSetMessageType(byte dataSetMessageType);

	/// <summary>
	/// Queried by the parser; when it decides whether the DataSetMessage has been requested to be processed
	/// based on its DataSetWriterId.
	/// </summary>
	/// <param name="dataSetWriterId">DataSet writer identifier.</param>
	bool AcceptDataSetWriterId(ushort dataSetWriterId);

	/// <summary>
	/// Queried by the parser; when it decides whether the DataSetMessage has been requested to be processed
	/// based on its MetaData version.
	/// </summary>
	/// <param name="dataSetWriterId">DataSet writer identifier.</param>
	/// <param name="majorVersion">Major version of the metadata.</param>
	/// <param name="minorVersion">Minor version of the metadata.</param>
	/// <param name="mayAcceptMoreFields">
	/// Indicates whether the total or maximum number of fields information is provided for metadata. If <b>true</b> is returned, more
	/// MetaData fields may be accepted in the future.
	/// </param>
	/// <returns>
	/// <b>true</b> if the version is accepted; <b>false</b> otherwise.
	/// </returns>
	bool AcceptMetaDataVersion(ushort dataSetWriterId, uint majorVersion, uint minorVersion, bool mayAcceptMoreFields);

	/// <summary>
	/// Queried by the parser, when it decides whether the DataSetMessage has been requested to be processed
	/// based on its DataSet status code.
	/// </summary>
	/// <param name="dataSetWriterId">DataSet writer identifier.</param>
	/// <param name="status">DataSet status code (see Part 4 UA specification 1.04, Appendix A).</param>
	bool AcceptStatus(ushort dataSetWriterId, ushort status);
}
