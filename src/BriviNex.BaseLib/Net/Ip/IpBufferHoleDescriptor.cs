namespace BriviNex.BaseLib.Net.Ip;

/// <summary>
/// Descriptor of a hole in an IP reassembly buffer.
/// </summary>
/// <remarks>
/// A hole is represented by two numbers, the first and the last octet in the hole,
/// and is given by RFC 791. These two numbers are both closed end intervals.
/// </remarks>
internal readonly struct IpBufferHoleDescriptor
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="first">The number of the first byte in the hole.</param>
    /// <param name="last">The number of the last byte in the hole.</param>
    public IpBufferHoleDescriptor(ushort first, ushort last)
    {
        // Both bounds are inclusive, so a one-octet hole has First equal to Last. No ordering
        // check is made here; the reassembly buffer only creates holes whose First is not above
        // Last.
        First = first;
        Last = last;
    }

    /// <summary>
    /// The number of the first byte in the hole.
    /// </summary>
    public ushort First { get; }

    /// <summary>
    /// The number of the last byte in the hole.
    /// </summary>
    public ushort Last { get; }

    /// <summary>
    /// The octet number standing for infinity.
    /// </summary>
    public const ushort Infinity = 65535;

    /// <summary>
    /// A distinguished hole 0 to infinity, which is used when the datagram is first created.
    /// </summary>
    public static readonly IpBufferHoleDescriptor DatagramMissing = new IpBufferHoleDescriptor(0, Infinity);
} // IpBufferHoleDescriptor
