/*
 * Converts SDK dataset metadata into the library's dataset metadata. AssignFrom first loads the
 * data-type schema header part, then the name, the description and each non-null field, then the
 * class id and configuration version. The namespace array filled by the schema step feeds the
 * string table used to resolve field data types.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UADataSetMetaData.
	/// </summary>
	internal static class UADataSetMetaDataUtilities
	{
		public static void AssignFrom(BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetMetaData uaDataSetMetaData, DataSetMetaDataType sdkDataSetMetaData)
		{
			// This call must run before the StringTable is built, because that table is made from
			// the NamespaceArray it sets.
			UAHeaderDataTypeSchemaUtilities.AssignFrom(uaDataSetMetaData, sdkDataSetMetaData);
			uaDataSetMetaData.Name = sdkDataSetMetaData.Name ?? string.Empty;
			uaDataSetMetaData.Description = sdkDataSetMetaData.Description?.Text ?? string.Empty;
			var fieldMetaDataCollection = sdkDataSetMetaData.Fields;
			var stringTable = new Opc.Ua.StringTable(uaDataSetMetaData.NamespaceArray);
			var converter = new UAMemoryConverter(sdkDataSetMetaData);
			foreach (var item in fieldMetaDataCollection)
			{
				// Null field entries are skipped; the rest are appended in SDK order.
				if (item is not null)
				{
					var uaFieldMetaData = UAFieldMetaDataUtilities.CreateFrom(item, converter, stringTable);
					uaDataSetMetaData.Fields.Add(uaFieldMetaData);
				}
			}

			uaDataSetMetaData.DataSetClassId = sdkDataSetMetaData.DataSetClassId;
			// A missing SDK version yields a default-constructed version object instead of null.
			uaDataSetMetaData.ConfigurationVersion = sdkDataSetMetaData.ConfigurationVersion == null
                ? new BriviNex.EasyOpc.UA.PubSub.Configuration.UAConfigurationVersion()
                : UAConfigurationVersionUtilities.CreateFrom(sdkDataSetMetaData.ConfigurationVersion);
        }

		[NotNull]
		public static BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetMetaData CreateFrom(DataSetMetaDataType sdkDataSetMetaData)
		{
			var uaDataSetMetaData = new BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetMetaData();
			AssignFrom(uaDataSetMetaData, sdkDataSetMetaData);
			return uaDataSetMetaData;
		}
	}
}
