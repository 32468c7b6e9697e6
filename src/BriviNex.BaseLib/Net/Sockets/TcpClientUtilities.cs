using System.Diagnostics;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Networking.ValueDomains;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Net.Sockets;

/// <summary>
/// Utilities for <b>TcpClient</b>.
/// </summary>
[ComVisible(false)]
[PublicAPI]
public static class TcpClientUtilities
{
    ///  <summary>
    /// Indicates that the <b>Host</b> property does not contain a <b>String</b> representation of any host name or address.
    /// The value that has this meaning is -2.
    /// </summary>
    public const int InvalidHostTestResult = -2;

    ///  <summary>
    /// Indicates that the <b>Port</b> property does not contain a non-negative value.
    /// The value that has this meaning is -3.
    /// </summary>
    public const int InvalidPortTestResult = -3;

    /// <summary>
    /// Indicates a test result that denotes that a <see cref="TcpClient"/> can be successfully created.
    /// The value that has this meaning is 0.
    /// </summary>
    public const int SuccessTestResult = 0;

    /// <summary>
    /// Indicates that a timeout has occurred.
    /// The value that has this meaning is -1.
    /// </summary>
    public const int TimeoutTestResult = -1;

    /// <summary>
    /// Checks whether a TCP client can be created to a specified resource.
    /// </summary>
    /// <param name="resourceDescriptor">Resource descriptor.</param>
    /// <returns>True if the resource can be reached, false otherwise.</returns>
    public static bool CanCreate([NotNull] ResourceDescriptor resourceDescriptor)
    {
        Always.RequiresNotNull(resourceDescriptor);

        // -1 is the infinite-timeout value, so this overload can block for as long as the
        // connection attempt itself takes.
        return CanCreate(resourceDescriptor, -1);
    }

    /// <summary>
    /// Checks whether a TCP client can be created to a specified resource.
    /// </summary>
    /// <param name="resourceDescriptor">Resource descriptor.</param>
    /// <param name="millisecondsTimeout">
    /// The TCP connection will be considered unreachable after this number of milliseconds.
    /// A value of -1 denotes infinite timeout.
    /// </param>
    /// <returns>True if the resource can be reached, false otherwise.</returns>
    public static bool CanCreate([NotNull] ResourceDescriptor resourceDescriptor, int millisecondsTimeout)
    {
        Always.RequiresNotNull(resourceDescriptor);
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        // Every nonzero code counts as unreachable, including the timeout and the invalid host and
        // port results, so the reason is lost here.
        return TestCreate(resourceDescriptor, millisecondsTimeout) == SuccessTestResult;
    }

