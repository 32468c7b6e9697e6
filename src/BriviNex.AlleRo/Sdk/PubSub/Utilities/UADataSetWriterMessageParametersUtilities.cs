/*
 * Supplies the base AssignFrom step for dataset writer message parameters, which the JSON message
 * utilities call first; its body copies no fields.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UADataSetWriterMessageParameters.
	/// </summary>
	internal static class UADataSetWriterMessageParametersUtilities
	{
		public static void AssignFrom(BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterMessageParameters uaDataSetWriterMessageParameters, Opc.Ua.DataSetWriterMessageDataType sdkDataSetWriterMessageData)
		{
		}
	}
}
