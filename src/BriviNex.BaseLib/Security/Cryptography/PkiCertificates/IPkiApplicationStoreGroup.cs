using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// A PKI store group for use by an application.
/// </summary>
[Description("A PKI store group for use by an application.")]
[ComVisible(false)]
[CLSCompliant(true)]
[DisplayName2("PKI Application Store Group Interface")]
public interface IPkiApplicationStoreGroup : IPkiStoreGroup, IDisposable
{
    /// <summary>
    /// The PKI application store group for HTTPS certificates.
    /// </summary>
    [CanBeNull]
    [Description("The PKI application store group for HTTPS certificates.")]
    [DisplayName("HTTPS Group")]
    IPkiCommunicationStoreGroup HttpsGroup { get; }

    /// <summary>
    /// The PKI application store group for instance certificates.
    /// </summary>
    [CanBeNull]
    [Description("The PKI application store group for instance certificates.")]
    [DisplayName("Instance Group")]
    IPkiCommunicationStoreGroup InstanceGroup { get; }

    /// <summary>
    /// The PKI application store group for user certificates.
    /// </summary>
    [CanBeNull]
    [Description("The PKI application store group for user certificates.")]
    [DisplayName("User Group")]
    IPkiCommunicationStoreGroup UserGroup { get; }

    /// <summary>
    /// The PKI application store for temporary certificates.
    /// </summary>
    [CanBeNull]
    [Description("The PKI application store for temporary certificates.")]
    [DisplayName("Temporary Store")]
    IPkiStore TemporaryStore { get; }
}
