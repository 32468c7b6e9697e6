using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for converting SDK instances of the <classish ref="Opc.Ua.EnumField"/> class to/from
/// EOUA instances of the <classish ref="UAEnumField"/> class.
/// </summary>
internal static class UAEnumFieldUtilities
{
    public static void AssignFrom([NotNull] UAEnumField uaEnumField, [NotNull] EnumField sdkEnumField, [NotNull] UAConverter converter)
    {
        // The value, display name and description are copied first; the name is set afterwards.
        UAEnumValueUtilities.AssignFrom(uaEnumField, sdkEnumField, converter);

        // A null name becomes empty, so the result never holds a null name.
        uaEnumField.Name = sdkEnumField.Name ?? string.Empty;
    }

    [NotNull]
    public static UAEnumField CreateFrom([NotNull] EnumField sdkEnumField, [NotNull] UAConverter converter)
    {
        var result = new UAEnumField();
        AssignFrom(result, sdkEnumField, converter);
        return result;
    }
}
