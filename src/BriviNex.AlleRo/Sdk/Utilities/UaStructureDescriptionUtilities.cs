/*
 * Converts an SDK StructureDescription into a UAStructureDescription. The shared data type
 * description part goes through UADataTypeDescriptionUtilities, and the nested structure
 * definition is rebuilt as a new object by UAStructureDefinitionUtilities.CreateFrom. CreateFrom
 * allocates a new target and fills it through AssignFrom.
 */
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Toolkit;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

internal static class UAStructureDescriptionUtilities
{
	public static void AssignFrom([NotNull] UAStructureDescription uaStructureDescription,
		[NotNull] Opc.Ua.StructureDescription sdkStructureDescription, [NotNull] UAConverter converter)
	{
		// Base
		UADataTypeDescriptionUtilities.AssignFrom(uaStructureDescription, sdkStructureDescription, converter);

		// Specific
		uaStructureDescription.StructureDefinition = UAStructureDefinitionUtilities.CreateFrom(
			sdkStructureDescription.StructureDefinition, converter);
	}

	[NotNull]
	public static UAStructureDescription CreateFrom([NotNull] Opc.Ua.StructureDescription sdkStructureDescription,
		[NotNull] UAConverter converter)
	{
		var uaStructureDescription = new UAStructureDescription();
		AssignFrom(uaStructureDescription, sdkStructureDescription, converter);
		return uaStructureDescription;
	}
}
