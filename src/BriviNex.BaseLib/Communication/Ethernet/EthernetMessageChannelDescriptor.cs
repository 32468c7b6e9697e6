using System;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Communication.Ethernet
{
    /// <summary>
    ///     A message channel descriptor for an Ethernet protocol.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Designable(false)]
    public class EthernetMessageChannelDescriptor : MessageChannelDescriptor
    {
        /// <summary>MAC address.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private PhysicalAddress _macAddress;

        /// <summary>Interface name.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _interfaceName;

        /// <summary>
        ///     Constructor.
        /// </summary>
        public EthernetMessageChannelDescriptor()
            : this(true, true, "", new PhysicalAddress(new byte[6]), 0, -1, 0)
        {
        }

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="canReceive"><see cref="MessageChannelDescriptor.CanReceive"/>.</param>
        /// <param name="canSend"><see cref="MessageChannelDescriptor.CanSend"/>.</param>
        /// <param name="interfaceName">Interface name.</param>
        /// <param name="macAddress">MAC address.</param>
        /// <param name="etherType">EtherType.</param>
        /// <param name="vid">VID.</param>
        /// <param name="pcp">PCP.</param>
        public EthernetMessageChannelDescriptor(bool canReceive, bool canSend, [NotNull] string interfaceName, [NotNull] PhysicalAddress macAddress,
            int etherType, short vid, byte pcp)
            : base(canReceive, canSend)
        {
            Always.RequiresNotNull(interfaceName, nameof(interfaceName));
            Always.RequiresNotNull(macAddress, nameof(macAddress));
            // The address must be exactly 6 bytes. The default constructor satisfies this with an
            // all-zero address.
            Always.Requires(macAddress.GetAddressBytes().Length == 6, nameof(macAddress));
            // EtherType must fit in 16 bits, from 0 to 65535, although it is stored as an int.
            Always.Requires<ArgumentOutOfRangeException>((etherType >= 0) && (etherType <= 65535), nameof(etherType));
            // -1 is allowed in addition to the 12-bit range 0 to 4095. The default constructor
            // passes -1.
            Always.Requires<ArgumentOutOfRangeException>((vid >= -1) && (vid <= 4095), nameof(vid));
            // PCP is a 3-bit field, so only 0 to 7 are accepted.
            Always.Requires<ArgumentOutOfRangeException>((pcp < 8), nameof(pcp));

            // These properties are plain auto-properties, so the ranges above hold only at
            // construction. Later sets and deserialization are not range-checked.
            EtherType = etherType;
            _interfaceName = interfaceName;
            _macAddress = macAddress;
            Pcp = pcp;
            Vid = vid;
        }

        /// <summary>
        ///     Copy constructor.
        /// </summary>
        /// <param name="ethernetMessageChannelDescriptor">The source instance.</param>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="ethernetMessageChannelDescriptor" /> is a <see langword="null" /> reference.</para>
        /// </exception>
        public EthernetMessageChannelDescriptor([NotNull] EthernetMessageChannelDescriptor ethernetMessageChannelDescriptor)
            : base(Always.PassThroughNonNull(ethernetMessageChannelDescriptor, nameof(ethernetMessageChannelDescriptor)))
        {
            EtherType = ethernetMessageChannelDescriptor.EtherType;
            _interfaceName = ethernetMessageChannelDescriptor.InterfaceName;
            // The PhysicalAddress instance is shared with the source rather than copied, so Clone
            // also gives a reference to the same address object.
            _macAddress = ethernetMessageChannelDescriptor.MacAddress;
            Pcp = ethernetMessageChannelDescriptor.Pcp;
            Vid = ethernetMessageChannelDescriptor.Vid;
        }

        /// <summary>
        ///     Serialization constructor.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo" />.</param>
        /// <param name="context">A <see cref="StreamingContext" />.</param>
        protected EthernetMessageChannelDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The values are read back without the constructor's range checks, and the MAC length
            // is not re-validated either.
            EtherType = info.GetInt32("EtherType");
            _interfaceName = info.GetStringNotNull("InterfaceName");
            // The MAC address is stored as its address bytes, so the key name and type must stay
            // the same as in GetObjectData.
            _macAddress = new PhysicalAddress(info.GetObjectNotNull<byte[]>("MacAddress"));
            Pcp = info.GetByte("Pcp");
            Vid = info.GetInt16("Vid");
        }

        public static bool operator ==([CanBeNull] EthernetMessageChannelDescriptor left, [CanBeNull] EthernetMessageChannelDescriptor right)
        {
            // The static object.Equals handles null before it calls the override, so the operators
            // accept null operands.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] EthernetMessageChannelDescriptor left, [CanBeNull] EthernetMessageChannelDescriptor right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        ///     EtherType.
        /// </summary>
        [PropertyBehavior(true)]
        public int EtherType { get; set; }

        /// <summary>
        ///     Interface name.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="value" /> is a <see langword="null" /> reference.</para>
        /// </exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public string InterfaceName
        {
            get => _interfaceName;
            set => _interfaceName = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        ///     MAC address.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="value" /> is a <see langword="null" /> reference.</para>
        /// </exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public PhysicalAddress MacAddress
        {
            get => _macAddress;
            set => _macAddress = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>Gets or sets a value of Priority Code Point, part of IEEE 802.1Q tag.</summary>
        [PropertyBehavior(true)]
        public byte Pcp { get; set; }

        /// <summary>Gets or sets a value of VLAN ID, part of IEEE 802.1Q tag.</summary>
        [PropertyBehavior(true)]
        public short Vid { get; set; }

        /// <summary>
        ///     Determines whether the specified <see cref="object" /> is equal to the current <see cref="object" />.
        /// </summary>
        /// <returns>
        ///     <see langword="true" /> if the specified <see cref="object" /> is equal to the current <see cref="object" />;
        ///     otherwise, <see langword="false" />.
        /// </returns>
        /// <param name="obj">The object to compare with the current <see cref="object" />.</param>
        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact runtime type match is required, so a derived descriptor never equals a base
            // one.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((EthernetMessageChannelDescriptor) obj);
        }

        /// <summary>
        ///     Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        ///     A hash code for the current <see cref="object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // The multiply-xor chain wraps on overflow on purpose. It hashes exactly the fields
            // that Equals compares.
            unchecked
            {
                int result = base.GetHashCode();
                result = (result * 397) ^ _macAddress.GetHashCode();
                result = (result * 397) ^ _interfaceName.GetHashCode();
                // EtherType is already an int, so it is mixed in directly.
                result = (result * 397) ^ EtherType;
                result = (result * 397) ^ Pcp.GetHashCode();
                result = (result * 397) ^ Vid.GetHashCode();
                return result;
            }
        }

        /// <summary>
        ///     Creates a copy of this object.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        ///     Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="info" /> is a <see langword="null" /> reference.</para>
        /// </exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue("EtherType", EtherType);
            info.AddValue("InterfaceName", _interfaceName);
            // The address is added as its address bytes, and the serialization constructor reads
            // them back with GetObjectNotNull under the same key.
            info.AddValue("MacAddress", _macAddress.GetAddressBytes());
            info.AddValue("Pcp", Pcp);
            info.AddValue("Vid", Vid);
        }

        /// <summary>
        ///     Determines whether the specified <see cref="EthernetMessageChannelDescriptor" />
        ///     is equal to the current <see cref="EthernetMessageChannelDescriptor" />.
        /// </summary>
        /// <returns>
        ///     <see langword="true" /> if the specified <see cref="EthernetMessageChannelDescriptor" />
        ///     is equal to the current <see cref="object" />;
        ///     otherwise, <see langword="false" />.
        /// </returns>
        /// <param name="other">The object to compare with the current <see cref="object" />.</param>
        /// <exception cref="ArgumentNullException">
        ///     <para><paramref name="other" /> is a <see langword="null" /> reference.</para>
        /// </exception>
        protected bool Equals([NotNull] EthernetMessageChannelDescriptor other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // The MAC addresses are compared by their own Equals rather than by reference, and the
            // interface name is compared ordinally.
            return base.Equals(other)
                   && _macAddress.Equals(other._macAddress)
                   && String.Equals(_interfaceName, other._interfaceName)
                   && EtherType == other.EtherType
                   && Pcp == other.Pcp
                   && Vid == other.Vid;
        }

        [NotNull]
        private EthernetMessageChannelDescriptor DeepClone()
        {
            // The copy constructor does not re-run the range checks; it copies the values as they
            // are.
            return new EthernetMessageChannelDescriptor(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
