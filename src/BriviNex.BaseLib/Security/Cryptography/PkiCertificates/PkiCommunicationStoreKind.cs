using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Enumerates the different kinds of store in the PKI communication store group.
/// </summary>
[Guid("6867EC92-FC86-4C0A-8E9C-903EFFB01657")]
[ComVisible(true)]
[Description("The kind of store in the PKI communication store group (e.g. Own, Trusted, Issuer, or Rejected).")]
public enum PkiCommunicationStoreKind
{
    /// <summary>
    /// No PKI communication store kind.
    /// </summary>
    [Description("No PKI communication store kind.")]
    [DisplayName2("None")]
    None,

    /// <summary>
    /// The PKI communication store for own certificates.
    /// </summary>
    [Description("The PKI communication store for own certificates.")]
    [DisplayName2("Own")]
    Own,

    /// <summary>
    /// The PKI communication store for trusted ("peer") certificates.
    /// </summary>
    [Description("The PKI communication store for trusted (\"peer\") certificates.")]
    [DisplayName2("Trusted")]
    Trusted,

    /// <summary>
    /// The PKI communication store for issuer (CA) certificates.
    /// </summary>
    [Description("The PKI communication store for issuer (CA) certificates.")]
    [DisplayName2("Issuer")]
    Issuer,

    /// <summary>
    /// The PKI communication store for rejected certificates.
    /// </summary>
    [Description("The PKI communication store for rejected certificates.")]
    [DisplayName2("Rejected")]
    Rejected
}
