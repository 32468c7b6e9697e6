using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace BriviNex.BaseLib.Net.NetworkInformation;

/// <summary>
/// Utilities providing easy access to <see cref="NetworkInterface"/> class' functionality.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class NetworkInterfaceUtilities
{
    /// <summary>
    /// Safely returns an array of all the names of network interfaces.
    /// </summary>
    /// <returns>Array of network interface names, or an empty array if an exceptional condition was raised.</returns>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1024:Use properties where appropriate",
        Justification = "Allocations each time.")]
    [JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemNotNull]
    public static string[] SafeGetAllNetworkInterfaceNames()
    {
        // Never null: a listing failure gives an empty array, so failure looks the same as having
        // no interfaces.
        var networkInterfaces = SafeGetAllNetworkInterfaces();
        // Null names become empty strings, keeping one entry per interface in the same order.
        return networkInterfaces.Select(@interface => @interface.Name ?? "").ToArray();
    }

    /// <summary>
    /// Safely returns an array of all network interfaces.
    /// </summary>
    /// <returns>
    /// Reference to the network interface array, or an empty array if an exceptional condition was raised.
    /// </returns>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1024:Use properties where appropriate",
        Justification = "Allocations each time.")]
    [JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemNotNull]
    public static NetworkInterface[] SafeGetAllNetworkInterfaces()
    {
        try
        {
            // Only NetworkInformationException is mapped to an empty array; other exceptions
            // propagate.
            return NetworkInterface.GetAllNetworkInterfaces();
        }
        catch (NetworkInformationException)
        {
            return Array.Empty<NetworkInterface>();
        }
    }
} // NetworkInterfaceUtilities
