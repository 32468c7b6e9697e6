using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Represents store information for a PKI store.
/// </summary>
[ComVisible(false)]
public interface IPkiStoreInfo
{
    /// <summary>
    /// Number of certificates in the PKI store.
    /// </summary>
    [Description("Number of certificates in the PKI store.")]
    [DisplayName("Certificate Count")]
    int CertificateCount
    {
        get;
    }

    /// <summary>
    /// A collection of infos for certificates located in a PKI store.
    /// </summary>
    [Description("A collection of infos for certificates located in a PKI store.")]
    [DisplayName("Certificate Infos")]
    [NotNull]
    IEnumerable<IPkiCertificateInfo> CertificateInfos
    {
        get;
    }

    /// <summary>
    /// Number of certificate revocation lists (CRLs) in the PKI store.
    /// </summary>
    [Description("Number of certificate revocation lists (CRLs) in the PKI store.")]
    [DisplayName("CRL Count")]
    int? CrlCount
    {
        // Nullable, unlike CertificateCount, so that a store without CRL support can report no
        // count rather than zero.
        get;
    }

    /// <summary>
    /// A collection of certificate revocation list (CRL) infos for certificates located in a PKI store.
    /// </summary>
    [Description("A collection of certificate revocation list (CRL) infos for certificates located in a PKI store.")]
    [DisplayName("CRL Infos")]
    [NotNull]
    IEnumerable<IPkiCrlInfo> CrlInfos
    {
        // Never null; it is expected to be empty when the store has no CRLs or does not support
        // them.
        get;
    }

    /// <summary>
    /// Name of the PKI store.
    /// </summary>
    [Description("Name of the PKI store.")]
    [DisplayName("Name")]
    [NotNull]
    string Name
    {
        get;
    }

    /// <summary>
    /// An exception related to opening the store.
    /// </summary>
    [CanBeNull]
    [Description("An exception related to opening the store.")]
    [DisplayName("Open Exception")]
    Exception OpenException
    {
        // Holds the failure from opening the store; when it is set, the counts and collections may
        // not reflect the real contents.
        get;
    }

    /// <summary>
    /// An error message related to opening the store.
    /// </summary>
    [NotNull]
    [Description("An error message related to opening the store.")]
    [DisplayName("Open Error Message")]
    string OpenErrorMessage
    {
        // Never null, unlike OpenException, so use an empty message to mean there was no open
        // error.
        get;
    }

    /// <summary>
    /// Number of certificates with private key in the PKI store.
    /// </summary>
    [Description("Number of certificates with private key in the PKI store.")]
    [DisplayName("Private Key Count")]
    int PrivateKeyCount
    {
        // This counts only certificates that have a private key, so it should not exceed
        // CertificateCount.
        get;
    }

    /// <summary>
    /// Represents a PKI store, where certificates and CRLs are persisted and managed.
    /// </summary>
    [Description("Represents a PKI store, where certificates and CRLs are persisted and managed.")]
    [DisplayName("Store")]
    [NotNull]
    IPkiStore Store
    {
        // This is the store the information was read from, and it is disposable, so the group or
        // caller that owns it decides when to dispose it.
        get;
    }

    /// <summary>
    /// The type of the PKI store.
    /// </summary>
    [Description("The type of the PKI store.")]
    [DisplayName("Store Type")]
    [NotNull]
    Type StoreType
    {
        get;
    }

    /// <summary>
    /// The type name of the PKI store.
    /// </summary>
    [Description("The type name of the PKI store.")]
    [DisplayName("Store Type Name")]
    [NotNull]
    string StoreTypeName
    {
        get;
    }

    /// <summary>
    /// Indicates whether the PKI store supports certificate revocation lists (CRLs).
    /// </summary>
    [Description("Indicates whether the PKI store supports certificate revocation lists (CRLs).")]
    [DisplayName("Supports CRLs")]
    bool SupportsCrls
    {
        get;
    }
}
