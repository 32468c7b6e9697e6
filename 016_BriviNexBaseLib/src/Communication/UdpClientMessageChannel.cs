using System.Collections.Generic;
using System.Net;
using BriviNex.BaseLib.Communication.Internal;

namespace BriviNex.BaseLib.Communication
{
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Threading.Utilities;

    /// <summary>
    /// Implements an UDP message channel based on <see cref="System.Net.Sockets.UdpClient"/> class
    /// that acts as a client.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.56.475.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UdpClientMessageChannel : UdpMessageChannel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UdpClientMessageChannel"/> class that actively opens
        /// a connection to an UDP server.
        /// </summary>
        /// <param name="endPoint">The address and port of the server to which to send the messages.</param>
        /// <remarks>
        /// <para>
        /// Port number can be 0, in which case it will be automatically assigned by the OS.
        /// </para>
        /// <para>
        /// The default value of the <see cref="IsBroadcastSend"/> property is set to true when
        /// the <paramref name="endPoint"/> parameter represents a broadcast
        /// IPv4 address (one with <see cref="IPAddress.Broadcast"/> value.)
        /// </para>
        /// </remarks>
        /// <include file='Instantiation.xdoc' path='instantiation/*[parent::instantiation/@class="UdpClientMessageChannel" and parent::instantiation/@location="parameterized"]' />
        public UdpClientMessageChannel([JetBrains.Annotations.NotNull] System.Net.IPEndPoint endPoint)
            : this(Always.PassThroughNonNull(endPoint, nameof(endPoint)), null)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UdpClientMessageChannel"/> class
        /// configured as a multicast client.
        /// </summary>
        /// <param name="endPoint">The address and port of the server to which to send the messages.</param>
        /// <param name="multicastAddresses">List of IP addresses of multicast groups to join,
        /// or null for no multicast groups joined.</param>
        /// <remarks>
        /// <para>
        /// Port number can be 0, in which case it will be automatically assigned by the OS.
        /// </para>
        /// <para>
        /// The default value of the <see cref="IsBroadcastSend"/> property is set to true when
        /// the <paramref name="endPoint"/> parameter represents a broadcast
        /// IPv4 address (one with <see cref="IPAddress.Broadcast"/> value.)
        /// </para>
        /// </remarks>
        /// <include file='Instantiation.xdoc' path='instantiation/*[parent::instantiation/@class="UdpClientMessageChannel" and parent::instantiation/@location="parameterized"]' />
        public UdpClientMessageChannel([JetBrains.Annotations.NotNull] System.Net.IPEndPoint endPoint, [JetBrains.Annotations.CanBeNull] IReadOnlyList<System.Net.IPAddress> multicastAddresses)
            : this(string.Empty, Always.PassThroughNonNull(endPoint, nameof(endPoint)), multicastAddresses, true, true)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UdpClientMessageChannel"/> class that actively opens
        /// a connection to an UDP server.
        /// </summary>
        /// <param name="interfaceName">The network interface name.</param>
        /// <param name="endPoint">The address and port of the server to which to send the messages.</param>
        /// <param name="multicastAddresses">List of IP addresses of multicast groups to join,
        /// or null for no multicast groups joined.</param>
        /// <param name="canReceive">Tells if the channel can receive.</param>
        /// <param name="canSend">Tells if the channel can send.</param>
        /// <remarks>
        /// <para>
        /// Port number can be 0, in which case it will be automatically assigned by the OS.
        /// </para>
        /// <para>
        /// The default value of the <see cref="IsBroadcastSend"/> property is set to true when
        /// the <paramref name="endPoint"/> parameter represents a broadcast
        /// IPv4 address (one with <see cref="IPAddress.Broadcast"/> value.)
        /// </para>
        /// </remarks>
        /// <include file='Instantiation.xdoc' path='instantiation/*[parent::instantiation/@class="UdpClientMessageChannel" and parent::instantiation/@location="parameterized"]' />
        public UdpClientMessageChannel([JetBrains.Annotations.NotNull] string interfaceName,
            [JetBrains.Annotations.NotNull] System.Net.IPEndPoint endPoint,
            [JetBrains.Annotations.CanBeNull] IReadOnlyList<System.Net.IPAddress> multicastAddresses,
            bool canReceive, bool canSend)
            : base(Always.PassThroughNonNull(interfaceName, nameof(interfaceName)),
                Always.PassThroughNonNull(endPoint, nameof(endPoint)), multicastAddresses, canReceive, canSend)
        {

        }

        /// <summary>
        /// Gets or sets a value indicating the period of "lesser evil" in which we wait before trying to receive data again,
        /// after the channel has failed.
        /// </summary>
        public int ClientWaitTimeout
        {
            get => _clientWaitTimeout;
            set
            {
                // The value must pass TimeoutUtilities.IsValidTimeout; an invalid value throws and
                // keeps the previous one.
                Always.Requires(TimeoutUtilities.IsValidTimeout(value), nameof(value));
                _clientWaitTimeout = value;
            }
        }

        /// <summary>
        /// Gets or sets the delay in milliseconds needed by the errorneous code to wait for the state to become stable again.
        /// </summary>
        public int ErrorWaitDelay
        {
            get => _errorWaitDelay;
            set
            {
                // Same rule as ClientWaitTimeout; the default is 5000 milliseconds.
                Always.Requires(TimeoutUtilities.IsValidTimeout(value), nameof(value));
                _errorWaitDelay = value;
            }
        }

        /// <summary>
        /// Gets or sets a value controlling <see cref="System.Net.Sockets.Socket.ExclusiveAddressUse"/>.
        /// </summary>
        /// <remarks>
        /// Setting this property to false can be useful for simultaneous connections to multiple multicast groups.
        /// </remarks>
        public bool ExclusiveAddressUse { get; set; }

        /// <summary>
        /// Gets or sets the number of milliseconds to sleep when a stalled state is detected.
        /// </summary>
        public int SleepMillisecondsTimeout
        {
            get => _sleepMillisecondsTimeout;
            set
            {
                // Same rule as ClientWaitTimeout; the default is 500 milliseconds.
                Always.Requires(TimeoutUtilities.IsValidTimeout(value), nameof(value));
                _sleepMillisecondsTimeout = value;
            }
        }

        /// <summary>
        /// Called to create a new <see cref="TalkerListener{TIn}"/>.
        /// </summary>
        protected override TalkerListener<byte[]> NewTalkerListener()
        {
            // The channel passes itself in, so each new TalkerListener reads the current property
            // values.
            return new UdpClientTalkerListener(this);
        }

        /// <summary>
        /// Gets or sets a value indicating whether multicast packets can be sent to the local host.
        /// </summary>
        public bool MulticastLoopback { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the <see cref="System.Net.Sockets.UdpClient"/> is allowed to share a local address.
        /// </summary>
        public bool ReuseAddress { get; set; } = true;

        /// <summary>
        /// Gets or sets a value specifying the Time To Live (TTL) value of Internet Protocol (IP) packets sent by the <see cref="System.Net.Sockets.UdpClient"/>.
        /// </summary>
        public short Ttl { get; set; } = 128;

        /// <summary>
        /// Defaults in milliseconds: 2000 for ClientWaitTimeout, 5000 for ErrorWaitDelay, 500 for
        /// SleepMillisecondsTimeout.
        /// </summary>
        int _clientWaitTimeout = 2000;
        int _errorWaitDelay = 5000;
        int _sleepMillisecondsTimeout = 500;
    }
}
