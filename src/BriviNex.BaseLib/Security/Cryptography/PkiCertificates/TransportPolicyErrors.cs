using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Enumerates transport policy errors. These values can be combined.
/// </summary>
[Guid("640D440F-8A6B-48DD-A513-1AC02ED203EB")]
[ComVisible(true)]
[Flags]
[CLSCompliant(true)]
[Description("Enumerates transport policy errors.")]
public enum TransportPolicyErrors
{
    /// <summary>
    /// No transport policy errors.
    /// </summary>
    [Description("No transport policy errors.")]
    None = 0,

    /// <summary>
    /// Certificate not available.
    /// </summary>
    [Description("Certificate not available.")]
    RemoteCertificateNotAvailable = 1,

    /// <summary>
    /// Certificate name mismatch.
    /// </summary>
    [Description("Certificate name mismatch.")]
    RemoteCertificateNameMismatch = 2,

    /// <summary>
    /// At least one element in the chain returned an error.
    /// </summary>
    [Description("At least one element in the chain returned an error.")]
    RemoteCertificateChainErrors = 4
}
