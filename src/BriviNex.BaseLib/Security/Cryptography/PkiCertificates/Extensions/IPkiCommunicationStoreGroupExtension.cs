using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;

/// <summary>
/// <see cref="IPkiCommunicationStoreGroup"/> extensions.
/// </summary>
/// <completionlist cref="IPkiCommunicationStoreGroupExtension"/>
[ComVisible(false)]
public static class IPkiCommunicationStoreGroupExtension
{
    /// <summary>
    /// Gets the store specified by the <see cref="PkiCommunicationStoreKind"/> parameter.
    /// </summary>
    /// <param name="pkiCommunicationStoreGroup">The PKI communication store group.</param>
    /// <param name="communicationStoreKind">Kind of communication store.</param>
    /// <returns>
    /// An <see cref="IPkiStore"/> object (the requested store).
    /// </returns>
    /// <remarks>
    /// <para>
    /// Exactly one of the four stores in the <see cref="IPkiCommunicationStoreGroup"/> is identified
    /// by the <paramref name="communicationStoreKind"/> parameter, and the returned instance is of type
    /// <see cref="IPkiStore"/>.
    /// </para>
    /// <para>
    /// Note that some methods in this extension class have different behavior than the methods with the same
    /// name in the <see cref="IPkiCommunicationStoreGroup"/> interface. For example, methods in the
    /// <see cref="IPkiCommunicationStoreGroup"/> interface, which are pretty strict, usually require the stores to exist,
    /// and the exceptions are thrown otherwise. The methods in this extension class try be more relaxed.
    /// For example, they would not throw if an optional store is not present, and they would treat
    /// the non-existent optional store as empty.
    /// </para>
    /// </remarks>
    /// <exception cref="ArgumentException">
    /// <para><paramref name="pkiCommunicationStoreGroup"/> has an invalid value.</para>
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="pkiCommunicationStoreGroup"/> is <c>null</c>.</para>
    /// </exception>
    /// <exception cref="CryptographicException">
    /// An input/output error has occurred.
    /// or
    /// <para>A required PKI store is not not present in the communication store group.</para>
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    public static IPkiStore GetStore([NotNull] this IPkiCommunicationStoreGroup pkiCommunicationStoreGroup, PkiCommunicationStoreKind communicationStoreKind)
    {
        // The assert only stops debug builds; the Always check that follows is what guards release
        // builds, so keep both.
        Debug.Assert(pkiCommunicationStoreGroup is not null);

        // Null is rejected before the switch so a missing group surfaces as ArgumentNullException
        // rather than a NullReferenceException on a store property.
        Always.RequiresNotNull(pkiCommunicationStoreGroup);

        IPkiStore? result;

        // Each kind maps to exactly one store property; a new enum member needs its own case here,
        // or it falls through to the ArgumentException below.
        switch (communicationStoreKind)
        {
            case PkiCommunicationStoreKind.Own:
                result = pkiCommunicationStoreGroup.OwnStore;
                break;
            case PkiCommunicationStoreKind.Issuer:
                result = pkiCommunicationStoreGroup.IssuerStore;
                break;
            case PkiCommunicationStoreKind.Rejected:
                result = pkiCommunicationStoreGroup.RejectedStore;
                break;
            case PkiCommunicationStoreKind.Trusted:
                result = pkiCommunicationStoreGroup.TrustedStore;
                break;
            default:
                // Undefined enum values, such as a cast integer, land here and are reported
                // against communicationStoreKind.
                throw new ArgumentException($"Invalid PKI communication store kind '{communicationStoreKind}'.",
                    nameof(communicationStoreKind)).SetErrorId("BriviNex.{B513BBFF}");
        }

        // Unlike the other helpers here, GetStore treats any absent store as an error and never
        // returns null, which is what the NotNull contract on the result relies on.
        if (result is null)
        {
            throw new CryptographicException(
                $"PKI store for communication store kind '{communicationStoreKind}' is not present in the communication store group.").SetErrorId("BriviNex.{9B978FBB}");
        }

        return result;
    }

