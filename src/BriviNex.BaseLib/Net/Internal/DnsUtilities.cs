using System;
using System.Net;
using System.Net.Sockets;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using SysDns = System.Net.Dns;

namespace BriviNex.BaseLib.Net.Internal;

/// <summary>
/// Utilities providing easy access to <see cref="T:System.Net.Dns" /> class' functionality.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class DnsUtilities
{
    /// <summary>
    /// Gets the host information for a specified host name or address.
    /// </summary>
    /// <param name="hostNameOrAddress">Host name or address to resolve.</param>
    /// <returns>IP host information, or <c>null</c> if not found.</returns>
    [CanBeNull]
    [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public static IPHostEntry? SafeGetHostEntry(
        [NotNull] string hostNameOrAddress)
    {
        // Argument check
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(hostNameOrAddress);
        // 255 matches the length limit on DNS names; longer input fails this precondition instead
        // of reaching the resolver.
        BriviNex.BaseLib.Diagnostics.Always.Requires(hostNameOrAddress.Length <= 255, "hostNameOrAddress.Length");

        // A null return from TryGetHostEntry means success, so the out value is passed on; any
        // caught lookup failure becomes null and the exception is dropped.
        return TryGetHostEntry(hostNameOrAddress, out var ipHostEntry) == null ? ipHostEntry : null;
    }

    /// <summary>
    /// Gets the DNS host name of the local computer.
    /// </summary>
    /// <returns>A string containing the host name, or <c>null</c>.</returns>
    [CanBeNull]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    public static string? SafeGetHostName()
    {
        // Same convention: a null exception means success, and a SocketException yields a null
        // host name.
        return TryGetHostName(out var hostname) == null ? hostname : null;
    }

    /// <summary>
    /// Gets the host information for a specified host name or address.
    /// </summary>
    /// <param name="hostNameOrAddress">Host name or address to resolve.</param>
    /// <param name="ipHostEntry">Parameter to receive a newly allocated <see cref="IPHostEntry"/>
    ///    instance on success.</param>
    /// <returns>If succeeds, <c>null</c>, otherwise an exception.</returns>
    [CanBeNull]
    [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    public static Exception? TryGetHostEntry(
        [NotNull] string hostNameOrAddress, [CanBeNull] out IPHostEntry? ipHostEntry)
    {
        // Argument check
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(hostNameOrAddress);
        BriviNex.BaseLib.Diagnostics.Always.Requires(hostNameOrAddress.Length <= 255, "hostNameOrAddress.Length");

        // Cleared first so the out value is null on every failure path.
        ipHostEntry = null;
        try
        {
            // Only ArgumentException and SocketException are turned into return values; any other
            // exception propagates to the caller.
            ipHostEntry = SysDns.GetHostEntry(hostNameOrAddress);
        }
        catch (ArgumentException ex)
        {
            return ex;
        }
        catch (SocketException ex)
        {
            // The queried name is attached to the exception so the failing input is visible
            // wherever the exception is later reported.
            ex.AddDetail("The host name or IP address to resolve was \"" + hostNameOrAddress + "\".");
            return ex;
        }

        return null;
    }

    /// <summary>
    /// Tries to get the DNS host name of the local computer.
    /// </summary>
    /// <param name="hostname">Parameter to receive a newly allocated <see cref="string"/>
    ///    instance on success.</param>
    /// <returns>If succeeds, <c>null</c>, otherwise an exception.</returns>
    [CanBeNull]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    public static Exception? TryGetHostName(
        [CanBeNull] out string? hostname)
    {
        // Cleared first so the out value is null when the call fails.
        hostname = null;
        try
        {
            hostname = SysDns.GetHostName();
        }
        catch (SocketException ex)
        {
            return ex;
        }

        return null;
    }
} // DnsUtilities
