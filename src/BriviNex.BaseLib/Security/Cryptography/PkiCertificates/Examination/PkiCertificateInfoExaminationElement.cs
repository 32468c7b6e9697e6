using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Examination;

/// <summary>
/// Elements that can appear in a PKI certificate examination.
/// </summary>
[ComVisible(false)] // Not supported for scripting
public enum PkiCertificateInfoExaminationElement
{
    /// <summary>
    /// Certificate is Self-Signed.
    /// </summary>
    [DisplayName2("Self-Signed")]
    SelfSigned,

    /// <summary>
    /// Certificate is Certification-Authority (CA) signed.
    /// </summary>
    [DisplayName2("CA-Signed", "CA-signed")]
    CASigned,

    /// <summary>
    /// Certificate is not yet in its valid lifetime.
    /// </summary>
    [DisplayName2("Not Yet Valid")]
    NotYetValid,

    /// <summary>
    /// Certificate has already expired.
    /// </summary>
    [DisplayName2("Already Expired")]
    AlreadyExpired,

    /// <summary>
    /// Certificate is approaching expiration.
    /// </summary>
    [DisplayName2("Expires Soon")]
    ExpiresSoon,


    /// <summary>
    /// Certificate has a small key size.
    /// </summary>
    [DisplayName2("Small Key Size")]
    SmallKeySize,

    /// <summary>
    /// Catch-all.
    /// </summary>
    [DisplayName2("OK", "OK")]
    OK,
}
