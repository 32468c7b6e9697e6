using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for converting SDK instances of the <classish ref="Opc.Ua.EnumValueType"/> class to/from
/// EOUA instances of the <classish ref="UAEnumValue"/> class.
/// </summary>
internal static class UAEnumValueUtilities
{
    public static void AssignFrom([NotNull] UAEnumValue uaEnumValue, [NotNull] EnumValueType sdkEnumValueType, [NotNull] UAConverter converter)
    {
        // Only the text is kept, so the locale is dropped; missing texts become empty strings.
        uaEnumValue.Description = sdkEnumValueType.Description?.Text ?? string.Empty;
        uaEnumValue.DisplayName = sdkEnumValueType.DisplayName?.Text ?? string.Empty;
        uaEnumValue.Value = sdkEnumValueType.Value;
    }
}