    /// <summary>
    /// Rejects the specified PKI certificate.
    /// </summary>
    /// <param name="pkiCommunicationStoreGroup">The PKI communication store group.</param>
    /// <param name="pkiCertificate">The PKI certificate.</param>
    /// <remarks>
    /// <para>
    /// This method is expecting that the PKI communication store group has a rejected store
    /// (it contains a certificate store specially designated for rejected certificates).
    /// The method throws a <see cref="T:System.Security.Cryptography.CryptographicException" /> otherwise.
    /// </para>
    /// <para>
    /// Note that even if a PKI certificate is present in the underlying store, it is not necessarily considered
    /// as valid.
    /// </para>
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="pkiCommunicationStoreGroup" /> is <c>null</c>.</para>
    /// <para><paramref name="pkiCertificate" /> is <c>null</c>.</para>
    /// </exception>
    /// <exception cref="CryptographicException">
    /// An input/output error has occurred.
    /// or
    /// <para>The PKI communication store group does not have a rejected store.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    public static void RejectCertificate([NotNull] this IPkiCommunicationStoreGroup pkiCommunicationStoreGroup, [NotNull] IPkiCertificate pkiCertificate)
    {
        Debug.Assert(pkiCommunicationStoreGroup is not null);
        Debug.Assert(pkiCertificate is not null);

        Always.RequiresNotNull(pkiCommunicationStoreGroup);
        Always.RequiresNotNull(pkiCertificate);

        // The rejected store is mandatory here, so the check comes before any change; a group
        // without it is left untouched.
        var rejectedStore = pkiCommunicationStoreGroup.RejectedStore;
        if (rejectedStore is null)
        {
            throw new CryptographicException(
                $"Cannot reject PKI certificate, because the PKI communication store group does not have a rejected store.").SetErrorId("BriviNex.{AA8D6461}");
        }
        // The certificate is recorded as rejected before it is taken out of the trusted stores. If
        // the add throws, the certificate stays trusted rather than ending up in no store at all.
        rejectedStore.WeakAddCertificate(pkiCertificate);

        // Removal goes by thumbprint, so every copy with that thumbprint is removed, not just this
        // instance.
        var thumbprint = pkiCertificate.Thumbprint;
        // Missing trusted or issuer stores are skipped and count as empty, so rejecting still
        // works on groups that lack them.
        pkiCommunicationStoreGroup.TrustedStore?.RemoveCertificates(thumbprint);
        pkiCommunicationStoreGroup.IssuerStore?.RemoveCertificates(thumbprint);
    }

    /// <summary>
    /// Removes PKI certificates from the trusted store, which match the specified thumbprint patterns,
    /// and moves them to the rejected store.
    /// </summary>
    /// <param name="pkiCommunicationStoreGroup">The PKI communication store group.</param>
    /// <param name="thumbprintPattern">The thumbprint pattern.</param>
    /// <returns>Count of PKI certificates removed.</returns>
    /// <remarks>
    /// <para>
    /// This method is forgiving about the PKI store group lacking the trusted store or the rejected store.
    /// </para>
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="pkiCommunicationStoreGroup"/> is <c>null</c>.</para>
    /// <para><paramref name="thumbprintPattern"/> is <c>null</c>.</para>
    /// </exception>
    /// <exception cref="CryptographicException">
    /// An input/output error has occurred.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    public static int RejectMatchingTrustedCertificates([NotNull] this IPkiCommunicationStoreGroup pkiCommunicationStoreGroup, [NotNull] string thumbprintPattern)
    {
        Debug.Assert(pkiCommunicationStoreGroup is not null);
        Debug.Assert(thumbprintPattern is not null);

        Always.RequiresNotNull(pkiCommunicationStoreGroup);
        Always.RequiresNotNull(thumbprintPattern);

        // The store names are passed as strings and must match the names the store group helper
        // resolves; the returned count is whatever that helper reports.
        return IPkiStoreGroupExtension.MoveMatchingCertificates(pkiCommunicationStoreGroup, "Trusted", "Rejected", thumbprintPattern);
    }

