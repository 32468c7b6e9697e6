using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Net.Sockets
{
    /// <summary>
    /// Static methods for <see cref="Socket"/> type.
    /// </summary>
    [ComVisible(false)]
    public static class SocketExtension
    {
        /// <summary>
        /// Establishes a local IP address and port number for a <see cref="Socket"/> or returns the thrown exception.
        /// </summary>
        /// <param name="socket">The curent instance of the type..</param>
        /// <param name="localEP">An <see cref="EndPoint"/> that represents the local IP address and port number to assign to the <see cref="Socket"/>.</param>
        [CanBeNull]
        public static Exception? TryBind([NotNull] this Socket socket, [NotNull] EndPoint localEP)
        {
            // Null arguments throw here, outside the try, so they are never returned as errors.
            Always.RequiresNotNull(socket, nameof(socket));
            Always.RequiresNotNull(localEP, nameof(localEP));
            // Only these three exception types are returned; anything else thrown by Bind still
            // propagates.
            try
            {
                socket.Bind(localEP);
            }
            catch (ObjectDisposedException funcException)
            {
                return funcException;
            }
            catch (SecurityException funcException)
            {
                return funcException;
            }
            catch (SocketException funcException)
            {
                return funcException;
            }
            // Null means the bind succeeded.
            return null;
        }

        /// <summary>
        /// Closes the <see cref="Socket"/> connection, releases all resources and returns the thrown exception.
        /// </summary>
        /// <param name="socket">The curent instance of the type.</param>
        [CanBeNull]
        public static Exception? TryClose([NotNull] this Socket socket)
        {
            Always.RequiresNotNull(socket, nameof(socket));
            try
            {
                // Only a SocketException is returned; any other exception from Close still
                // propagates.
                socket.Close();
            }
            catch (SocketException funcException)
            {
                return funcException;
            }
            return null;
        }

        /// <summary>
        /// Sets the specified <see cref="Socket"/> option to the specified Boolean value and returns the thrown exception.
        /// </summary>
        /// <param name="socket">The curent instance of the type.</param>
        /// <param name="optionLevel">One of the <see cref="SocketOptionLevel"/> values.</param>
        /// <param name="optionName">One of the <see cref="SocketOptionName"/> values.</param>
        /// <param name="optionValue">A value of the option.</param>
        [CanBeNull]
        public static Exception? TrySetSocketOption([NotNull] this Socket socket, SocketOptionLevel optionLevel, SocketOptionName optionName, bool optionValue)
        {
            Always.RequiresNotNull(socket, nameof(socket));

            // Disposed-socket and socket errors are returned; invalid arguments still throw.
            try
            {
                socket.SetSocketOption(optionLevel, optionName, optionValue);
            }
            catch (ObjectDisposedException funcException)
            {
                return funcException;
            }
            catch (SocketException funcException)
            {
                return funcException;
            }
            return null;
        }

        /// <summary>
        /// Sets the specified <see cref="Socket"/> option to the specified integer value and returns the thrown exception.
        /// </summary>
        /// <param name="socket">The curent instance of the type.</param>
        /// <param name="optionLevel">One of the <see cref="SocketOptionLevel"/> values.</param>
        /// <param name="optionName">One of the <see cref="SocketOptionName"/> values.</param>
        /// <param name="optionValue">A value of the option.</param>
        [CanBeNull]
        public static Exception? TrySetSocketOption([NotNull] this Socket socket, SocketOptionLevel optionLevel, SocketOptionName optionName, int optionValue)
        {
            Always.RequiresNotNull(socket, nameof(socket));

            // Same returned error types as the Boolean overload.
            try
            {
                socket.SetSocketOption(optionLevel, optionName, optionValue);
            }
            catch (ObjectDisposedException funcException)
            {
                return funcException;
            }
            catch (SocketException funcException)
            {
                return funcException;
            }
            return null;
        }

        /// <summary>
        /// Sets the specified <see cref="Socket"/> option to the specified value and returns the thrown exception..
        /// </summary>
        /// <param name="socket">The curent instance of the type.</param>
        /// <param name="optionLevel">One of the <see cref="SocketOptionLevel"/> values.</param>
        /// <param name="optionName">One of the <see cref="SocketOptionName"/> values.</param>
        /// <param name="optionValue">The value of the option.</param>
        [CanBeNull]
        public static Exception? TrySetSocketOption([NotNull] this Socket socket, SocketOptionLevel optionLevel, SocketOptionName optionName, [NotNull] object optionValue)
        {
            Always.RequiresNotNull(socket, nameof(socket));
            // The object overload rejects a null value before calling into the socket.
            Always.RequiresNotNull(optionValue, nameof(optionValue));

            // Only ObjectDisposedException and SocketException become return values; any other
            // exception passes through.
            try
            {
                socket.SetSocketOption(optionLevel, optionName, optionValue);
            }
            catch (ObjectDisposedException funcException)
            {
                return funcException;
            }
            catch (SocketException funcException)
            {
                return funcException;
            }
            return null;
        }
    }
}
