using System.Net.NetworkInformation;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Networking.ValueDomains;
using SysPing = System.Net.NetworkInformation.Ping;
using SysPingReply = System.Net.NetworkInformation.PingReply;

namespace BriviNex.BaseLib.Net.NetworkInformation;

/// <summary>
/// Utilities providing easy access to <see cref="System.Net.NetworkInformation.Ping"/> class' functionality.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class PingUtilities
{
    /// <summary>
    /// Ping "mini-application" with informational or error dialogs upon completion.
    /// </summary>
    /// <param name="interactionProvider">Interaction provider to use.</param>
    /// <param name="serviceProvider">Service provider to use.</param>
    /// <param name="hostNameOrAddress">The host name or IP address to send an ICMP echo requests to.</param>
    /// <param name="reportSuccess">If true, report both success and failure; if false, then only report failure.</param>
    /// <returns>Returns true if the ping was successful, false otherwise.</returns>
    /// <remarks>
    /// Not <c>struct</c>-args-based as it is a helper that calls many functions which take
    /// nothing but an interaction provider.
    /// </remarks>
    public static bool PingTest(
        [NotNull] IInteractionProvider interactionProvider,
        [NotNull] IServiceProvider serviceProvider,
        [NotNull][BriviNex.BaseLib.Annotations.ValueDomain(typeof(DnsComputerNameValueDomain))] string hostNameOrAddress, bool reportSuccess)
    {
        // Argument checks
        Always.RequiresNotNull(interactionProvider);
        Always.RequiresNotNull(serviceProvider);
        // The empty check comes after the null check, so each case gets its own failure.
        Always.RequiresNotNull(hostNameOrAddress);
        // Empty input is rejected here, before Send repeats the same check.
        Always.Requires(!string.IsNullOrEmpty(hostNameOrAddress), "Host name or address must not be an empty string.");

        // Send a ping; on error, report an error and end.
        SysPingReply pingReply;
        try
        {
            // Only NotSupportedException and PingException are reported to the user; anything else
            // propagates.
            pingReply = Send(hostNameOrAddress);
        }
        catch (NotSupportedException ex)
        {
            interactionProvider.Fault(serviceProvider, "Ping Test Error", ex);
            return false;
        }
        catch (PingException ex)
        {
            // The wrapped cause is shown when present, otherwise the PingException itself.
            var innerException = ex.InnerException ?? ex;
            interactionProvider.Fault(serviceProvider, "Ping Test Error", innerException);
            return false;
        }

        // Pinging successfully sent, but maybe failed, or is not to be reported.
        if (pingReply.Status != IPStatus.Success)
        {
            // A reply that arrived with a non-success status, such as a timeout, is reported
            // whatever reportSuccess is.
            interactionProvider.Fault(serviceProvider,
                "Ping Test Failure",
                $"The ICMP echo request to \"{hostNameOrAddress}\" failed.\r\nReason: {pingReply.Status}.");
            return false;
        }

        // reportSuccess affects only this message, because failures have already been reported
        // above.
        if (reportSuccess)
            interactionProvider.Message(serviceProvider,
                "Ping Test Success",
                $"The ICMP echo request succeeded, reply from {pingReply.Address}.\r\nRoundtrip time: {pingReply.RoundtripTime} milliseconds.");

        return true;
    } // PingTest

    /// <summary>
    /// Sends an Internet Control Message Protocol (ICMP) echo message to a host.
    /// </summary>
    /// <param name="hostNameOrAddress">The host name or IP address to send an ICMP echo requests to.</param>
    [NotNull]
    public static SysPingReply Send([NotNull][BriviNex.BaseLib.Annotations.ValueDomain(typeof(DnsComputerNameValueDomain))] string hostNameOrAddress)
    {
        // Argument check
        Always.RequiresNotNull(hostNameOrAddress);
        // Repeated here for callers that use Send directly.
        Always.Requires(!string.IsNullOrEmpty(hostNameOrAddress), "Host name or address must not be an empty string.");

        // Body
        using var ping = new SysPing();

        // Synchronous: the caller blocks until a reply arrives or the overload's timeout expires.
        // The Ping is disposed when the method returns.
        return ping.Send(hostNameOrAddress);
    }
} // PingUtilities