    /// <summary>
    /// Removes the specified PKI certificate from any store of the PKI communication store group.
    /// </summary>
    /// <param name="pkiCommunicationStoreGroup">The PKI communication store group.</param>
    /// <param name="pkiCertificate">The PKI certificate.</param>
    /// <remarks>
    /// <para>
    /// This method is forgiving about the PKI store group lacking any of the trusted root store or the trusted issuer store
    /// or the rejected store.
    /// </para>
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="pkiCommunicationStoreGroup" /> is <c>null</c>.</para>
    /// <para><paramref name="pkiCertificate" /> is <c>null</c>.</para>
    /// </exception>
    /// <exception cref="CryptographicException">
    /// An input/output error has occurred.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    public static void RemovePeerOrIssuerCertificate([NotNull] this IPkiCommunicationStoreGroup pkiCommunicationStoreGroup, [NotNull] IPkiCertificate pkiCertificate)
    {
        Debug.Assert(pkiCommunicationStoreGroup is not null);
        Debug.Assert(pkiCertificate is not null);

        Always.RequiresNotNull(pkiCommunicationStoreGroup);
        Always.RequiresNotNull(pkiCertificate);

        // All three stores are optional here, so a group with none of them makes this a no-op
        // rather than an error.
        var thumbprint = pkiCertificate.Thumbprint;
        pkiCommunicationStoreGroup.TrustedStore?.RemoveCertificates(thumbprint);
        pkiCommunicationStoreGroup.IssuerStore?.RemoveCertificates(thumbprint);
        // The rejected store is cleared too, so afterwards the certificate is neither trusted nor
        // rejected.
        pkiCommunicationStoreGroup.RejectedStore?.RemoveCertificates(thumbprint);
    }

    /// <summary>
    /// Removes PKI certificates from the rejected store, which match the specified thumbprint patterns,
    /// and moves them to the trusted store.
    /// </summary>
    /// <param name="pkiCommunicationStoreGroup">The PKI communication store group.</param>
    /// <param name="thumbprintPattern">The thumbprint pattern.</param>
    /// <returns>Count of PKI certificates removed.</returns>
    /// <remarks>
    /// <para>
    /// This method is forgiving about the PKI store group lacking the trusted store or the rejected store.
    /// </para>
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="pkiCommunicationStoreGroup" /> is <c>null</c>.</para>
    /// <para><paramref name="thumbprintPattern" /> is <c>null</c>.</para>
    /// </exception>
    /// <exception cref="CryptographicException">
    /// An input/output error has occurred.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    public static int TrustMatchingRejectedCertificates([NotNull] this IPkiCommunicationStoreGroup pkiCommunicationStoreGroup, [NotNull] string thumbprintPattern)
    {
        Debug.Assert(pkiCommunicationStoreGroup is not null);
        Debug.Assert(thumbprintPattern is not null);

        Always.RequiresNotNull(pkiCommunicationStoreGroup);
        Always.RequiresNotNull(thumbprintPattern);

        // This is the mirror of RejectMatchingTrustedCertificates, with source and target swapped.
        return IPkiStoreGroupExtension.MoveMatchingCertificates(pkiCommunicationStoreGroup,
            "Rejected", "Trusted", thumbprintPattern);
    }

