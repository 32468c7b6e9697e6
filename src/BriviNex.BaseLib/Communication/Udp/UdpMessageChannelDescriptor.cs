using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.BaseLib.Communication.Udp
{

/// <summary>
/// Describes a channel for sending messages using User Datagram Protocol (UDP).
/// </summary>
/// <remarks>
/// <para>
/// When <see cref="UdpMessageChannelDescriptor"/> is used to describe a sender channel
/// (<see cref="MessageChannelDescriptor.CanSend"/> is true, <see cref="UdpMessageChannelDescriptor.LocalPort"/> is -1),
/// then the outgoing messages are sent to endpoint specified by <see cref="UdpMessageChannelDescriptor.EndPoint"/>,
/// from an arbitrary local port, and without joining any multicast groups.
/// </para>
/// <para>
/// When <see cref="UdpMessageChannelDescriptor"/> is used to describe a receiver channel
/// (<see cref="MessageChannelDescriptor.CanReceive"/> is true), then it determines what&#160;messages
/// can be received. Specifically, <see cref="UdpMessageChannelDescriptor.EndPoint"/> determines what local IP address
/// to listen on, and <see cref="UdpMessageChannelDescriptor.LocalPort"/> determines what local port to listen on.
/// Additionally, when <see cref="UdpMessageChannelDescriptor.MulticastAddresses"/> is non-empty,
/// the channel also listens for multicast packets sent to the multicast addresses on the port
/// specified by <see cref="UdpMessageChannelDescriptor.LocalPort"/>.
/// </para>
/// </remarks>
/// <seealso cref="UdpMessageChannel"/>
/// <seealso cref="MessageChannelDescriptor"/>
[ComVisible(false)]
[Serializable]
public class UdpMessageChannelDescriptor: MessageChannelDescriptor
{
    /// <summary>
    /// Initializes a new instance of <see cref="UdpMessageChannelDescriptor"/> with default values.
    /// </summary>
    public UdpMessageChannelDescriptor()
    : this(canReceive: true, canSend: true,
        interfaceName: "",
        endPoint: new IPEndPoint(IPAddress.None, 0), localPort: -1,
        multicastAddresses: null)
    {
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UdpMessageChannelDescriptor"/>.
    /// </summary>
    /// <param name="canReceive">
    /// Value for <see cref="MessageChannelDescriptor.CanReceive"/>.
    /// </param>
    /// <param name="canSend">
    /// Value for <see cref="MessageChannelDescriptor.CanSend"/>.
    /// </param>
    /// <param name="interfaceName">
    /// Value for <see cref="UdpMessageChannelDescriptor.InterfaceName"/>.
    /// </param>
    /// <param name="endPoint">
    /// Value for <see cref="UdpMessageChannelDescriptor.EndPoint"/>.
    /// </param>
    /// <param name="localPort">
    /// Value for <see cref="UdpMessageChannelDescriptor.LocalPort"/>.
    /// </param>
    /// <param name="multicastAddresses">
    /// Value for <see cref="UdpMessageChannelDescriptor.MulticastAddresses"/>.
    /// </param>
    public UdpMessageChannelDescriptor(bool canReceive, bool canSend,
        [NotNull] string interfaceName,
        [NotNull] IPEndPoint endPoint, int localPort,
        [CanBeNull, ItemNotNull] IReadOnlyList<IPAddress>? multicastAddresses)
    : base(canReceive, canSend)
    {
        Always.RequiresNotNull(interfaceName);
        Always.RequiresNotNull(endPoint);
        // Port -1 stands for "any local port"; 0 through 65535 are the real UDP ports, so a sender
        // descriptor keeps -1 while a receiver names the port it listens on.
        Always.Requires<ArgumentOutOfRangeException>(localPort is >= -1 and <= 0xFFFF);
        // A null list means no multicast groups; a non-null list may be empty but must not hold
        // null addresses, because Equals compares the items one by one.
        Always.RequiresNullOrAllNotNull(multicastAddresses);

        // The list and endpoint are stored as given, not copied, so the caller should not change
        // the list after handing it over.
        this.EndPoint = endPoint;
        this.InterfaceName = interfaceName;
        this.LocalPort = localPort;
        this.MulticastAddresses = multicastAddresses;
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UdpMessageChannelDescriptor"/>.
    /// </summary>
    /// <param name="endPoint">
    /// Value for <see cref="UdpMessageChannelDescriptor.EndPoint"/>.
    /// </param>
    public UdpMessageChannelDescriptor([NotNull] IPEndPoint endPoint)
    : this(Always.PassThroughNonNull(endPoint),
        multicastAddresses: null)
    {
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UdpMessageChannelDescriptor"/>.
    /// </summary>
    /// <param name="endPoint">
    /// Value for <see cref="UdpMessageChannelDescriptor.EndPoint"/>.
    /// </param>
    /// <param name="multicastAddresses">
    /// Value for <see cref="UdpMessageChannelDescriptor.MulticastAddresses"/>.
    /// </param>
    public UdpMessageChannelDescriptor([NotNull] IPEndPoint endPoint,
        [CanBeNull, ItemNotNull] IReadOnlyList<IPAddress>? multicastAddresses)
    : this(canReceive: true, canSend: true,
        interfaceName: string.Empty,
        endPoint: Always.PassThroughNonNull(endPoint), localPort: -1,
        multicastAddresses: Always.PassThroughNullOrAllNonNull(multicastAddresses))
    {
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UdpMessageChannelDescriptor"/> as a clone
    /// of the provided instance.
    /// </summary>
    /// <param name="udpMessageChannelDescriptor">
    /// Another instance to clone.
    /// </param>
    public UdpMessageChannelDescriptor([NotNull] UdpMessageChannelDescriptor udpMessageChannelDescriptor)
    : base(Always.PassThroughNonNull(udpMessageChannelDescriptor))
    {
        // The clone shares the same IPEndPoint and multicast list objects as the source; only the
        // descriptor itself is new.
        this.EndPoint = udpMessageChannelDescriptor.EndPoint;
        this.InterfaceName = udpMessageChannelDescriptor.InterfaceName;
        this.LocalPort = udpMessageChannelDescriptor.LocalPort;
        this.MulticastAddresses = udpMessageChannelDescriptor.MulticastAddresses;
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UdpMessageChannelDescriptor"/> as a copy
    /// of a serialized instance.
    /// </summary>
    /// <param name="info">
    /// Supplies serialized data from which properties of the created instance will be taken.
    /// Must not be <c>null</c>.
    /// </param>
    /// <param name="context">
    /// Supplies a serialization context to use in deserialization.
    /// </param>
    protected UdpMessageChannelDescriptor(
        [NotNull] System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
    : base(Always.PassThroughNonNull(info), context)
    {
        // The keys here must match the names written in GetObjectData exactly, or deserialization
        // fails or reads the wrong field.
        this.EndPoint = info.GetObjectNotNull<IPEndPoint>("EndPoint");
        this.InterfaceName = info.GetStringNotNull("InterfaceName");
        this.LocalPort = info.GetInt32("LocalPort");
        // MulticastAddresses may come back null, matching the null that GetObjectData stores when
        // there are no groups.
        this.MulticastAddresses = info.GetObject<IReadOnlyList<IPAddress>>("MulticastAddresses");
    }

    /// <summary>
    /// Determines whether two instances are equal.
    /// </summary>
    /// <param name="left">The first instance to compare.</param>
    /// <param name="right">The second instance to compare.</param>
    /// <returns><c>true</c> if the instances are equal; otherwise, <c>false</c>.</returns>
    public static bool operator ==([CanBeNull] UdpMessageChannelDescriptor? left, [CanBeNull] UdpMessageChannelDescriptor? right)
    {
        // Uses the static object.Equals, which handles null on either side before calling the
        // virtual Equals override.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two instances are not equal.
    /// </summary>
    /// <param name="left">The first instance to compare.</param>
    /// <param name="right">The second instance to compare.</param>
    /// <returns><c>true</c> if the instances are not equal; otherwise, <c>false</c>.</returns>
    public static bool operator !=([CanBeNull] UdpMessageChannelDescriptor? left, [CanBeNull] UdpMessageChannelDescriptor? right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Gets the IP End Point.
    /// </summary>
    /// <remarks>
    /// <para>
    /// When <see cref="MessageChannelDescriptor.CanReceive"/> is true, the <see cref="UdpMessageChannelDescriptor.EndPoint"/>'s
    /// <see cref="IPEndPoint.Address"/> sets the local IP address to listen on, but only
    /// if the channel is opened with <see cref="MessageChannelDescriptor.CanReceive"/> set to <c>true</c>.
    /// In most cases, this will be <see cref="IPAddress.Any"/>.
    /// </para>
    /// <para>
    /// The <see cref="UdpMessageChannelDescriptor.EndPoint"/>'s <see cref="IPEndPoint.Port"/>
    /// has no effect on received messages; local port is specified
    /// using the <see cref="UdpMessageChannelDescriptor.LocalPort"/> property.
    /// </para>
    /// <para>
    /// When <see cref="MessageChannelDescriptor.CanSend"/> is true, the <see cref="UdpMessageChannelDescriptor.EndPoint"/>
    /// specifies the destination address and port for sending messages.
    /// Normally, multicast addresses are only used when <see cref="UdpMessageChannelDescriptor.EndPoint"/>
    /// uses a multicast IP address.
    /// </para>
    /// </remarks>
    [NotNull]
    public IPEndPoint EndPoint { get; }

    /// <summary>
    /// Gets the name of the network interface to use when sending multicast messages (untested).
    /// </summary>
    /// <remarks>
    /// The name must be the name reported by <see cref="NetworkInterface.Name"/> member
    /// of the <see cref="NetworkInterface"/> class, or and empty string
    /// (when using the default multicast interface).
    /// </remarks>
    [NotNull]
    public string InterfaceName { get; }

    /// <summary>
    /// Gets the local port to use.
    /// </summary>
    /// <remarks>
    /// <para>
    /// By default, the value is -1, which specifies an arbitrary local port.
    /// </para>
    /// </remarks>
    public int LocalPort { get; }

    /// <summary>
    /// Gets the list of multicast addresses to join.
    /// </summary>
    /// <remarks>
    /// In typical use, there would be just one item in the property, including an class-D multicast IP address,
    /// thus enabling the multicast group.
    /// </remarks>
    [CanBeNull, ItemNotNull]
    public IReadOnlyList<IPAddress>? MulticastAddresses { get; }

    /// <seealso cref="Equals(BriviNex.BaseLib.Communication.Udp.UdpMessageChannelDescriptor)"/>
    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // Requires the exact same runtime type, so a derived descriptor never equals a base one
        // even when the shared fields match.
        if (obj.GetType() != this.GetType())
            return false;

        return this.Equals((UdpMessageChannelDescriptor) obj);
    }

    /// <seealso cref="M:Object.GetHashCode()"/>
    public override int GetHashCode()
    {
        // Combines the base hash with the fields by multiply-by-397-then-xor, so the order of the
        // steps changes the result.
        var hashCode = base.GetHashCode();
        hashCode = (hashCode * 397) ^ this.EndPoint.GetHashCode();
        // This hashes the number of items, not the list object, because Equals compares items with
        // SequenceEqual; two equal descriptors holding different but equal lists hash the same.
        hashCode = (hashCode * 397) ^ (this.MulticastAddresses is not null ? this.MulticastAddresses.Count : 0);
        hashCode = (hashCode * 397) ^ this.InterfaceName.GetHashCode();
        return hashCode;
    }

    /// <seealso cref="M:System.ICloneable.Clone"/>
    public override object Clone() => this.DeepClone();

    /// <summary>
    /// Sets the <see cref="SerializationInfo"/> with information about this object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data
    /// except for those inherited from the base type. Must not be <c>null</c>.</param>
    /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
    /// <remarks>
    /// Together with the deserialization constructor, this method is used for serialization.
    /// </remarks>
    /// <include file='IncludeFiles/BaseLib.xml.v3' path='BaseLib/Comments/Method[@name="GetObjectData"]/*'/>
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
    {
        Always.RequiresNotNull(info);

        // The base fields are written first, into the same SerializationInfo that the
        // deserialization constructor hands to its base.
        base.GetObjectData(info, context);

        info.AddValue("EndPoint", this.EndPoint);
        info.AddValue("InterfaceName", this.InterfaceName);
        info.AddValue("LocalPort", this.LocalPort);
        info.AddValue("MulticastAddresses", this.MulticastAddresses);
    }

    /// <param name="other">The object to compare with the current object.</param>
    /// <seealso cref="IEquatable{T}.Equals(T)"/>
    protected bool Equals([NotNull] UdpMessageChannelDescriptor other)
    {
        Always.RequiresNotNull(other);
        // LocalPort takes part in equality but not in the hash; that is allowed because equal
        // objects still share the other hashed fields.
        return base.Equals(other)
            && this.EndPoint.Equals(other.EndPoint)
            && string.Equals(this.InterfaceName, other.InterfaceName)
            && this.LocalPort == other.LocalPort
            && Collections.Generic.Utilities.EnumerableUtilities.SequenceEqual(this.MulticastAddresses, other.MulticastAddresses);
    }

    /// <summary>
    /// Clone goes through the copy constructor, so it is a shallow copy of the endpoint and list
    /// despite the name.
    /// </summary>
    [NotNull]
    private UdpMessageChannelDescriptor DeepClone() => new(this);
}

}
