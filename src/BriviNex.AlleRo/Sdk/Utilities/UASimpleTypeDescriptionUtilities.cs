/*
 * Converts an SDK `SimpleTypeDescription` into a `UASimpleTypeDescription`. It reuses the shared
 * description conversion for the id and name, then adds the base type and built-in type.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for converting SDK instances of the <classish ref="Opc.Ua.SimpleTypeDescription"/> class to/from
/// EOUA instances of the <classish ref="UASimpleTypeDescription"/> class.
/// </summary>
internal static class UASimpleTypeDescriptionUtilities
{
    public static void AssignFrom([NotNull] UASimpleTypeDescription uaSimpleTypeDescription, [NotNull] SimpleTypeDescription sdkSimpleTypeDescription, [NotNull] UAConverter converter)
    {
        // This shared step sets `DataTypeId` and `Name` before the simple-type fields are filled
        // in.
        UADataTypeDescriptionUtilities.AssignFrom(uaSimpleTypeDescription, sdkSimpleTypeDescription, converter);

        // The base data type id goes through the same converter; a null result is stored as
        // `UANodeId.Null`.
        converter.ConvertToNodeId(sdkSimpleTypeDescription.BaseDataType, out var baseDataTypeId);

        uaSimpleTypeDescription.BaseDataTypeId = baseDataTypeId ?? UANodeId.Null;
        // The built-in type is cast through `int`, relying on both enums using the same numeric
        // values.
        uaSimpleTypeDescription.BuiltInType = (UABuiltInType)(int)sdkSimpleTypeDescription.BuiltInType;
    }

    [NotNull]
    public static UASimpleTypeDescription CreateFrom([NotNull] SimpleTypeDescription sdkSimpleTypeDescription, [NotNull] UAConverter converter)
    {
        // `AssignFrom` fills every field on the fresh instance.
        var result = new UASimpleTypeDescription();
        AssignFrom(result, sdkSimpleTypeDescription, converter);
        return result;
    }
}