    /// <summary>
    /// Trusts the specified PKI certificate as an issuer of other certificates.
    /// </summary>
    /// <param name="pkiCommunicationStoreGroup">The PKI communication store group.</param>
    /// <param name="pkiCertificate">The PKI certificate.</param>
    /// <remarks>
    /// <para>
    /// This method is expecting that the PKI communication store group has a trusted issuer store
    /// (it contains a certificate store specially designated for certificates of issuers of other certificates, which
    /// are trusted).
    /// The method throws a <see cref="T:System.Security.Cryptography.CryptographicException" /> otherwise.
    /// </para>
    /// <para>
    /// This method also removes a possible previous rejection of this certificate.
    /// </para>
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="pkiCommunicationStoreGroup" /> is <c>null</c>.</para>
    /// <para><paramref name="pkiCertificate" /> is <c>null</c>.</para>
    /// </exception>
    /// <exception cref="CryptographicException">
    /// An input/output error has occurred.
    /// or
    /// <para>The PKI communication store group does not have a trusted issuer store.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    public static void TrustIssuerCertificate([NotNull] this IPkiCommunicationStoreGroup pkiCommunicationStoreGroup, [NotNull] IPkiCertificate pkiCertificate)
    {
        Debug.Assert(pkiCommunicationStoreGroup is not null);
        Debug.Assert(pkiCertificate is not null);

        Always.RequiresNotNull(pkiCommunicationStoreGroup);
        Always.RequiresNotNull(pkiCertificate);

        // The issuer store is the only mandatory store here; the rejected store is optional.
        var trustedIssuersStore = pkiCommunicationStoreGroup.IssuerStore;
        if (trustedIssuersStore is null)
        {
            throw new CryptographicException(
                $"Cannot trust issuer PKI certificate, because the PKI communication store group does not have a trusted issuers store.").SetErrorId("BriviNex.{4801D9CE}");
        }
        // The certificate is added before the rejection is cleared, so a failed add leaves the
        // earlier rejection in place.
        trustedIssuersStore.AddCertificate(pkiCertificate, false);
        // Clearing a rejection goes by thumbprint, so any rejected copy with the same thumbprint
        // is removed too.
        pkiCommunicationStoreGroup.RejectedStore?.RemoveCertificates(pkiCertificate.Thumbprint);
    }

    /// <summary>
    /// Trusts the specified PKI certificate as a peer, i.e. a certificate of another communication party.
    /// </summary>
    /// <param name="pkiCommunicationStoreGroup">The PKI communication store group.</param>
    /// <param name="pkiCertificate">The PKI certificate.</param>
    /// <remarks>
    /// <para>
    /// This method is expecting that the PKI communication store group has a trusted peer store
    /// (it contains a certificate store specially designated for certificates of peers, which themselves are trusted).
    /// The method throws a <see cref="T:System.Security.Cryptography.CryptographicException" /> otherwise.
    /// </para>
    /// <para>
    /// This method also removes a possible previous rejection of this certificate.
    /// </para>
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="pkiCommunicationStoreGroup" /> is <c>null</c>.</para>
    /// <para><paramref name="pkiCertificate" /> is <c>null</c>.</para>
    /// </exception>
    /// <exception cref="CryptographicException">
    /// An input/output error has occurred.
    /// or
    /// <para>The PKI communication store group does not have a trusted peer store.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    public static void TrustPeerCertificate([NotNull] this IPkiCommunicationStoreGroup pkiCommunicationStoreGroup, [NotNull] IPkiCertificate pkiCertificate)
    {
        Debug.Assert(pkiCommunicationStoreGroup is not null);
        Debug.Assert(pkiCertificate is not null);

        Always.RequiresNotNull(pkiCommunicationStoreGroup);
        Always.RequiresNotNull(pkiCertificate);

        // Peers are trusted through TrustedStore, the same store GetStore returns for the Trusted
        // kind.
        var trustedPeersStore = pkiCommunicationStoreGroup.TrustedStore;
        if (trustedPeersStore is null)
        {
            throw new CryptographicException(
                $"Cannot trust peer PKI certificate, because the PKI communication store group does not have a trusted peers store.").SetErrorId("BriviNex.{1E6352AF}");
        }
        // The certificate is added first and the rejection cleared afterwards, so a failure never
        // leaves it in neither store.
        trustedPeersStore.AddCertificate(pkiCertificate, false);
        pkiCommunicationStoreGroup.RejectedStore?.RemoveCertificates(pkiCertificate.Thumbprint);
    }

