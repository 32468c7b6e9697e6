using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for working with instances of various types, relating to <b>LocalizedText</b>.
/// </summary>
internal static class LocalizedTextUtilities
{
    public static bool Match([CanBeNull] LocalizedText localizedText, [CanBeNull] LocalizedText other)
    {
        // Null and empty texts count as equal to each other; otherwise the comparison uses
        // LocalizedText equality.
        return LocalizedText.IsNullOrEmpty(localizedText)
            ? LocalizedText.IsNullOrEmpty(other)
            : localizedText.Equals(other);
    }
}
