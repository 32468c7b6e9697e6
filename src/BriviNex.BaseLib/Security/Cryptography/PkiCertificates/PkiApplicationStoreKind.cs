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
    Https,

    // Other names of the kinds above.

    /// <summary>
    /// The PKI application store kind for application instance certificates (the same as <see cref="Instance"/>).
    /// </summary>
    [Description("The PKI application store kind for application instance certificates.")]
    ApplicationStoreKind = Instance,

    /// <summary>
    /// The main PKI application store kind (the same as <see cref="Instance"/>).
    /// </summary>
    [Description("The main PKI application store kind.")]
    Main = Instance,

    /// <summary>
    /// The default PKI application store kind (the same as <see cref="Instance"/>).
    /// </summary>
    [Description("The default PKI application store kind.")]
    Default = Instance,

    /// <summary>
    /// The PKI application store kind of the certificates given by the SDK configuration (the same as <see cref="Instance"/>).
    /// </summary>
    [Description("The PKI application store kind of the certificates given by the SDK configuration.")]
    SdkConfiguration = Instance,

    /// <summary>
    /// The PKI application store kind for HTTPS certificates (the same as <see cref="Https"/>).
    /// </summary>
    [Description("The PKI application store kind for HTTPS certificates.")]
    HttpsStoreKind = Https,
}
