using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Networking;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="NetworkAddress"/> type.
/// </summary>
internal static class NetworkAddressExtension
{
    #region Public Extension Methods

    /// <summary>
    /// Assigns values from the provided <see cref="NetworkAddressDataType"/> value.
    /// </summary>
    /// <param name="networkAddress">Object to assign to.</param>
    /// <param name="networkAddressDataType">Object to assign from.</param>
    /// <returns>
    /// <b>This</b> object that has been new values assigned.
    /// </returns>
    [NotNull]
    public static NetworkAddress AssignFrom([NotNull] this NetworkAddress networkAddress,
        [NotNull] NetworkAddressDataType networkAddressDataType)
    {
        // A null interface name becomes an empty string, so the target never holds null.
        networkAddress.InterfaceName = networkAddressDataType.NetworkInterface ?? string.Empty;
        return networkAddress;
    }

    #endregion
}
