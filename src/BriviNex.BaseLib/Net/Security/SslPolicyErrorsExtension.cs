using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Net.Security;

/// <summary>
/// Extension methods for <see cref="System.Net.Security.SslPolicyErrors"/>.
/// </summary>
[ComVisible(false)]
[PublicAPI]
public static class SslPolicyErrorsExtension
{
    /// <summary>
    /// Gets a <b>String</b> collection of descriptions
    /// for each bit that is set on this <see cref="System.Net.Security.SslPolicyErrors"/> value.
    /// </summary>
    /// <param name="sslPolicyErrors">A <see cref="System.Net.Security.SslPolicyErrors"/> value.</param>
    /// <returns><b>String</b> collection.</returns>
    [NotNull]
    public static IEnumerable<string> GetDescriptions (this SslPolicyErrors sslPolicyErrors)
    {
        return GetDescriptions(sslPolicyErrors, null);
    }

    /// <summary>
    /// Gets a <b>String</b> collection of descriptions
    /// for each bit that is set on this <see cref="System.Net.Security.SslPolicyErrors"/> value.
    /// </summary>
    /// <param name="sslPolicyErrors">A <see cref="System.Net.Security.SslPolicyErrors"/> value.</param>
    /// <param name="chainStatuses">A collection of chain status values.</param>
    /// <returns><b>String</b> collection.</returns>
    [NotNull]
    public static IEnumerable<string> GetDescriptions (this SslPolicyErrors sslPolicyErrors,
        [CanBeNull] IEnumerable<X509ChainStatus>? chainStatuses)
    {
        // Distinct drops repeated texts, since several chain statuses can carry the same
        // information.
        return InternalGetDescriptions(sslPolicyErrors, chainStatuses).Distinct();
    }

    /// <summary>
    /// Gets a <b>String</b> representing a descriptive summary of all bits set on this <see cref="System.Net.Security.SslPolicyErrors"/> value.
    /// </summary>
    /// <param name="sslPolicyErrors">A <see cref="System.Net.Security.SslPolicyErrors"/> value.</param>
    /// <returns><b>String</b>.</returns>
    [NotNull]
    public static string GetSummary(this SslPolicyErrors sslPolicyErrors)
    {
        return GetSummary(sslPolicyErrors, null);
    }

    /// <summary>
    /// Gets a <b>String</b> representing a descriptive summary of all bits set on this <see cref="System.Net.Security.SslPolicyErrors"/> value.
    /// </summary>
    /// <param name="sslPolicyErrors">A <see cref="SslPolicyErrors"/> value.</param>
    /// <param name="chainStatuses">A collection of chain status values.</param>
    /// <returns><b>String</b>.</returns>
    [NotNull]
    public static string GetSummary (this SslPolicyErrors sslPolicyErrors,
        [CanBeNull] IEnumerable<X509ChainStatus>? chainStatuses)
    {
        // Descriptions are joined with single spaces. An input with no bits set gives an empty
        // string.
        return string.Join(" ", sslPolicyErrors.GetDescriptions(chainStatuses));
    }

    [NotNull]
    private static IEnumerable<string> InternalGetDescriptions (this SslPolicyErrors sslPolicyErrors,
        [CanBeNull] IEnumerable<X509ChainStatus>? chainStatuses)
    {
        // Each set bit is tested on its own, so a combined flags value gives one or more
        // descriptions per flag.
        int policyErrors = (int)sslPolicyErrors;
        int mask = 1;
        // We iterate over all the bits in the enumeration
        for (var i = 0; i < 32; i++)
        {
            // if the value is specified we have a description, write it out
            if ((policyErrors & mask) != 0)
            {
                var policyError = (SslPolicyErrors)mask;
                // For certain groups of errors, add some further information.
                switch (policyError)
                {
                    case SslPolicyErrors.RemoteCertificateNotAvailable:
                        yield return "Certificate not available.";
                        break;
                    case SslPolicyErrors.RemoteCertificateNameMismatch:
                        yield return "Certificate name mismatch.";
                        break;
                    case SslPolicyErrors.RemoteCertificateChainErrors:
                        if (chainStatuses is null)
                        {
                            yield return "Certificate chain errors.";
                            break;
                        }

                        // With statuses given, only entries other than NoError contribute. If they
                        // are all NoError, or their information is null, this bit adds nothing.
                        foreach (var chainStatus in chainStatuses.Where(status => status.Status != X509ChainStatusFlags.NoError))
                        {
                            var statusInformation = chainStatus.StatusInformation;
                            if (statusInformation is not null)
                                yield return statusInformation.RemoveLineBreaks();
                        }
                        break;
                    default:
                        // Bits with no case of their own fall back to the enum's name, or to its
                        // number when no name exists.
                        yield return $"({policyError}).";
                        break;
                }
            }
            // After 31 doublings the mask becomes int.MinValue, which still tests the top bit
            // correctly.
            mask *= 2;
        }
    }
}
