/*
 * Fills a library data-type schema header from an SDK schema header. The namespace array comes
 * first, then the structure, enum and simple type descriptions. The dataset metadata utilities run
 * this as their first step.
 */
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UAHeaderDataTypeSchema.
	/// </summary>
	internal static class UAHeaderDataTypeSchemaUtilities
	{
		public static void AssignFrom(BriviNex.EasyOpc.UA.DataTypeSchema.UAHeaderDataTypeSchema uaHeaderDataTypeSchema, Opc.Ua.DataTypeSchemaHeader sdkDataTypeSchemaHeader)
		{
			// One memory converter, built from the SDK header, is shared by all three loops.
			var converter = new UAMemoryConverter(sdkDataTypeSchemaHeader);
			uaHeaderDataTypeSchema.NamespaceArray = sdkDataTypeSchemaHeader.GetNamespaceArray();
			foreach (var structureDescription in sdkDataTypeSchemaHeader.StructureDataTypes)
			{
				// Null entries are skipped in each of the three loops.
				if (structureDescription is not null)
				{
					var uaStructureDescription = UAStructureDescriptionUtilities.CreateFrom(structureDescription, converter);
					// Entries are deduplicated by DataTypeId: when two SDK entries share an id,
					// the first one added stays and later ones are dropped. Enum and simple types
					// follow the same rule.
					if (!uaHeaderDataTypeSchema.StructureDescriptions.Contains(uaStructureDescription.DataTypeId))
					{
						uaHeaderDataTypeSchema.StructureDescriptions.Add(uaStructureDescription);
					}
				}
			}

			foreach (var enumDescription in sdkDataTypeSchemaHeader.EnumDataTypes)
			{
				if (enumDescription is not null)
				{
					var uaEnumDescription = UAEnumDescriptionUtilities.CreateFrom(enumDescription, converter);
					if (!uaHeaderDataTypeSchema.EnumDescriptions.Contains(uaEnumDescription.DataTypeId))
					{
						uaHeaderDataTypeSchema.EnumDescriptions.Add(uaEnumDescription);
					}
				}
			}

			foreach (var simpleTypeDescription in sdkDataTypeSchemaHeader.SimpleDataTypes)
			{
				if (simpleTypeDescription is not null)
				{
					var uaSimpleTypeDescription = UASimpleTypeDescriptionUtilities.CreateFrom(simpleTypeDescription, converter);
					if (!uaHeaderDataTypeSchema.SimpleTypeDescriptions.Contains(uaSimpleTypeDescription.DataTypeId))
					{
						uaHeaderDataTypeSchema.SimpleTypeDescriptions.Add(uaSimpleTypeDescription);
					}
				}
			}
		}
	}
}
