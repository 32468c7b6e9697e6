using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Net.Security;
using BriviNex.BaseLib.Diagnostics;
using System.Security.Cryptography;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;

/// <summary>
/// Extension methods for IPkiApplicationStoreGroup.
/// </summary>
[ComVisible(false)]
public static class IPkiApplicationStoreGroupExtension
{
    /// <summary>
    /// Gets PKI communication store group for given PKI application store kind.
    /// </summary>
    /// <param name="pkiApplicationStoreGroup">PKI application store group.</param>
    /// <param name="applicationStoreKind">Application store kind.</param>
    /// <returns>PKI communication store group.</returns>
    /// <exception cref="ArgumentException"><paramref name="applicationStoreKind"/> has an invalid value.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="pkiApplicationStoreGroup"/> is null.</exception>
    /// <exception cref="System.Security.Cryptography.CryptographicException">The operation failed.</exception>
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(System.Security.Cryptography.CryptographicException))]
    public static IPkiCommunicationStoreGroup GetGroup([NotNull] this IPkiApplicationStoreGroup pkiApplicationStoreGroup,
        PkiApplicationStoreKind applicationStoreKind)
    {
        // Checked before the switch, so a null group fails with ArgumentNullException rather than
        // a null reference on property access.
        Always.RequiresNotNull(pkiApplicationStoreGroup, nameof(pkiApplicationStoreGroup));

        IPkiCommunicationStoreGroup pkiCommunicationStoreGroup;
        // Each application store kind maps to its own property, with no fallback between kinds.
        switch (applicationStoreKind)
        {
            case PkiApplicationStoreKind.Https:
                pkiCommunicationStoreGroup = pkiApplicationStoreGroup.HttpsGroup;
                break;
            case PkiApplicationStoreKind.Instance:
                pkiCommunicationStoreGroup = pkiApplicationStoreGroup.InstanceGroup;
                break;
            case PkiApplicationStoreKind.User:
                pkiCommunicationStoreGroup = pkiApplicationStoreGroup.UserGroup;
                break;
            // An enum variable can hold any integer, so values outside the three named kinds, e.g.
            // (PkiApplicationStoreKind)99, end here.
            default:
                throw new ArgumentException($"Invalid PKI application store kind '{applicationStoreKind}'.",
                    nameof(applicationStoreKind))
                    .SetErrorId("BriviNex.{15248D2D}");
        }

        // A valid kind whose group property is null raises CryptographicException, not
        // ArgumentException. This lets callers tell a missing group from a bad argument.
        if (pkiCommunicationStoreGroup == null)
        {
            throw new System.Security.Cryptography.CryptographicException(
                $"PKI communication store group for application store kind '{applicationStoreKind}' is not present in the application store group.")
                .SetErrorId("BriviNex.{D3EF6314}");
        }

        // Never null at this point, which backs the NotNull contract.
        return pkiCommunicationStoreGroup;
    }

    /// <summary>
    /// Gets a PKI store.
    /// </summary>
    /// <param name="pkiApplicationStoreGroup">PKI application store group.</param>
    /// <param name="applicationStoreKind">Application store kind.</param>
    /// <param name="communicationStoreKind">Communication store kind.</param>
    /// <returns>PKI store.</returns>
    /// <exception cref="ArgumentException"><paramref name="applicationStoreKind"/> has an invalid value.</exception>
    /// <exception cref="System.Security.Cryptography.CryptographicException">The operation failed.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="pkiApplicationStoreGroup"/> is null.</exception>
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(System.Security.Cryptography.CryptographicException))]
    public static IPkiStore GetStore([NotNull] this IPkiApplicationStoreGroup pkiApplicationStoreGroup,
        PkiApplicationStoreKind applicationStoreKind, PkiCommunicationStoreKind communicationStoreKind)
    {
        Always.RequiresNotNull(pkiApplicationStoreGroup, nameof(pkiApplicationStoreGroup));

        var pkiCommunicationStoreGroup = pkiApplicationStoreGroup.GetGroup(applicationStoreKind);
        // Any error for communicationStoreKind arises in the communication group's GetStore, not
        // in this method.
        return pkiCommunicationStoreGroup.GetStore(communicationStoreKind);
    }

    /// <summary>
    /// From the Trusted Certificated store, removes certificates that match a pattern,
    /// adding them to the Rejected Certificates store.
    /// </summary>
    /// <param name="pkiApplicationStoreGroup">PKI application store group.</param>
    /// <param name="pkiApplicationStoreKind">PKI application store kind.</param>
    /// <param name="thumbprintPattern">The pattern that must be matched by thumbprint in order to remove a certificate.</param>
    /// <returns>The number of certificates removed.</returns>
    /// <exception cref="ArgumentNullException"><em>thumbprintPattern</em> is <b>null</b> or <paramref name="pkiApplicationStoreGroup"/> is null.</exception>
    /// <exception cref="CryptographicException">The operation failed.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    public static int RejectMatchingTrustedCertificates(
        [NotNull] this IPkiApplicationStoreGroup pkiApplicationStoreGroup,
        PkiApplicationStoreKind pkiApplicationStoreKind,
        [NotNull] string thumbprintPattern)
    {
        Always.RequiresNotNull(pkiApplicationStoreGroup, nameof(pkiApplicationStoreGroup));
        // Both arguments are checked before the group lookup, so a null pattern fails before any
        // store group is touched.
        Always.RequiresNotNull(thumbprintPattern, nameof(thumbprintPattern));

        // An invalid or absent kind throws here, before the move below can run.
        var pkiCommunicationStoreGroup = GetGroup(pkiApplicationStoreGroup, pkiApplicationStoreKind);
        // Both the move between stores and the returned count come from the communication group's
        // method.
        return pkiCommunicationStoreGroup.RejectMatchingTrustedCertificates(thumbprintPattern);
    }

    /// <summary>
    /// From the Rejected Certificates store, removes certificates that match a pattern,
    /// adding them to the Trusted Certificates store.
    /// </summary>
    /// <param name="pkiApplicationStoreGroup">PKI application store group.</param>
    /// <param name="pkiApplicationStoreKind">PKI application store kind.</param>
    /// <param name="thumbprintPattern">The pattern that must be matched by thumbprint in order to remove a certificate.</param>
    /// <returns>The number of certificates removed.</returns>
    /// <exception cref="ArgumentNullException"><em>thumbprintPattern</em> is <b>null</b> or <paramref name="pkiApplicationStoreGroup"/> is null.</exception>
    /// <exception cref="CryptographicException">The operation failed.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    public static int TrustMatchingRejectedCertificates(
        [NotNull] this IPkiApplicationStoreGroup pkiApplicationStoreGroup,
        PkiApplicationStoreKind pkiApplicationStoreKind,
        [NotNull] string thumbprintPattern)
    {
        Always.RequiresNotNull(pkiApplicationStoreGroup, nameof(pkiApplicationStoreGroup));
        // As in the reject method, arguments are checked before the group lookup, so nothing
        // changes on a null pattern.
        Always.RequiresNotNull(thumbprintPattern, nameof(thumbprintPattern));

        // The same kind lookup as above. Its exceptions surface before any certificate leaves the
        // Rejected store.
        var pkiCommunicationStoreGroup = GetGroup(pkiApplicationStoreGroup, pkiApplicationStoreKind);
        return pkiCommunicationStoreGroup.TrustMatchingRejectedCertificates(thumbprintPattern);
    }
}
