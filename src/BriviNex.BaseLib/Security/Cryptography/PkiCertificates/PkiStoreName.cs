using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Specifies the name of the PKI certificate store according to Microsoft's store naming.
/// </summary>
/// <remarks>
/// Based on Microsoft's <c>StoreName</c> enumeration.
/// </remarks>
[Guid("3716E0C9-9D1C-4B16-8054-389E8302CC89")]
[ComVisible(true)]
[Description("Specifies the name of the PKI certificate store.")]
public enum PkiStoreName
{
    /// <summary>
    /// The PKI certificate store for other users.
    /// </summary>
    [Description("The PKI certificate store for other users.")]
    [DisplayName2("Address Book")]
    AddressBook = 1,

    /// <summary>
    /// The PKI certificate store for third-party certificate authorities (CAs).
    /// </summary>
    [Description("The PKI certificate store for third-party certificate authorities (CAs).")]
    [DisplayName2("Authority Root")]
    AuthRoot = 2,

    /// <summary>
    /// The PKI certificate store for intermediate certificate authorities (CAs).
    /// </summary>
    [Description("The PKI certificate store for intermediate certificate authorities (CAs).")]
    [DisplayName2("Certificate Authority")]
    CertificateAuthority = 3,

    /// <summary>
    /// The PKI certificate store for revoked certificates.
    /// </summary>
    [Description("The PKI certificate store for revoked certificates.")]
    [DisplayName2("Disallowed")]
    Disallowed = 4,

    /// <summary>
    /// The PKI certificate store for personal certificates.
    /// </summary>
    [Description("The PKI certificate store for personal certificates.")]
    [DisplayName2("My")]
    My = 5,

    /// <summary>
    /// The PKI certificate store for trusted root certificate authorities (CAs).
    /// </summary>
    [Description("The PKI certificate store for trusted root certificate authorities (CAs).")]
    [DisplayName2("Root")]
    Root = 6,

    /// <summary>
    /// The PKI certificate store for directly trusted people and resources.
    /// </summary>
    [Description("The PKI certificate store for directly trusted people and resources.")]
    [DisplayName2("Trusted People")]
    TrustedPeople = 7,

    /// <summary>
    /// The PKI certificate store for directly trusted publishers.
    /// </summary>
    [Description("The PKI certificate store for directly trusted publishers.")]
    [DisplayName2("Trusted Publisher")]
    TrustedPublisher = 8
}
