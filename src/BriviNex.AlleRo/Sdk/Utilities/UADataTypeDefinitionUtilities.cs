using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for converting SDK instances of the <classish ref="Opc.Ua.DataTypeDefinition"/> class to/from
/// EOUA instances of the <classish ref="UADataTypeDefinition"/> class.
/// </summary>
internal static class UADataTypeDefinitionUtilities
{
    /// <summary>
    /// Does nothing; derived definition types copy their own members after calling this.
    /// </summary>
    public static void AssignFrom([NotNull] UADataTypeDefinition uaDataTypeDefinition, [NotNull] DataTypeDefinition sdkDataTypeDefinition, [NotNull] UAConverter converter)
    {
    }
}
