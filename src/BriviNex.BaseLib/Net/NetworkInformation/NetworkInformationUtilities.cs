using System.Net;
using System.Net.NetworkInformation;

namespace BriviNex.BaseLib.Net.NetworkInformation;

/// <summary>
/// Utilities providing easy access to <see cref="NetworkInterface"/> class' functionality.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class NetworkInformationUtilities
{
    /// <summary>
    /// Returns all DNS suffixes for all interfaces on this computer.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1024:Use properties where appropriate",
        Justification = "Allocations each time.")]
    [JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemNotNull]
    [BriviNex.BaseLib.Annotations.Throws(typeof(NetworkInformationException))]
    public static IEnumerable<string> GetAllDnsSuffixes()
    {
        // The interface list is fetched eagerly so that a NetworkInformationException is thrown by
        // this call, not later during enumeration; only the per-interface mapping is deferred.
        var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
        return Iterator();

        // Inner, local function
        IEnumerable<string> Iterator()
        {
            // One entry per interface, in interface order. An interface without a suffix yields an
            // empty string, and duplicates are kept.
            return networkInterfaces.Select(@interface => @interface.GetDnsSuffix());
        }
    }

    /// <summary>
    /// Returns all IP addresses on this computer.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1024:Use properties where appropriate",
        Justification = "Allocations each time.")]
    [JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemNotNull]
    [BriviNex.BaseLib.Annotations.Throws(typeof(NetworkInformationException))]
    public static IEnumerable<IPAddress> GetAllIPUnicastAddresses()
    {
        // Fetched eagerly for the same reason: the listing failure surfaces here, while the
        // per-interface reads happen when the result is enumerated.
        var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
        return Iterator();

        // Inner, local function
        IEnumerable<IPAddress> Iterator()
        {
            // Flattens all interfaces' addresses in order. An interface without IP properties
            // contributes nothing, and duplicates are kept.
            return networkInterfaces.SelectMany(@interface => @interface.GetIPUnicastAddresses());
        }
    }

    /// <summary>
    /// Resolves an interface name to an interface index.
    /// </summary>
    /// <param name="interfaceName">Interface name to resolve.</param>
    /// <returns>Interface index, or <c>-1</c> if not found.</returns>
    [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(NetworkInformationException))]
    public static int ResolveInterfaceName(
        [JetBrains.Annotations.NotNull] string interfaceName)
    {
        // Argument check
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(interfaceName);

        // Takes a fresh interface snapshot on every call, so a listing failure surfaces as
        // NetworkInformationException.
        return ResolveInterfaceName(NetworkInterface.GetAllNetworkInterfaces(), interfaceName);
    }

    /// <summary>
    /// Resolves an interface name to an interface index.
    /// </summary>
    /// <param name="networkInterfaces">Collection of network intefaces to use for the name resolution.</param>
    /// <param name="interfaceName">Interface name to resolve.</param>
    /// <returns>Interface index, or <c>-1</c> if not found.</returns>
    [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public static int ResolveInterfaceName(
        [JetBrains.Annotations.NotNull] IEnumerable<NetworkInterface> networkInterfaces,
        [JetBrains.Annotations.NotNull] string interfaceName)
    {
        // Argument check
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(networkInterfaces);
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(interfaceName);

        // Iterate through all network interfaces
        foreach (var @interface in networkInterfaces)
        {
            // A null name is treated as empty, so it can only match an empty interfaceName.
            var name = @interface.Name ?? string.Empty;
            // Matching is ordinal and case-insensitive, and the first match wins. GetIndex returns
            // 0 when no index is available, so a found interface can yield 0, which differs from
            // -1 for not found.
            if (name.Equals(interfaceName, StringComparison.OrdinalIgnoreCase))
                return @interface.GetIndex();
        }

        // Not found
        return -1;
    }

    /// <summary>
    /// Safely finds all network interfaces satisfying a given condition.
    /// </summary>
    /// <param name="predicate">Predicate giving the condition.</param>
    /// <returns>A list of network interfaces satisfying the given condition, or <c>null</c> if there is an
    /// exceptional condition.</returns>
    [JetBrains.Annotations.CanBeNull, JetBrains.Annotations.ItemNotNull]
    [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public static IReadOnlyList<NetworkInterface>? SafeFindAllNetworkInterfaces(
        [JetBrains.Annotations.NotNull] Predicate<NetworkInterface> predicate)
    {
        // Argument check
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(predicate);

        // A listing failure collapses to null. An empty list still means success with no matching
        // interface.
        return TryFindAllNetworkInterfaces(predicate, out var networkInterfaceList) == null ? networkInterfaceList : null;
    }

    /// <summary>
    /// Safely returns all DNS suffixes of all network interfaces on this computer.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1024:Use properties where appropriate",
        Justification = "Allocations each time.")]
    [JetBrains.Annotations.CanBeNull]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    public static IEnumerable<string>? SafeGetAllDnsSuffixes()
    {
        // Only the interface listing runs inside the guarded call; the per-interface suffix
        // lookups run later, when the caller enumerates the result.
        return TryGetAllDnsSuffixes(out var dnsSuffixes) == null ? dnsSuffixes : null;
    }

    /// <summary>
    /// Safely returns all IP addresses of all network interfaces on this computer.
    /// </summary>
    /// <returns>An enumerable of IP address objects, or <c>null</c> if there is an exceptional condition.</returns>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1024:Use properties where appropriate",
        Justification = "Allocations each time.")]
    [JetBrains.Annotations.CanBeNull]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    public static IEnumerable<IPAddress>? SafeGetAllIPUnicastAddresses()
    {
        // As above, only the listing is guarded; the address reads happen during the caller's
        // enumeration.
        return TryGetAllIPUnicastAddresses(out var unicastIPAddresses) == null ? unicastIPAddresses : null;
    }

    /// <summary>
    /// Tries to find all network interfaces satisfying a given condition.
    /// </summary>
    /// <param name="predicate">Predicate giving the condition.</param>
    /// <param name="networkInterfaceList">Parameter to receive a list of network interfaces
    ///    satisfying the given condition on success.</param>
    /// <returns>If the operation succeeds, returns <c>null</c>; otherwise returns an exception object.</returns>
    [JetBrains.Annotations.CanBeNull]
    [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public static Exception? TryFindAllNetworkInterfaces(
        [JetBrains.Annotations.NotNull] Predicate<NetworkInterface> predicate,
        [JetBrains.Annotations.CanBeNull, JetBrains.Annotations.ItemNotNull]
        out IReadOnlyList<NetworkInterface>? networkInterfaceList)
    {
        // Argument check
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(predicate);

        // Stays null whenever an exception is returned.
        networkInterfaceList = null;
        try
        {
            var interfaces = NetworkInterface.GetAllNetworkInterfaces();
            // ToList runs the predicate inside the try, but only NetworkInformationException is
            // caught, so an exception thrown by the predicate propagates. The lambda adapts
            // Predicate to the Func that Where expects.
            networkInterfaceList = interfaces.Where(@interface => predicate(@interface)).ToList();
            return null; // OK
        }
        catch (NetworkInformationException ex)
        {
            return ex;
        }
    }

    /// <summary>
    /// Tries to find a network interface satisfying a given condition.
    /// </summary>
    /// <param name="predicate">Predicate giving the condition.</param>
    /// <param name="networkInterface">Parameter to receive a network interface satisfying the given condition
    /// on success.</param>
    /// <returns>If the operation succeeds, returns <c>null</c>; otherwise returns an exception object.</returns>
    [JetBrains.Annotations.CanBeNull]
    [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public static Exception? TryFindNetworkInterface(
        [JetBrains.Annotations.NotNull] Predicate<NetworkInterface> predicate,
        [JetBrains.Annotations.CanBeNull] out NetworkInterface? networkInterface)
    {
        // Argument check
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(predicate);

        networkInterface = null;
        try
        {
            var interfaces = NetworkInterface.GetAllNetworkInterfaces();
            // A null out value with a null return means the listing succeeded but nothing matched,
            // so callers must check both.
            networkInterface = interfaces.FirstOrDefault(@interface => predicate(@interface));
            return null; // OK
        }
        catch (NetworkInformationException ex)
        {
            return ex;
        }
    }

    /// <summary>
    /// Tries to get all DNS suffixes for all interfaces on this computer.
    /// </summary>
    /// <param name="dnsSuffixes">List containing the result on success.</param>
    /// <returns>If the operation succeeds, returns <c>null</c>; otherwise returns an exception object.</returns>
    [JetBrains.Annotations.CanBeNull]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    public static Exception? TryGetAllDnsSuffixes(
        [JetBrains.Annotations.CanBeNull, JetBrains.Annotations.ItemNotNull]
        out IEnumerable<string>? dnsSuffixes)
    {
        dnsSuffixes = null;
        try
        {
            // GetAllDnsSuffixes throws only from its eager interface listing, which is why this
            // try can catch the failure.
            dnsSuffixes = GetAllDnsSuffixes();
            return null; // OK
        }
        catch (NetworkInformationException ex)
        {
            return ex;
        }
    }

    /// <summary>
    /// Tries to collect all IP addresses on this computer.
    /// </summary>
    /// <param name="unicastIPAddresses">Collection containing the result on success.</param>
    /// <returns>If the operation succeeds, returns <c>null</c>; otherwise returns an exception object.</returns>
    [JetBrains.Annotations.CanBeNull]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    public static Exception? TryGetAllIPUnicastAddresses(
        [JetBrains.Annotations.CanBeNull, JetBrains.Annotations.ItemNotNull]
        out IEnumerable<IPAddress>? unicastIPAddresses)
    {
        unicastIPAddresses = null;
        try
        {
            // Same as above: the listing failure is thrown here, and the addresses are read later
            // during enumeration.
            unicastIPAddresses = GetAllIPUnicastAddresses();
            return null; // OK
        }
        catch (NetworkInformationException ex)
        {
            return ex;
        }
    }

    /// <summary>
    /// Resolves an interface name to an interface index.
    /// </summary>
    /// <param name="interfaceName">Interface name to resolve.</param>
    /// <param name="interfaceIndex">Parameter to receive the interface index on success.</param>
    /// <returns>If the operation succeeds, returns <c>null</c>; otherwise returns an exception object.</returns>
    [JetBrains.Annotations.CanBeNull]
    [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public static Exception? TryResolveInterfaceName(
        [JetBrains.Annotations.NotNull] string interfaceName,
        out int interfaceIndex)
    {
        // Argument check
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(interfaceName);

        // -1 is both the value left on failure and the not-found result, so a null return with -1
        // means the name was not found.
        interfaceIndex = -1;
        try
        {
            // ArgumentNullException is not caught here; interfaceName has already been checked.
            interfaceIndex = ResolveInterfaceName(interfaceName);
            return null; // OK
        }
        catch (NetworkInformationException ex)
        {
            return ex;
        }
    }
} // NetworkInformationUtilities