    /// <summary>
    /// Untrusts the specified PKI certificate as an issuer of other certificates.
    /// It is removed from the trusted issuer store, and if a rejected store is present, added there.
    /// </summary>
    /// <param name="pkiCommunicationStoreGroup">The PKI communication store group.</param>
    /// <param name="pkiCertificate">The PKI certificate.</param>
    /// <remarks>
    /// <para>
    /// This method is expecting that the PKI communication store group has a trusted issuer store
    /// (it contains a certificate store specially designated for certificates of issuers of other certificates, which
    /// are trusted). The method throws a <see cref="T:System.Security.Cryptography.CryptographicException" /> otherwise.
    /// </para>
    /// <para>
    /// A rejected store is optional, and if it is not present, no rejection takes place.
    /// </para>
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="pkiCommunicationStoreGroup" /> is <c>null</c>.</para>
    /// <para><paramref name="pkiCertificate" /> is <c>null</c>.</para>
    /// </exception>
    /// <exception cref="CryptographicException">
    /// An input/output error has occurred.
    /// or
    /// <para>The PKI communication store group does not have a trusted issuer store.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    public static void UntrustIssuerCertificate([NotNull] this IPkiCommunicationStoreGroup pkiCommunicationStoreGroup, [NotNull] IPkiCertificate pkiCertificate)
    {
        Debug.Assert(pkiCommunicationStoreGroup is not null);
        Debug.Assert(pkiCertificate is not null);

        Always.RequiresNotNull(pkiCommunicationStoreGroup);
        Always.RequiresNotNull(pkiCertificate);

        // The issuer store must exist, so the exception is raised before the rejected store is
        // touched.
        var trustedIssuersStore = pkiCommunicationStoreGroup.IssuerStore;
        if (trustedIssuersStore is null)
        {
            throw new CryptographicException(
                $"Cannot untrust issuer PKI certificate, because the PKI communication store group does not have a trusted issuers store.").SetErrorId("BriviNex.{DFA92B26}");
        }
        // With no rejected store, this only removes the certificate. With one, it is recorded as
        // rejected before trust is withdrawn, so a failed add leaves it trusted.
        pkiCommunicationStoreGroup.RejectedStore?.WeakAddCertificate(pkiCertificate);
        // Every issuer entry with this thumbprint is removed, so duplicates do not keep it
        // trusted.
        trustedIssuersStore.RemoveCertificates(pkiCertificate.Thumbprint);
    }

    /// <summary>
    /// Untrusts the specified PKI certificate as a peer, i.e. a certificate of another communication party.
    /// It is removed from the trusted peer store, and if a rejected store is present, added there.
    /// </summary>
    /// <param name="pkiCommunicationStoreGroup">The PKI communication store group.</param>
    /// <param name="pkiCertificate">The PKI certificate.</param>
    /// <remarks>
    /// <para>
    /// This method is expecting that the PKI communication store group has a trusted peer store
    /// (it contains a certificate store specially designated for certificates of peers, which themselves are trusted).
    /// The method throws a <see cref="T:System.Security.Cryptography.CryptographicException" /> otherwise.
    /// </para>
    /// <para>
    /// A rejected store is optional, and if it is not present, no rejection takes place.
    /// </para>
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="pkiCommunicationStoreGroup" /> is <c>null</c>.</para>
    /// <para><paramref name="pkiCertificate" /> is <c>null</c>.</para>
    /// </exception>
    /// <exception cref="CryptographicException">
    /// An input/output error has occurred.
    /// or
    /// <para>The PKI communication store group does not have a trusted peer store.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CryptographicException))]
    public static void UntrustPeerCertificate([NotNull] this IPkiCommunicationStoreGroup pkiCommunicationStoreGroup, [NotNull] IPkiCertificate pkiCertificate)
    {
        Debug.Assert(pkiCommunicationStoreGroup is not null);
        Debug.Assert(pkiCertificate is not null);

        Always.RequiresNotNull(pkiCommunicationStoreGroup);
        Always.RequiresNotNull(pkiCertificate);

        // The trusted store must exist, so the exception is raised before the rejected store is
        // touched.
        var trustedPeersStore = pkiCommunicationStoreGroup.TrustedStore;
        if (trustedPeersStore is null)
        {
            throw new CryptographicException(
                $"Cannot untrust peer PKI certificate, because the PKI communication store group does not have a trusted peers store.").SetErrorId("BriviNex.{216AA46B}");
        }
        // The rejection is written before trust is removed, so a failed write leaves the
        // certificate trusted instead of unlisted.
        pkiCommunicationStoreGroup.RejectedStore?.WeakAddCertificate(pkiCertificate);
        // Removal goes by thumbprint, so every peer copy with this thumbprint is dropped.
        trustedPeersStore.RemoveCertificates(pkiCertificate.Thumbprint);
    }
}
