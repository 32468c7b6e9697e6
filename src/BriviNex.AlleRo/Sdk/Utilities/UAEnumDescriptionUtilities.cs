/*
 * Converts an SDK `EnumDescription` into a `UAEnumDescription`, together with its nested enum
 * definition. `CreateFrom` allocates a new instance and calls `AssignFrom` on it.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for converting SDK instances of the <classish ref="Opc.Ua.EnumDefinition"/> class to/from
/// EOUA instances of the <classish ref="UAEnumDescription"/> class.
/// </summary>
internal static class UAEnumDescriptionUtilities
{
    public static void AssignFrom([NotNull] UAEnumDescription uaEnumDescription, [NotNull] EnumDescription sdkEnumDescription, [NotNull] UAConverter converter)
    {
        // This fills `DataTypeId` and `Name`; a conversion that yields null leaves `UANodeId.Null`
        // or `UAQualifiedName.Null` in place.
        UADataTypeDescriptionUtilities.AssignFrom(uaEnumDescription, sdkEnumDescription, converter);

        // The cast goes through `int`, so it relies on both built-in type enums sharing numeric
        // values.
        uaEnumDescription.BuiltInType = (UABuiltInType)(int)sdkEnumDescription.BuiltInType;
        // A new `UAEnumDefinition` is built each time and replaces any earlier one.
        uaEnumDescription.EnumDefinition = UAEnumDefinitionUtilities.CreateFrom(sdkEnumDescription.EnumDefinition, converter);
    }

    [NotNull]
    public static UAEnumDescription CreateFrom([NotNull] EnumDescription sdkEnumDescription, [NotNull] UAConverter converter)
    {
        var result = new UAEnumDescription();
        AssignFrom(result, sdkEnumDescription, converter);
        return result;
    }
}
