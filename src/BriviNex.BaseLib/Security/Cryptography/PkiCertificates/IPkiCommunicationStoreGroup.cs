using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// A PKI store group used for communication.
/// </summary>
[Description("A PKI store group used for communication.")]
[ComVisible(false)]
[CLSCompliant(true)]
[DisplayName2("PKI Communication Store Group Interface")]
public interface IPkiCommunicationStoreGroup : IPkiStoreGroup, IDisposable
{
    /// <summary>
    /// The PKI store for own certificates.
    /// </summary>
    [Description("The PKI store for own certificates.")]
    [DisplayName("Own Store")]
    [CanBeNull]
    IPkiStore OwnStore { get; }

    /// <summary>
    /// The PKI store for trusted issuer certificates.
    /// </summary>
    [Description("The PKI store for trusted issuer certificates.")]
    [DisplayName("Issuer Store")]
    [CanBeNull]
    IPkiStore IssuerStore { get; }

    /// <summary>
    /// The PKI store for certificates rejected by the application.
    /// </summary>
    [Description("The PKI store for certificates rejected by the application.")]
    [DisplayName("Rejected Store")]
    [CanBeNull]
    IPkiStore RejectedStore { get; }

    /// <summary>
    /// The PKI store for trusted peer certificates.
    /// </summary>
    [Description("The PKI store for trusted peer certificates.")]
    [DisplayName("Trusted Store")]
    [CanBeNull]
    IPkiStore TrustedStore { get; }
}
