using System.Net.Security;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Net.Security;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;

/// <summary>
/// Transport policy errors extension methods.
/// </summary>
[ComVisible(false)]
public static class TransportPolicyErrorsExtension
{
    /// <summary>
    /// Gets the error summary.
    /// </summary>
    /// <param name="transportPolicyErrors">Transport policy errors.</param>
    /// <returns>Summary string.</returns>
    [NotNull]
    public static string GetSummary(this TransportPolicyErrors transportPolicyErrors)
    {
        // The cast keeps the numeric value, so this summary is correct only while
        // TransportPolicyErrors uses the same flag values as SslPolicyErrors.
        return ((SslPolicyErrors) transportPolicyErrors).GetSummary();
    }
}
