/*
 * Supplies the base AssignFrom step for dataset writer transport parameters, taking the SDK writer
 * transport record; its body copies no fields.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UADataSetWriterTransportParameters.
	/// </summary>
	internal static class UADataSetWriterTransportParametersUtilities
	{
		public static void AssignFrom(BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterTransportParameters uaDataSetWriterTransportParameters, Opc.Ua.DataSetWriterTransportDataType sdkDataSetWriterTransportData)
		{
		}
	}
}
