using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>Locations of the PKI certificate store.</summary>
/// <remarks>
/// Based on Microsoft's <c>StoreLocation</c> enumeration.
/// </remarks>
[Guid("E01678AD-C21D-4179-9DF6-C3A52EE77D06")]
[ComVisible(true)]
[Description("Specifies the location of the PKI certificate store.")]
public enum PkiStoreLocation
{
    /// <summary>
    /// The X.509 certificate store used by the current user.
    /// </summary>
    [Description("The X.509 certificate store used by the current user.")]
    [DisplayName2("Current User")]
    CurrentUser = 1,

    /// <summary>
    /// The X.509 certificate store assigned to the local machine.
    /// </summary>
    [Description("The X.509 certificate store assigned to the local machine.")]
    [DisplayName2("Local Machine")]
    LocalMachine = 2
}
