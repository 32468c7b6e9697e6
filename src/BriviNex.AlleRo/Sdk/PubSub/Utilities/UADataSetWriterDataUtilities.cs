/*
 * Converts an SDK dataset writer record into the library's dataset writer data object. All copying
 * is delegated to the dataset writer element utilities, with the same converter and namespace
 * table passed through, so this type adds no fields of its own here.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UADataSetWriterData.
	/// </summary>
	internal static class UADataSetWriterDataUtilities
	{
		public static void AssignFrom(BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterData uaDataSetWriterData, Opc.Ua.DataSetWriterDataType sdkDataSetWriterDataType, BriviNex.EasyOpc.UA.Toolkit.UAConverter converter, Opc.Ua.StringTable sdkNamespaceTable)
		{
			UADataSetWriterElementUtilities.AssignFrom(uaDataSetWriterData, sdkDataSetWriterDataType, converter, sdkNamespaceTable);
		}

		[NotNull]
		public static BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterData CreateFrom(Opc.Ua.DataSetWriterDataType sdkDataSetWriterDataType, BriviNex.EasyOpc.UA.Toolkit.UAConverter converter, Opc.Ua.StringTable sdkNamespaceTable)
		{
			var uaDataSetWriterData = new BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterData();
			AssignFrom(uaDataSetWriterData, sdkDataSetWriterDataType, converter, sdkNamespaceTable);
			return uaDataSetWriterData;
		}
	}
}
