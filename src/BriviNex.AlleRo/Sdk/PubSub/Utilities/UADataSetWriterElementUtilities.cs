/*
 * Maps an SDK dataset writer record onto the library's dataset writer element. AssignFrom first
 * sets the shared component data (name, properties, enabled flag), then the numeric settings. It
 * then picks message and transport parameters by the runtime type of each settings body.
 */
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UADataSetWriterElement.
	/// </summary>
	internal static class UADataSetWriterElementUtilities
	{
		public static void AssignFrom(BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterElement uaDataSetWriterElement, Opc.Ua.DataSetWriterDataType sdkDataSetWriterDataType, UAConverter converter, Opc.Ua.StringTable sdkNamespaceTable)
		{
			// The converter and namespace table are handed to the shared component step together
			// with the writer's SDK properties and enabled flag.
			UAPubSubComponentElementUtilities.AssignFrom(uaDataSetWriterElement, sdkDataSetWriterDataType.Name, sdkDataSetWriterDataType.DataSetWriterProperties, converter, sdkNamespaceTable, sdkDataSetWriterDataType.Enabled);
			uaDataSetWriterElement.DataSetFieldContentMask = (BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetFieldContentMask)sdkDataSetWriterDataType.DataSetFieldContentMask;
			uaDataSetWriterElement.DataSetWriterId = (int)sdkDataSetWriterDataType.DataSetWriterId;
			uaDataSetWriterElement.KeyFrameCount = sdkDataSetWriterDataType.KeyFrameCount;
			// A null MessageSettings, or a body that is neither JSON nor UADP, matches no case and
			// leaves MessageParameters as it was.
			switch (sdkDataSetWriterDataType.MessageSettings?.Body)
			{
				case Opc.Ua.JsonDataSetWriterMessageDataType sdkBody:
					uaDataSetWriterElement.MessageParameters = UAJsonDataSetWriterMessageParametersUtilities.CreateFrom(sdkBody);
		            break;	
				case Opc.Ua.UadpDataSetWriterMessageDataType sdkBody:
					uaDataSetWriterElement.MessageParameters = UAUadpDataSetWriterMessageParametersUtilities.CreateFrom(sdkBody);
		            break;	
			}
			
			uaDataSetWriterElement.PublishedDataSetName = sdkDataSetWriterDataType.DataSetName ?? string.Empty;
			// Only broker transport bodies are converted; any other body, or none, leaves
			// TransportParameters unchanged.
			switch (sdkDataSetWriterDataType.TransportSettings?.Body)
			{
		        case Opc.Ua.BrokerDataSetWriterTransportDataType sdkBody:
					uaDataSetWriterElement.TransportParameters = UABrokerDataSetWriterTransportParametersUtilities.CreateFrom(sdkBody);
		            break;	
			}
		}

		[NotNull]
		public static BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterElement CreateFrom(Opc.Ua.DataSetWriterDataType sdkDataSetWriterDataType, UAConverter converter, Opc.Ua.StringTable sdkNamespaceTable)
		{
			var uaDataSetWriterElement = new BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterElement();
			AssignFrom(uaDataSetWriterElement, sdkDataSetWriterDataType, converter, sdkNamespaceTable);
			return uaDataSetWriterElement;
		}
	}
}
