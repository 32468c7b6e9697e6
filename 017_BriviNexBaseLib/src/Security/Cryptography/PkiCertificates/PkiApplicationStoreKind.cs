using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Enumerates the different kinds (purposes) of PKI application store.
/// </summary>
[Guid("C5729EA4-8831-46B8-8734-BD1AB471AE70")]
[ComVisible(true)]
[CLSCompliant(true)]
[Description("The kind (purpose) of PKI application store, such as Instance, User, or HTTPS.")]
public enum PkiApplicationStoreKind
{
    /// <summary>
    /// No PKI application store kind.
    /// </summary>
    [Description("No PKI application store kind.")]
    None,

    /// <summary>
    /// Denotes the PKI application store kind for instance certificates.
    /// </summary>
    [Description("Denotes the PKI application store kind for instance certificates.")]
    Instance,

    /// <summary>
    /// Denotes the PKI application store kind for user certificates.
    /// </summary>
    [Description("Denotes the PKI application store kind for user certificates.")]
    User,

    /// <summary>
    /// Denotes the PKI application store kind for HTTPS certificates.
    /// </summary>
    [Description("Denotes the PKI application store kind for HTTPS certificates.")]
    Https
}
