using JetBrains.Annotations;

namespace BriviNex.BaseLib.Net.Ip;

/// <summary>
/// A fragment of an IP datagram.
/// </summary>
internal readonly struct IpFragment
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="first">First octet of the fragment within the datagram.</param>
    /// <param name="data">Payload of the fragment.</param>
    /// <param name="moreFragments">Value determining whether or not there are more fragments.</param>
    public IpFragment(ushort first, [NotNull] byte[] data, bool moreFragments)
    {
        // The array is stored by reference, not copied; Length and Last are derived from it on
        // every access.
        Data = data;
        // First is in octets. Last is inclusive, so First 16 with 8 octets gives Last 23.
        First = first;
        MoreFragments = moreFragments;
    }

    /// <summary>
    /// Payload of the fragment.
    /// </summary>
    [NotNull]
    public byte[] Data { get; }

    /// <summary>
    /// First octet of the fragment within the datagram.
    /// </summary>
    public ushort First { get; }
    
    /// <summary>
    /// Last octet of the fragment within the datagram.
    /// </summary>
    public ushort Last => (ushort) (First + (Length - 1));

    /// <summary>
    /// Length of fragment data in octets.
    /// </summary>
    public ushort Length => (ushort)Data.Length;

    /// <summary>
    /// Value determining whether or not there are more fragments.
    /// </summary>
    public bool MoreFragments { get; }
} // IpFragment
