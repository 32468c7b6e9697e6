using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Globalization;
using BriviNex.BaseLib.Net.NetworkInformation;

// Disable XML Doc Comment warnings
#pragma warning disable 1591

namespace BriviNex.BaseLib.Forms
{

/// <summary>
/// Contains a set of versatile utility functions which utilize the &quot;message box&quot; methodology to
/// report problems to the user and provide simple user interfacing.
/// </summary>
[ComVisible(false)]
public static class Utilities
{

#region Public class methods.

/// <summary>
/// Tests the &quot;pingability&quot; of the specified host and reports an error if not successful.
/// </summary>
/// <param name="hostNameOrAddress">Host name or address to test.</param>
/// <param name="reportSuccess">Determines whether success is reported to the user.</param>
/// <returns>
/// <b>true</b> (<b>True</b> in Visual Basic) if the host was successfully &quot;pinged&quot;;
/// <b>false</b> (<b>False</b> in Visual Basic) if the test failed.
/// </returns>
public static bool PingTest([NotNull] string hostNameOrAddress, bool reportSuccess)
{
    // Empty is rejected separately. The non-null test in the next check is always true at that
    // point.
    if (hostNameOrAddress == null)
        throw new ArgumentNullException("hostNameOrAddress");
    if ((hostNameOrAddress != null) && String.IsNullOrEmpty(hostNameOrAddress))
        throw new ArgumentException("Host name or address must not be an empty string.", "hostNameOrAddress");

    // Perform
    System.Net.NetworkInformation.PingReply pingReply;
    try
    {
        // Only NotSupportedException and PingException are caught and shown. Any other exception
        // reaches the caller.
        pingReply = PingUtilities.Send(hostNameOrAddress);
    }
    catch (NotSupportedException exception)
    {
        ExceptionBox.Show(exception);
        return false;
    }
    catch (System.Net.NetworkInformation.PingException exception)
    {
        ExceptionBox.Show(exception);
        return false;
    }

    // Report
    if (pingReply.Status != System.Net.NetworkInformation.IPStatus.Success)
    {
        // A reply that is not Success, such as a timeout, is reported with its status and counts
        // as failure without throwing.
        RtlAwareMessageBox.Show(String.Format(CultureInfo.CurrentCulture, Resource1.Utilities_PingTest_FailureTextFormat, hostNameOrAddress, pingReply.Status),
            Resource1.Utilities_PingTest_FailureCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
    }

    if (reportSuccess)
    {
        // The address shown is the one that replied, which may differ from the name given, and
        // RoundtripTime is in milliseconds.
        RtlAwareMessageBox.Show(String.Format(CultureInfo.CurrentCulture, Resource1.Utilities_PingTest_SuccessTextFormat, pingReply.Address, pingReply.RoundtripTime),
            Resource1.Utilities_PingTest_SuccessCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    // Success
    return true;
}

/// <summary>
/// Tests the possibility to perform a TCP connect to the specified host as a simple connectivity test.
/// </summary>
/// <param name="hostName">Host name to test.</param>
/// <param name="port">TCP port to test at.</param>
/// <param name="reportSuccess">Determines whether success is reported to the user.</param>
/// <returns>
/// <b>true</b> (<b>True</b> in Visual Basic) if connection to the host was successful;
/// <b>false</b> (<b>False</b> in Visual Basic) if the test failed.
/// </returns>
public static bool TcpConnectTest([NotNull] string hostName, int port, bool reportSuccess)
{
    if (hostName == null)
        throw new ArgumentNullException("hostName");
    // The valid range is 0 to 65535. Note that port 0 passes this check.
    if ((port < System.Net.IPEndPoint.MinPort) || (port > System.Net.IPEndPoint.MaxPort))
        throw new ArgumentOutOfRangeException();

    // Perform
    long millisecondsElapsed;
    try
    {
        var stopwatch = new System.Diagnostics.Stopwatch();
        stopwatch.Start();
        // The connection is opened and closed at once, since only success matters. The timing
        // includes name resolution as well as the TCP handshake.
        using (new System.Net.Sockets.TcpClient(hostName, port))
        {
        }
        stopwatch.Stop();
        millisecondsElapsed = stopwatch.ElapsedMilliseconds;
    }
    catch (System.Net.Sockets.SocketException exception)
    {
        // Only SocketException is shown to the user. Other failures, such as an empty host name,
        // propagate to the caller.
        ExceptionBox.Show(exception);
        return false;
    }

    // Report
    if (reportSuccess)
    {
        RtlAwareMessageBox.Show(String.Format(CultureInfo.CurrentCulture, Resource1.Utilities_TcpConnectTest_SuccessTextFormat,
            millisecondsElapsed), Resource1.Utilities_TcpConnectTest_SuccessCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    // Success
    return true;
}


#endregion

}

}
