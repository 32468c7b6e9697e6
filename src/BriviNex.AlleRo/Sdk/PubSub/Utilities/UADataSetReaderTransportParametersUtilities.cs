/*
 * Supplies the base AssignFrom step for dataset reader transport parameters, taking the SDK reader
 * transport record; its body copies no fields.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UADataSetReaderTransportParameters.
	/// </summary>
	internal static class UADataSetReaderTransportParametersUtilities
	{
		public static void AssignFrom(BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetReaderTransportParameters uaDataSetReaderTransportParameters, Opc.Ua.DataSetReaderTransportDataType sdkDataSetReaderTransportData)
		{
		}
	}
}
