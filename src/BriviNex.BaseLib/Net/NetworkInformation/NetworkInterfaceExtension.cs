using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace BriviNex.BaseLib.Net.NetworkInformation;

/// <summary>
/// Extension methods for <see cref="NetworkInterface"/>.
/// </summary>
/// <seealso cref="NetworkInterface"/>
[System.Runtime.InteropServices.ComVisible(false)]
public static class NetworkInterfaceExtension
{
    /// <summary>
    /// Finds the first IP unicast address of a given address family.
    /// </summary>
    /// <param name="networkInterface">Network interface to inspect.</param>
    /// <param name="addressFamily">Address family of the IP unicast address to look for.</param>
    /// <returns>IP unicast address of the given family, or <c>null</c> if not found.</returns>
    [JetBrains.Annotations.CanBeNull]
    public static IPAddress? FindFirstIPUnicastAddress(
        [JetBrains.Annotations.NotNull] this NetworkInterface networkInterface,
        AddressFamily addressFamily)
    {
        // Argument check
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(networkInterface);

        // Empty rather than null when the interface has no IP properties.
        var addresses = networkInterface.GetIPUnicastAddresses(); // List of all IP addresses of the interface

        // AddressFamily.Unspecified acts as a wildcard and returns the first address of any
        // family; the order is that of the interface's unicast list.
        return addresses.FirstOrDefault(a => addressFamily == AddressFamily.Unspecified || a.AddressFamily == addressFamily);
    }

    /// <summary>
    /// Gets the DNS suffix for a network interface.
    /// </summary>
    /// <param name="networkInterface">Network interface to inspect.</param>
    /// <returns>The DNS suffix for a network interface, or an empty string if not available.</returns>
    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    public static string GetDnsSuffix([JetBrains.Annotations.NotNull] this NetworkInterface networkInterface)
    {
        // Argument check
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(networkInterface);

        // A missing properties object and a missing suffix both become an empty string, so callers
        // never receive null.
        return networkInterface.GetIPProperties()?.DnsSuffix ?? string.Empty;
    }

    /// <summary>
    /// Gets the index of the network interface.
    /// </summary>
    /// <param name="networkInterface">Network interface to inspect.</param>
    /// <returns>The index of the network interface, or 0 if not available.</returns>
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    public static int GetIndex([JetBrains.Annotations.NotNull] this NetworkInterface networkInterface)
    {
        // Argument check
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(networkInterface);

        // 0 stands for every missing value in this method.
        var ipInterfaceProperties = networkInterface.GetIPProperties();
        if (ipInterfaceProperties is null)
            return 0;

        // IPv4 is checked first, so a dual-stack interface reports its IPv4 index. The IPv6 index
        // is used only when IPv4 is not supported, and 0 when neither is.
        if (networkInterface.Supports(NetworkInterfaceComponent.IPv4))
            return ipInterfaceProperties.GetIPv4Properties()?.Index ?? 0;
        if (networkInterface.Supports(NetworkInterfaceComponent.IPv6))
            return ipInterfaceProperties.GetIPv6Properties()?.Index ?? 0;
        return 0;
    }

    /// <summary>
    /// Returns all IP addresses of a given network interface.
    /// </summary>
    /// <param name="networkInterface">Network interface to inspect.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1024:Use properties where appropriate",
        Justification = "Allocations each time.")]
    [JetBrains.Annotations.ItemNotNull]
    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    public static IEnumerable<IPAddress> GetIPUnicastAddresses(
        [JetBrains.Annotations.NotNull] this NetworkInterface networkInterface)
    {
        // Argument check
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(networkInterface);

        // Select is lazy, so the addresses are read when the result is enumerated. A null at
        // either level yields an empty array.
        var addresses = networkInterface.GetIPProperties()?.UnicastAddresses?.Select(information => information.Address);
        return addresses ?? Array.Empty<IPAddress>();
    }

} // NetworkInterfaceExtension
