namespace BriviNex.BaseLib.Communication
{
    using BriviNex.BaseLib.Diagnostics;

    /// <summary>
    /// Defines a base class for message channels using Ethernet frames.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class EthernetMessageChannel : TalkerListenerMessageChannel<(object receiveMetadata, byte[] buffer), byte[]>
    {
        /// <summary>
        /// When implemented in a derived class, initializes a new instance of the <see cref="EthernetMessageChannel"/> subclass.
        /// </summary>
        /// <param name="interfaceName">The network interface name.</param>
        /// <param name="macAddress">Media Access Control (MAC) address.</param>
        /// <param name="etherType">Individual protocol ID.</param>
        /// <param name="vid">VLAN ID for the connection; -1 for no VLAN.</param>
        /// <param name="pcp">Priority Code Point.</param>
        /// <param name="canReceive">Tells if the channel can receive.</param>
        /// <param name="canSend">Tells if the channel can send.</param>
        // ReSharper disable once TooManyDependencies
        protected EthernetMessageChannel([JetBrains.Annotations.NotNull] string interfaceName, [JetBrains.Annotations.NotNull] System.Net.NetworkInformation.PhysicalAddress macAddress, int etherType, short vid, byte pcp, bool canReceive, bool canSend)
            : base(canReceive, canSend)
        {
            Always.RequiresNotNull(interfaceName, nameof(interfaceName));
            Always.RequiresNotNull(macAddress, nameof(macAddress));
            // The address must be exactly 6 bytes, the length of an Ethernet MAC address; an
            // 8-byte address is rejected.
            Always.Requires(macAddress.GetAddressBytes().Length == 6);
            // EtherType must fit in 16 bits: 0 through 65535.
            Always.Requires<System.ArgumentOutOfRangeException>(0 <= etherType && (etherType <= ushort.MaxValue));
            // -1 means no VLAN; otherwise the value must fit the 12-bit VLAN ID field, 0 through
            // 4095.
            Always.Requires<System.ArgumentOutOfRangeException>(-1 <= vid && (vid <= 4095));
            // The Priority Code Point is a 3-bit field, so only 0 through 7 are accepted; the byte
            // type already excludes negative values.
            Always.Requires<System.ArgumentOutOfRangeException>(pcp < 8);

            EtherType = etherType;
            InterfaceName = interfaceName;
            MacAddress = macAddress;
            Pcp = pcp;
            Vid = vid;
        }

        /// <summary>
        /// Gets the Media Access Control (MAC) address.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public System.Net.NetworkInformation.PhysicalAddress MacAddress { get; }

        /// <summary>
        /// Gets the individual protocol ID.
        /// </summary>
        public int EtherType { get; }

        /// <summary>
        /// Gets the network interface name.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public string InterfaceName { get; }

        /// <summary>
        /// Gets The Priority Code Point.
        /// </summary>
        public byte Pcp { get; }

        /// <summary>
        /// Gets the VLAN ID for the connection.
        /// </summary>
        public short Vid { get; }
    }
}
