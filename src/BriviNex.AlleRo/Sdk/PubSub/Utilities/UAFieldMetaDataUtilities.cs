/*
 * Converts one SDK field metadata entry into the library's field metadata. The data type is
 * resolved against a namespace table, and the properties go through a converter. The dataset
 * metadata utilities call CreateFrom once for each non-null field.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UAFieldMetaData.
	/// </summary>
	internal static class UAFieldMetaDataUtilities
	{
		public static void AssignFrom(BriviNex.EasyOpc.UA.PubSub.Configuration.UAFieldMetaData uaFieldMetaData, Opc.Ua.FieldMetaData sdkFieldMetaData, UAConverter converter, Opc.Ua.StringTable sdkNamespaceTable)
		{
			UAPubSubObjectElementUtilities.AssignFrom(uaFieldMetaData, sdkFieldMetaData.Name, sdkFieldMetaData.Properties, converter, sdkNamespaceTable);
			uaFieldMetaData.Description = sdkFieldMetaData.Description?.Text ?? string.Empty;
			uaFieldMetaData.DataSetFieldFlags = (BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetFieldFlags)sdkFieldMetaData.FieldFlags;
			uaFieldMetaData.BuiltInType = (UABuiltInType)sdkFieldMetaData.BuiltInType;
			var uaNodeId = UAConverter.MakeNodeIdRelaxed(sdkFieldMetaData.DataType, sdkNamespaceTable);
			uaFieldMetaData.DataTypeId = uaNodeId;
			// A value rank that UAUtilities rejects is replaced by -2.
			uaFieldMetaData.ValueRank = UAUtilities.IsValidValueRank(sdkFieldMetaData.ValueRank) ? sdkFieldMetaData.ValueRank : -2;
			// Array dimensions are kept only when the rank is positive, the SDK list exists, its
			// count equals the rank and no entry exceeds int.MaxValue, so each entry fits in int.
			// For example, rank 2 with [3, 4] gives [3, 4], while rank 1 with [3, 4], or rank -1,
			// gives an empty array.
			uaFieldMetaData.ArrayDimensions = uaFieldMetaData.ValueRank > 0 && sdkFieldMetaData.ArrayDimensions is not null && sdkFieldMetaData.ArrayDimensions.Count == uaFieldMetaData.ValueRank && !sdkFieldMetaData.ArrayDimensions.Any(dim => dim > int.MaxValue) ? sdkFieldMetaData.ArrayDimensions.Select(u => (int)u).ToArray() : Array.Empty<int>();
			uaFieldMetaData.MaximumStringLength = (long)sdkFieldMetaData.MaxStringLength;
			uaFieldMetaData.DataSetFieldId = sdkFieldMetaData.DataSetFieldId;
			// The properties are passed both to the shared element step and to this call, which
			// fills CustomPropertyValueDictionary.
			converter.ConvertSdkKeyValuePairCollectionRelaxed(sdkFieldMetaData.Properties, sdkNamespaceTable, uaFieldMetaData.CustomPropertyValueDictionary);
		}

		[NotNull]
		public static BriviNex.EasyOpc.UA.PubSub.Configuration.UAFieldMetaData CreateFrom(Opc.Ua.FieldMetaData sdkFieldMetaData, UAConverter converter, Opc.Ua.StringTable sdkNamespaceTable)
		{
			var uaFieldMetaData = new BriviNex.EasyOpc.UA.PubSub.Configuration.UAFieldMetaData();
			AssignFrom(uaFieldMetaData, sdkFieldMetaData, converter, sdkNamespaceTable);
			return uaFieldMetaData;
		}
	}
}
