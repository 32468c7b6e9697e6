/*
 * Converts an SDK StructureField into a UAStructureField. AssignFrom and CreateFrom copy every
 * property, using empty strings for a missing name or description and UANodeId.Null when no data
 * type id results. TryFromSdkStructureField also requires a concrete value rank and fills in array
 * dimensions when the SDK gives none. It reports problems by returning an exception rather than
 * throwing.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Toolkit;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

internal static class UAStructureFieldUtilities
{
	public static void AssignFrom([NotNull] UAStructureField uaStructureField,
		[NotNull] Opc.Ua.StructureField sdkStructureField, [NotNull] UAConverter converter)
	{
		converter.ConvertToNodeId(sdkStructureField.DataType, out var dataTypeId);
		// A null name, a null description or null description text all become empty strings.
		uaStructureField.Name = sdkStructureField.Name ?? "";
		uaStructureField.Description = sdkStructureField.Description?.Text ?? "";
		uaStructureField.DataTypeId = dataTypeId ?? UANodeId.Null;
		uaStructureField.ValueRank = sdkStructureField.ValueRank;
		// Each unsigned dimension is widened to long, so no value can overflow the conversion.
		uaStructureField.ArrayDimensions =
			sdkStructureField.ArrayDimensions.Select(u => (long)u).ToArray();
		uaStructureField.MaximumStringLength = sdkStructureField.MaxStringLength;
		uaStructureField.IsOptional = sdkStructureField.IsOptional;
	}

	[NotNull]
	public static UAStructureField CreateFrom([NotNull] Opc.Ua.StructureField sdkStructureField,
		[NotNull] UAConverter converter)
	{
		var uaStructureField = new UAStructureField();
		AssignFrom(uaStructureField, sdkStructureField, converter);
		return uaStructureField;
	}

	[CanBeNull]
	public static Exception TryFromSdkStructureField([NotNull] Opc.Ua.StructureField sdkStructureField,
		[NotNull] UAConverter converter, [CanBeNull] out UAStructureField structureField)
	{
		structureField = null;

		var exception = converter.ConvertToNodeId(sdkStructureField.DataType, out var dataTypeId);
		if (exception != null)
			return exception;

		var valueRank = sdkStructureField.ValueRank;
		// Only -1 (scalar) or a positive number of dimensions is accepted, so ranks such as 0, -2
		// and -3 are rejected.
		if (!(valueRank == -1 || valueRank >= 1))
		{
			return new CustomException($"Value rank ({valueRank}) is not concrete in StructureField '{sdkStructureField.Name}'.")
				.SetErrorId("BriviNex.{7B20FB16}");
		}

		// Missing dimensions become an empty array rather than null.
		var arrayDimensions =
			sdkStructureField.ArrayDimensions?.Select(u => (long)u).ToArray() ?? Array.Empty<long>();
		// An array field without dimensions gets one zero per rank, e.g. ValueRank 2 with no
		// dimensions gives [0, 0].
		if (valueRank >= 1 && arrayDimensions.Length == 0)
		{
			arrayDimensions = new long[valueRank];
		}

		structureField = new UAStructureField
		{
			ArrayDimensions = arrayDimensions,
			DataTypeId = dataTypeId,
			Description = sdkStructureField.Description?.Text ?? "",
			MaximumStringLength = sdkStructureField.MaxStringLength,
			IsOptional = sdkStructureField.IsOptional,
			Name = sdkStructureField.Name ?? "",
			ValueRank = valueRank,
		};

		return null;
	}
}
