using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Specifies the interface for the callbacks that occur while raw data is being parsed.
/// </summary>
internal interface IUadpRawDataParserCallbacks
{
	/// <summary>
	/// Gets the encoded size (in bytes) for a metadata field that contains raw data.
	/// </summary>
	/// <param name="dataSetMetaData">DataSet metadata object.</param>
	/// <param name="fieldIndex">Field index.</param>
	/// <returns>Operation result: System.Int64 value denoting the encoded size, when the operation succeeds.</returns>
	[NotNull]
	ValueResult<long> GetEncodedSizeForMetaDataField([NotNull] DataSetMetaDataType dataSetMetaData, int fieldIndex);

	/// <summary>
	/// Gets the encoding identifier for a metadata field.
	/// </summary>
	/// <param name="dataSetMetaData">DataSet metadata object.</param>
	/// <param name="fieldIndex">Field index.</param>
	/// <returns>Operation result: Opc.Ua.NodeId value denoting the encoding identifier for the metadata field, when the operation succeeds.</returns>
	[NotNull]
	ValueResult<NodeId> GetEncodingIdForMetaDataField([NotNull] DataSetMetaDataType dataSetMetaData, int fieldIndex);
}
