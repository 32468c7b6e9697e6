using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for converting SDK instances of the <classish ref="Opc.Ua.DataTypeDescription"/> class to/from
/// EOUA instances of the <classish ref="UADataTypeDescription"/> class.
/// </summary>
internal static class UADataTypeDescriptionUtilities
{
    public static void AssignFrom([NotNull] UADataTypeDescription uaDataTypeDescription, [NotNull] DataTypeDescription sdkDataTypeDescription, [NotNull] UAConverter converter)
    {
        // If conversion fails, the output is null and falls back to the Null node ID or qualified
        // name below.
        converter.ConvertToNodeId(sdkDataTypeDescription.DataTypeId, out var dataTypeId);
        converter.ConvertToQualifiedName(sdkDataTypeDescription.Name, out var name);

        uaDataTypeDescription.DataTypeId = dataTypeId ?? UANodeId.Null;
        uaDataTypeDescription.Name = name ?? UAQualifiedName.Null;
    }
}
