using System;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Net.Ip;

/// <summary>
/// Class representing an IP datagram reassembly buffer.
/// </summary>
internal class IpReassemblyBuffer
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public IpReassemblyBuffer()
    {
        _holeDescriptorList.Add(IpBufferHoleDescriptor.DatagramMissing);
    }

    /// <summary>
    /// Adds a fragment to the datagram.
    /// </summary>
    /// <param name="fragment">The fragment being added.</param>
    /// <returns>A complete datagram if it has been reassembled, <see langword="null"/> otherwise.</returns>
    /// <remarks>As soon as the datagram has been completely reassembled, this buffer should be destroyed.
    /// </remarks>
    [CanBeNull]
    public byte[]? AddFragmentYieldDatagram(IpFragment fragment)
    {
        var i = 0;
        while (i < _holeDescriptorList.Count)
        {
            var hole = _holeDescriptorList[i];
            // (1) Does the current hole overlap the fragment?
            if (fragment.First > hole.Last)
            {
                // No overlap
                i++;
                continue;
            }

            if (fragment.Last < hole.First)
            {
                // No overlap
                i++;
                continue;
            }

            // Remove the hole from the list
            _holeDescriptorList.RemoveAt(i);

            // (2) Should another hole at the beginning be created?
            if (fragment.First > hole.First)
            {
                var newHoleDescriptor = new IpBufferHoleDescriptor(hole.First, (ushort) (fragment.First - 1));
                _holeDescriptorList.Insert(i, newHoleDescriptor);
            }

            // (3) Should another hole at the end be created?
            if (fragment.Last < hole.Last && fragment.MoreFragments)
            {
                var newHoleDescriptor = new IpBufferHoleDescriptor((ushort) (fragment.Last + 1), hole.Last);
                _holeDescriptorList.Insert(i, newHoleDescriptor);
            }

            i++;
        }

        // Get the destination buffer to exact length
        if (_datagram is null || fragment.Last >= _datagram.Length)
        {
            Array.Resize(ref _datagram, fragment.Last + 1);
        }

        // Copy data
        Array.Copy(fragment.Data, 0, _datagram!, fragment.First, fragment.Length);

        // If there are no holes, the datagram is assembled and can be returned.
        if (_holeDescriptorList.Count == 0)
            return _datagram;

        // ELSE There are holes; no full datagram yet.
        return null;
    }

    /// <summary>
    /// System invariant.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    } // ObjectInvariant

    /// <summary>
    /// The time (UTC) when the buffer was created.
    /// </summary>
    public DateTime CreationTime { get; } = DateTime.UtcNow;

    /// <summary>
    /// Buffer to be assembled.
    /// </summary>
    [CanBeNull]
    private byte[]? _datagram;

    /// <summary>
    /// List of holes in the buffer.
    /// </summary>
    [NotNull]
    private readonly List<IpBufferHoleDescriptor> _holeDescriptorList = new ();
} // IpReassemblyBuffer
