/*
 * Converts an SDK StructureDefinition into the toolkit's UAStructureDefinition by two routes.
 * AssignFrom fills an existing object and CreateFrom wraps it for a new one. Both hand the shared
 * data type definition part to UADataTypeDefinitionUtilities and each field to
 * UAStructureFieldUtilities.CreateFrom, and use UANodeId.Null for ids that do not convert.
 * TryFromSdkStructureField instead checks as it goes and returns the first failure as an
 * exception, giving no partial result.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Toolkit;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

internal static class UAStructureDefinitionUtilities
{
	public static void AssignFrom([NotNull] UAStructureDefinition uaStructureDefinition,
		[NotNull] Opc.Ua.StructureDefinition sdkStructureDefinition, [NotNull] UAConverter converter)
	{
		// Base
		UADataTypeDefinitionUtilities.AssignFrom(uaStructureDefinition, sdkStructureDefinition, converter);

		// Specific
		converter.ConvertToNodeId(sdkStructureDefinition.DefaultEncodingId, out var defaultEncodingId);
		converter.ConvertToNodeId(sdkStructureDefinition.BaseDataType, out var baseDataTypeId);
		// When conversion yields no id, the property gets UANodeId.Null rather than null.
		uaStructureDefinition.DefaultEncodingId = defaultEncodingId ?? UANodeId.Null;
		uaStructureDefinition.BaseDataTypeId = baseDataTypeId ?? UANodeId.Null;
		// The SDK enum value is cast by number; only the Try path below checks that the result is
		// a defined UAStructureType.
		uaStructureDefinition.StructureType = (UAStructureType)sdkStructureDefinition.StructureType;
		// Fields are appended, so any fields already on the target stay in front of the converted
		// ones.
		uaStructureDefinition.Fields.AddRange(
		    from field in sdkStructureDefinition.Fields
		    select UAStructureFieldUtilities.CreateFrom(field, converter));
	}

	[NotNull]
	public static UAStructureDefinition CreateFrom([NotNull] Opc.Ua.StructureDefinition sdkStructureDefinition,
		[NotNull] UAConverter converter)
	{
		var uaStructureDefinition = new UAStructureDefinition();
		AssignFrom(uaStructureDefinition, sdkStructureDefinition, converter);
		return uaStructureDefinition;
	}

	[CanBeNull]
	[BaseLib.Annotations.ThrowsNothing]
	public static Exception TryFromSdkStructureField([NotNull] Opc.Ua.StructureDefinition sdkStructureDefinition,
		[NotNull] UAConverter converter, [CanBeNull] out UAStructureDefinition structureDefinition)
	{
		// Cleared first so every early return leaves the out parameter null.
		structureDefinition = null;

		var exception = converter.ConvertToNodeId(sdkStructureDefinition.DefaultEncodingId, out var defaultEncodingId);
		if (exception != null)
			return exception;

		exception = converter.ConvertToNodeId(sdkStructureDefinition.BaseDataType, out var baseDataTypeId);
		if (exception != null)
			return exception;

		// A null Fields list counts as zero fields and gives an empty array.
		var sdkFieldCount = sdkStructureDefinition.Fields?.Count ?? 0;
		var fields = new UAStructureField[sdkFieldCount];

		for (var index = 0; index < sdkFieldCount; index++)
		{
			// Fields are converted in order, and the first failing field stops the whole
			// conversion.
			exception = UAStructureFieldUtilities.TryFromSdkStructureField(sdkStructureDefinition.Fields[index],
				converter, out var field);
			if (exception != null)
				return exception;
			fields[index] = field;
		}

		var sdkStructureType = sdkStructureDefinition.StructureType;
		var structureType = (UAStructureType)sdkStructureType;
		// Rejects SDK values that match no UAStructureType member.
		if (!EnumUtilities.IsDefined(structureType))
		{
			return new BaseLib.Portable.CustomException(
				$"Invalid StructureType value ({sdkStructureType}) in StructureDefinition.").SetErrorId(
				"BriviNex.{BB386CAD}");
		}

		// Built only after every check passes, so callers never get a partly filled definition.
		structureDefinition = new UAStructureDefinition(defaultEncodingId, baseDataTypeId, structureType, fields);
		return null;
	}
}
