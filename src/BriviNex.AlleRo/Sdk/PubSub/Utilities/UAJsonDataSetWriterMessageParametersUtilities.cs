/*
 * Converts an SDK JSON dataset writer message record into the library's JSON message parameters.
 * The dataset writer element utilities call CreateFrom when a writer's message settings body is
 * JSON.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UAJsonDataSetWriterMessageParameters.
	/// </summary>
	internal static class UAJsonDataSetWriterMessageParametersUtilities
	{
		public static void AssignFrom(BriviNex.EasyOpc.UA.PubSub.Configuration.UAJsonDataSetWriterMessageParameters uaJsonDataSetWriterMessageParameters, Opc.Ua.JsonDataSetWriterMessageDataType sdkJsonDataSetWriterMessageData)
		{
			// The base message step runs first; the content mask is the only JSON-specific field
			// copied.
			UADataSetWriterMessageParametersUtilities.AssignFrom(uaJsonDataSetWriterMessageParameters, sdkJsonDataSetWriterMessageData);
			// The mask is cast by numeric value, so its bit pattern carries over unchanged.
			uaJsonDataSetWriterMessageParameters.DataSetMessageContentMask = (BriviNex.EasyOpc.UA.PubSub.Configuration.UAJsonDataSetMessageContentMask)sdkJsonDataSetWriterMessageData.DataSetMessageContentMask;
		}

		[NotNull]
		public static BriviNex.EasyOpc.UA.PubSub.Configuration.UAJsonDataSetWriterMessageParameters CreateFrom(Opc.Ua.JsonDataSetWriterMessageDataType sdkJsonDataSetWriterMessageData)
		{
			var uaJsonDataSetWriterMessageParameters = new BriviNex.EasyOpc.UA.PubSub.Configuration.UAJsonDataSetWriterMessageParameters();
			AssignFrom(uaJsonDataSetWriterMessageParameters, sdkJsonDataSetWriterMessageData);
			return uaJsonDataSetWriterMessageParameters;
		}
	}
}
