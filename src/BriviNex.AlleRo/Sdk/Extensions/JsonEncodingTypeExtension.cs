/*
 * Classifies JSON encoding types. Reversible and Compact count as fully decodable, and Compact and
 * Verbose count as optimized. Output is lossless only when the type is fully decodable and raw
 * mode is off.
 */
using Opc.Ua;

// ReSharper disable once CheckNamespace

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

internal static class JsonEncodingTypeExtension
{
    public static bool IsFullyDecodable(this JsonEncodingType jsonEncodingType)
    {
        return jsonEncodingType == JsonEncodingType.Reversible || jsonEncodingType == JsonEncodingType.Compact;
    }

    public static bool IsOptimized(this JsonEncodingType jsonEncodingType)
    {
        return jsonEncodingType == JsonEncodingType.Compact || jsonEncodingType == JsonEncodingType.Verbose;
    }

    public static bool Lossless(this JsonEncodingType jsonEncodingType, bool rawMode)
    {
        return !rawMode && jsonEncodingType.IsFullyDecodable();
    }
}
