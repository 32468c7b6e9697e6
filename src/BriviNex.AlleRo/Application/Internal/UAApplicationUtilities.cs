#nullable enable

namespace BriviNex.EasyOpc.UA.Application.Internal;

/// <summary>
/// A class of common utilities for working with <see cref="IEasyUAClientServerApplication">client/server application</see>.
/// Serves no public purpose.
/// It is intended solely to provide functionality used internally by this framework.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class UAApplicationUtilities
{
    /// <summary>
    /// Returns whether this is standard private key format.
    /// </summary>
    /// <param name="privateKeyFormat">
    /// The name of private key format to determine.
    /// </param>
    /// <returns>
    /// Whether this is standard private key format.
    /// </returns>
    public static bool IsStandardPrivateKeyFormat([JetBrains.Annotations.NotNull] string privateKeyFormat)
    {
        // Null is rejected up front, so the pattern below only ever sees a real string.
        BaseLib.Diagnostics.Always.RequiresNotNull(privateKeyFormat);
        // Comparison is exact and case-sensitive: "PEM" and "PFX" match, while "pem" or " PFX"
        // return false, as does the empty string.
        return privateKeyFormat is "PEM" or "PFX";
    }
}
