using System.Net.NetworkInformation;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Net.NetworkInformation;

/// <summary>
/// Extension methods for <see cref="PhysicalAddress"/>.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class PhysicalAddressExtension
{
    /// <summary>
    /// Returns a value indicating whether physical address represents an IEEE 802.3 (Ethernet) multicast
    /// (group) address.
    /// </summary>
    /// <param name="physicalAddress">Physical address to include in the check.</param>
    /// <returns>True, if the address is a multicast address and is valid for the address type; false otherwise.</returns>
    /// <remarks>
    /// Physical address in IEEE 802.3 (Ethernet) has 6 bytes; then the least significant bit of the first byte
    /// signifies a multicast. 48-bit Ethernet addresses are written in hexadecimal notation,
    /// with each group of two hexadecimal digits (octet) being sent low order bit first.
    /// Each bit of the octet is sent simultaneously on multiple channels of the cable, so the last
    /// bit of the total octet sent is the high order bit of the octet.
    /// </remarks>
    public static bool IsEthernetMulticast([JetBrains.Annotations.NotNull] this PhysicalAddress physicalAddress)
    {
        // Argument check
        Always.RequiresNotNull(physicalAddress);

        // The length is checked before indexing, so an empty address cannot cause an index error.
        var bytes = physicalAddress.GetAddressBytes();
        // Exactly 6 octets are required, and any other length returns false. Bit 0x01 of the first
        // octet is the group bit; broadcast FF-FF-FF-FF-FF-FF gives true, 00-00-00-00-00-01 gives
        // false.
        return bytes.Length == 6 && (0x01 & bytes[0]) != 0;
    }
} // PhysicalAddressExtension
