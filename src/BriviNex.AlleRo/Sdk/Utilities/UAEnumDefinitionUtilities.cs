/*
 * Converts an SDK `EnumDefinition` into a `UAEnumDefinition`. `AssignFrom` fills an existing
 * instance, and `CreateFrom` allocates a new one and calls `AssignFrom` on it.
 */
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for converting SDK instances of the <classish ref="Opc.Ua.EnumDefinition"/> class to/from
/// EOUA instances of the <classish ref="UAEnumDefinition"/> class.
/// </summary>
internal static class UAEnumDefinitionUtilities
{
    public static void AssignFrom([NotNull] UAEnumDefinition uaEnumDefinition, [NotNull] EnumDefinition sdkEnumDefinition, [NotNull] UAConverter converter)
    {
        // The shared data type definition step runs first, before the enum-specific fields.
        UADataTypeDefinitionUtilities.AssignFrom(uaEnumDefinition, sdkEnumDefinition, converter);

        // Fields are appended in source order, not replaced, so calling `AssignFrom` twice on the
        // same target adds the fields again. Each field is converted by
        // `UAEnumFieldUtilities.CreateFrom`.
        uaEnumDefinition.Fields.AddRange(sdkEnumDefinition.Fields.Select(field => UAEnumFieldUtilities.CreateFrom(field, converter)));
    }

    [NotNull]
    public static UAEnumDefinition CreateFrom([NotNull] EnumDefinition sdkEnumDefinition, [NotNull] UAConverter converter)
    {
        var result = new UAEnumDefinition();
        // Starting from a fresh instance keeps the field appending from mixing with earlier
        // content.
        AssignFrom(result, sdkEnumDefinition, converter);
        return result;
    }
}
