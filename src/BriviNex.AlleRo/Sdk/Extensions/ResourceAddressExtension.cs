using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Networking;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="ResourceAddress"/> type.
/// </summary>
internal static class ResourceAddressExtension
{
    #region Public Extension Methods

    /// <summary>
    /// Assigns values from the provided <see cref="NetworkAddressUrlDataType"/> value.
    /// </summary>
    /// <param name="resourceAddress">Object to assign to.</param>
    /// <param name="networkAddressUrlDataType">Object to assign from.</param>
    /// <returns>
    /// <b>This</b> object that has been new values assigned.
    /// </returns>
    [NotNull]
    public static ResourceAddress AssignFrom([NotNull] this ResourceAddress resourceAddress,
        [NotNull] NetworkAddressUrlDataType networkAddressUrlDataType)
    {
        // The cast selects the NetworkAddressDataType overload, which sets the interface name
        // first.
        resourceAddress.AssignFrom((NetworkAddressDataType) networkAddressUrlDataType);
        // A new descriptor replaces any existing one; a null URL becomes an empty string.
        resourceAddress.ResourceDescriptor = new ResourceDescriptor
        {
            UrlString = networkAddressUrlDataType.Url ?? string.Empty
        };
        return resourceAddress;
    }

    #endregion
}
