using System.Diagnostics;
using System.Net;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.BaseLib.Net.Ip;

/// <summary>
/// Class handling IP datagram reassembly.
/// </summary>
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[System.Runtime.InteropServices.ComVisible(false)]
public class IPDatagramReassembler
{
    /// <summary>
    /// Processes a fragment arrival; returns a complete datagram when all fragments are reassembled.
    /// </summary>
    /// <param name="sourceIPAddress">The source IP address of the datagram.</param>
    /// <param name="destinationIPAddress">The destination IP address of the datagram.</param>
    /// <param name="protocol">The protocol field of the datagram.</param>
    /// <param name="identification">The identification field of the datagram: 16 bits for IPv4, 32 bits for IPv6.</param>
    /// <param name="fragmentOffset">Offset of this fragment, in 64-bit blocks, in the datagram.</param>
    /// <param name="fragmentData">Payload of this fragment.</param>
    /// <param name="moreFragments">Value determining whether or not there are more fragments</param>
    /// <returns>An assembled IP datagram, if all fragments were successfully assembled, <see langword="null"/> otherwise.
    /// </returns>
    [CanBeNull]
    public byte[]? FragmentArrival(
        [NotNull] IPAddress sourceIPAddress, [NotNull] IPAddress destinationIPAddress,
        byte protocol, int identification, short fragmentOffset,
        [NotNull] byte[] fragmentData, bool moreFragments)
    {
        // Argument checks
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(sourceIPAddress);
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(destinationIPAddress);
        BriviNex.BaseLib.Diagnostics.Always.Requires<ArgumentOutOfRangeException>(sourceIPAddress.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork || identification is >= 0 and <= 65535, nameof(identification));
        BriviNex.BaseLib.Diagnostics.Always.Requires<ArgumentOutOfRangeException>(fragmentOffset <= 8191, nameof(fragmentOffset));
        BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(fragmentData);
        BriviNex.BaseLib.Diagnostics.Always.Requires(fragmentData.Length != 0, "fragmentData.Length");
        BriviNex.BaseLib.Diagnostics.Always.Requires(fragmentOffset * 8 + fragmentData.Length <= 65535, null);

        // Compose the reassembly buffer identifier.
        var reassemblyBufferIdentifier = (sourceIPAddress, destinationIPAddress, protocol, identification);

        // Compose the fragment.
        var fragment = new IpFragment((ushort)(fragmentOffset * 8), fragmentData, moreFragments);

        // Delegate and return
        return FragmentArrival(reassemblyBufferIdentifier, fragment);
    }

    /// <summary>
    /// Returns an completely assembled datagram when all fragments are present.
    /// </summary>
    /// <param name="reassemblyBufferIdentifier">The identifier of the datagram reassembly buffer.</param>
    /// <param name="fragment">A new fragment.</param>
    /// <returns>An assembled IP datagram, if all fragments were successfully reassembled, <see langword="null"/> otherwise.</returns>
    [CanBeNull]
    private byte[]? FragmentArrival(
        (IPAddress sourceIPAddress, IPAddress destinationIPAddress, byte protocol, int identification) reassemblyBufferIdentifier,
        IpFragment fragment)
    {
        // Discard the buffers of datagrams whose fragments did not all arrive within the reassembly timeout.
        var utcNow = DateTime.UtcNow;
        foreach (var staleIdentifier in _reassemblyBufferDictionary
                     .Where(pair => utcNow - pair.Value.CreationTime > ReassemblyTimeout).Select(pair => pair.Key).ToList())
            _reassemblyBufferDictionary.Remove(staleIdentifier);

        // Try to find the reassembly buffer, or create a new buffer if it does not exist.
        if (!_reassemblyBufferDictionary.TryGetValue(reassemblyBufferIdentifier, out var reassemblyBuffer))
        {
            reassemblyBuffer = new IpReassemblyBuffer();
            _reassemblyBufferDictionary.AddNew(reassemblyBufferIdentifier, reassemblyBuffer);
        }

        // Add fragment to buffer and get datagram.
        var datagram = reassemblyBuffer.AddFragmentYieldDatagram(fragment);

        // If datagram reassembled, remove buffer from dictionary.
        if (datagram is not null)
            _reassemblyBufferDictionary.Remove(reassemblyBufferIdentifier);

        return datagram;
    }

    /// <summary>
    /// Time after which the buffer of a datagram that is still incomplete is discarded.
    /// </summary>
    private static readonly TimeSpan ReassemblyTimeout = TimeSpan.FromSeconds(60);

    /// <summary>
    /// Dictionary that maps reassembly buffer identifiers to reassembly buffers.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [BriviNex.BaseLib.Annotations.ElementsCanBeNull]
    [NotNull]
    private readonly Dictionary<(IPAddress sourceIPAddress, IPAddress destinationIPAddress, byte protocol, int identification),
        IpReassemblyBuffer> _reassemblyBufferDictionary = new ();
} // IPDatagramReassembler