    /// <summary>
    /// Checks whether a TCP client can be created to a specified host and port.
    /// </summary>
    /// <param name="hostName">Host name.</param>
    /// <param name="port">Port.</param>
    /// <returns>True if the host and port can be reached, false otherwise.</returns>
    public static bool CanCreate (
        [NotNull][ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName, int port)
    {
        Always.RequiresNotNull(hostName);
        Always.Requires<ArgumentOutOfRangeException>(port >= 0 && port <= 65535, nameof(port));

        // Passing -1 sends the call down the direct path, with no task and no timeout.
        return CanCreate(hostName, port, -1);
    }

    /// <summary>
    /// Checks whether a TCP client can be created to a specified host and port.
    /// </summary>
    /// <param name="hostName">Host name.</param>
    /// <param name="port">Port.</param>
    /// <param name="millisecondsTimeout">
    /// The TCP connection will be considered unreachable after this number of milliseconds.
    /// A value of -1 denotes infinite timeout.
    /// </param>
    /// <returns>True if the host and port can be reached, false otherwise.</returns>
    public static bool CanCreate (
        [NotNull][ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName, int port, int millisecondsTimeout)
    {
        Always.RequiresNotNull(hostName);
        Always.Requires<ArgumentOutOfRangeException>(port >= 0 && port <= 65535, nameof(port));
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        return TestCreate(hostName, port, millisecondsTimeout) == SuccessTestResult;
    }

    /// <summary>
    /// Tests whether a TCP connection can be created.
    /// </summary>
    /// <param name="interactionProvider">Interaction provider used for reporting the results.</param>
    /// <param name="serviceProvider">Service provider used for accessing services for reporting the results.</param>
    /// <param name="hostName">Host name.</param>
    /// <param name="port">Port.</param>
    /// <param name="reportSuccess">Whether to report success or not.</param>
    /// <returns>True if a connection can be established, false otherwise.</returns>
    public static bool TcpConnectTest([NotNull] IInteractionProvider interactionProvider,
        [NotNull] IServiceProvider serviceProvider,
        [NotNull][ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName, int port, bool reportSuccess)
    {
        Always.RequiresNotNull(interactionProvider);
        Always.RequiresNotNull(serviceProvider);
        Always.RequiresNotNull(hostName);
        Always.Requires<ArgumentOutOfRangeException>(port >= 0 && port <= 65535, nameof(port));

        // The stopwatch times only the connection attempt. It starts after validation and stops
        // before any reporting, so user interaction is not counted.
        var stopwatch = new Stopwatch();
        stopwatch.Start();
        var result = TestCreate(hostName, port);
        stopwatch.Stop();
        var timeElapsedMilliseconds = stopwatch.ElapsedMilliseconds;

        // Only positive values are socket error codes worth reporting as faults. This overload has
        // no timeout, so it never produces the negative special values.
        if (result > 0) // All negative result values are special values
        {
            // The positive result is rebuilt into a SocketException, so the fault report carries
            // the platform's error text for that code.
            var exception = new SocketException(result).SetErrorId("BriviNex.{3E9C059C}");
            interactionProvider.Fault(serviceProvider, title: "TCP Connect Test Socket Error",
                error: exception);
            return false;
        }

        if (reportSuccess)
        {
            interactionProvider.Message(serviceProvider, title: "TCP Connect Test Success",
                text: $"Successfully made a TCP connection to \"{hostName}:{port}\".\r\nTime taken: {timeElapsedMilliseconds} milliseconds.");
        }

        return true;
    }

    /// <summary>
    /// Tests whether a TCP client can be created to a specified resource. Returns a number indicating a result.
    /// </summary>
    /// <param name="resourceDescriptor">Resource descriptor.</param>
    /// <returns>
    /// 0 if the object was successfully created. -1 if the object could not be created in a specified time.
    /// Positive value is a <see cref="System.Net.Sockets.SocketException.SocketErrorCode"/> of a raised
    /// <see cref="SocketException"/>. Negative value is an error code for a special condition.
    /// </returns>
    public static int TestCreate([NotNull] ResourceDescriptor resourceDescriptor)
    {
        Always.RequiresNotNull(resourceDescriptor);

        return TestCreate(resourceDescriptor, -1);
    }

    /// <summary>
    /// Tests whether a TCP client can be created to a specified resource. Returns a number indicating a result.
    /// </summary>
    /// <param name="resourceDescriptor">Resource descriptor.</param>
    /// <param name="millisecondsTimeout">
    /// The test will be timed out after this number of milliseconds.
    /// A value of -1 denotes infinite timeout.
    /// </param>
    /// <returns>
    /// 0 if the TCP connection was successfully created. -1 if the object could not be created in a specified time.
    /// Positive value is a <see cref="System.Net.Sockets.SocketException.SocketErrorCode"/> of a raised
    /// <see cref="SocketException"/>. Negative value is an error code for a special condition.
    /// </returns>
    public static int TestCreate([NotNull] ResourceDescriptor resourceDescriptor, int millisecondsTimeout)
    {
        Always.RequiresNotNull(resourceDescriptor);
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        // A null host or a negative port gives a special negative code instead of an exception.
        // Callers must therefore treat negative results as distinct from socket errors.
        var hostName = resourceDescriptor.Host;
        if (hostName is null)
            return InvalidHostTestResult;
        var port = resourceDescriptor.Port;
        // The upper bound of 65535 is not checked here. A larger port reaches the next overload,
        // whose precondition rejects it.
        if (port < 0)
            return InvalidPortTestResult;

        return TestCreate(hostName, port, millisecondsTimeout);
    }

    /// <summary>
    /// Tests whether a TCP client can be created to a specified host and port. Returns a number indicating a result.
    /// </summary>
    /// <param name="hostName">Host name.</param>
    /// <param name="port">Port.</param>
    /// <returns>
    /// 0 if the object was successfully created. -1 if the object could not be created in a specified time.
    /// Positive value is a <see cref="System.Net.Sockets.SocketException.SocketErrorCode"/> of a raised
    /// <see cref="SocketException"/>. Negative value is an error code for a special condition.
    /// </returns>
    public static int TestCreate (
        [NotNull][ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName, int port)
    {
        Always.RequiresNotNull(hostName);
        Always.Requires<ArgumentOutOfRangeException>(port >= 0 && port <= 65535, nameof(port));

        var exception = TryNew(hostName, port, out var tcpClient);
        // The client is only a probe. It is disposed straight away whether or not the connection
        // succeeded, so no socket outlives the test.
        tcpClient?.Dispose();
        if (exception is not null)
            return (int)exception.SocketErrorCode;

        return SuccessTestResult;
    }

    /// <summary>
    /// Tests whether a TCP client can be created to a specified host and port. Returns a number indicating a result.
    /// </summary>
    /// <param name="hostName">Host name.</param>
    /// <param name="port">Port.</param>
    /// <param name="millisecondsTimeout">
    /// The test will be timed out after this number of milliseconds.
    /// A value of -1 denotes infinite timeout.
    /// </param>
    /// <returns>
    /// 0 if the object was successfully created. -1 if the object could not be created in a specified time.
    /// Positive value is a <see cref="System.Net.Sockets.SocketException.SocketErrorCode"/> of a raised
    /// <see cref="SocketException"/>. Negative value is an error code for a special condition.
    /// </returns>
    public static int TestCreate (
        [NotNull][ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName, int port, int millisecondsTimeout)
    {
        Always.RequiresNotNull(hostName);
        Always.Requires<ArgumentOutOfRangeException>(port >= 0 && port <= 65535, nameof(port));
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        var result = SuccessTestResult;
        // If infinite timeout is requested, simply do a direct call without task
        if (millisecondsTimeout == -1)
        {
            // The direct call avoids a thread-pool task when no timeout has to be detected.
            result = TestCreate(hostName, port);
        }
        else  // As we must detect a timeout, use task
        {
            // The lambda writes into the captured local, so the result is read only after Wait
            // returns true.
            var task = new Task(() => result = TestCreate(hostName, port));
            task.Start();
            // When the wait times out, the task keeps running in the background and is not
            // disposed. Its later write to result is ignored.
            if (!task.Wait(millisecondsTimeout))
            {
                // Timeout
                return TimeoutTestResult;
            }
            task.Dispose();
        }

        return result;
    }

    /// <summary>
    /// Tries to create a new instance of a <b>TcpClient</b>.
    /// </summary>
    /// <param name="hostName">Host name.</param>
    /// <param name="port">Port.</param>
    /// <param name="tcpClient">New instance of a <b>TcpClient</b> or null.</param>
    /// <returns>
    /// Null if the client was successfully created. SocketException if it was not.
    /// </returns>
    [CanBeNull]
    public static SocketException? TryNew (
        [NotNull][ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName, int port,
        [CanBeNull] out TcpClient? tcpClient)
    {
        Always.RequiresNotNull(hostName);
        Always.Requires<ArgumentOutOfRangeException>(port >= 0 && port <= 65535, nameof(port));

        try
        {
            // The TcpClient constructor resolves the host and connects synchronously, so this call
            // blocks until it connects or fails.
            tcpClient = new TcpClient(hostName, port);
        }
        catch (SocketException exception)
        {
            // Only SocketException is turned into a return value. Other exceptions from the
            // constructor still propagate.
            tcpClient = null;
            return exception;
        }
        return null;
    }
}
