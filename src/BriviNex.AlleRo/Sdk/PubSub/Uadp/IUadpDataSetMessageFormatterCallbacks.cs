using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Specifies the interface for the callbacks that occur while the UADP message is formatted.
/// </summary>
internal interface IUadpDataSetMessageFormatterCallbacks
{
	/// <summary>
	/// Converts the supplied data value for formatting, and optionally based on <see cref="DataSetMetaDataType"/>
	/// metadata information. The conversion can be performed in-place when the <paramref name="dataValue"/> is mutable.
	/// </summary>
	/// <param name="dataValue">The object containing the value, potentially mutable.</param>
	/// <param name="dataSetMetaData">Metadata associated with the value, or <b>null</b>.</param>
	/// <param name="rawDataRepresentation">Selects the data representation for the formatting operation.</param>
	/// <returns>Operation result: the converted <see cref="DataValue"/> object for this field.</returns>
	[NotNull]
	ValueResult<DataValue> ConvertDataValueForFormatting([NotNull] DataValue dataValue, [CanBeNull] DataSetMetaDataType dataSetMetaData, bool rawDataRepresentation);
}
