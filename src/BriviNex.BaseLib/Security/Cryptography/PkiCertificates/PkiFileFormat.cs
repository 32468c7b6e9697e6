using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Indicates file formats used in PKI.
/// </summary>
[Guid("0CEC6A3F-F22C-4913-802F-ECFDB16DDCEF")]
[ComVisible(true)]
[CLSCompliant(true)]
[Description("File formats used in PKI.")]
[DisplayName2("PKI File Format")]
[Designable(true)]
public enum PkiFileFormat
{
    /// <summary>
    /// No PKI file format.
    /// </summary>
    [Description("No PKI file format.")]
    None,

    /// <summary>
    /// PKI file format with an Authenticode certificate.
    /// </summary>
    [Description("PKI file format with an Authenticode certificate.")]
    Authenticode,

    /// <summary>
    /// Cert
    /// </summary>
    /// <remarks>
    /// Same PKI file format as <see cref="Der"/>, but implies a different file extension.
    /// </remarks>
    [Description("Same PKI file format as Der, but implies a different file extension.")]
    Cert,

    /// <summary>
    /// The DER (Distinguished Encoding Rules) file format for PKI.
    /// </summary>
    /// <remarks>
    /// Same as <see cref="Cert"/>, but implies a different file extension.
    /// </remarks>
    [Description("The DER (Distinguished Encoding Rules) file format for PKI. Same as Cert, but implies a different file extension.")]
    Der,

    /// <summary>
    /// The PEM (Privacy Enhanced Mail) file format for PKI.
    /// </summary>
    [Description("The PEM (Privacy Enhanced Mail) file format for PKI.")]
    Pem,

    /// <summary>
    /// The PFX file format for PKI.
    /// </summary>
    /// <remarks>
    /// Currently the same as <see cref="Pkcs12"/>, but implies a different file extension.
    /// </remarks>
    [Description("The PFX file format for PKI. Currently the same as Pkcs12, but implies a different file extension.")]
    Pfx,

    /// <summary>
    /// The PKCS #12 file format for PKI.
    /// </summary>
    /// <remarks>
    /// Currently the same as <see cref="Pfx"/>, but implies a different file extension.
    /// </remarks>
    [Description("The PKCS #12 file format for PKI. Currently the same as Pfx, but implies a different file extension.")]
    Pkcs12,

    /// <summary>
    /// The PKCS #7 file format for PKI.
    /// </summary>
    [Description("The PKCS #7 file format for PKI.")]
    Pkcs7,

    /// <summary>
    /// PKI file format with a single serialized certificate.
    /// </summary>
    [Description("PKI file format with a single serialized certificate.")]
    SerializedCert,

    /// <summary>
    /// PKI file format with a serialized store.
    /// </summary>
    [Description("PKI file format with a serialized store.")]
    SerializedStore
}
