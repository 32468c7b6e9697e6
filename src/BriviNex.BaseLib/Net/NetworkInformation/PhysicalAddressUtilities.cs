using System.Net.NetworkInformation;

namespace BriviNex.BaseLib.Net.NetworkInformation;

/// <summary>
/// Utility methods providing easy access to <see cref="PhysicalAddress"/> class' functionality.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class PhysicalAddressUtilities
{
    /// <summary>
    /// An Ethernet address with all bits of address as one.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static readonly PhysicalAddress EthernetBroadcast = new PhysicalAddress(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF });

    /// <summary>
    /// Parses a physical address in case-insensitive manner.
    /// </summary>
    /// <param name="address">Address string, representing the <see cref="PhysicalAddress" />.</param>
    /// <returns>A new <see cref="PhysicalAddress" /> instance.</returns>
    /// <remarks>
    /// Standard <see cref="PhysicalAddress.Parse(string)" /> requires uppercase input.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static PhysicalAddress ParseIgnoreCase([JetBrains.Annotations.CanBeNull] string? address)
    {
        // Uppercasing first lets lowercase hex digits parse. ToUpperInvariant avoids
        // culture-specific case mappings, and a null input passes through to Parse unchanged.
        return PhysicalAddress.Parse(address?.ToUpperInvariant());
    } // ParseIgnoreCase

    /// <summary>
    /// Tries to parse a physical address.
    /// </summary>
    /// <param name="address">Address string, representing the <see cref="PhysicalAddress" />.</param>
    /// <param name="physicalAddress">Resulting <see cref="PhysicalAddress" /> instance.</param>
    /// <returns>If succeeds, null, otherwise an exception.</returns>
    [JetBrains.Annotations.CanBeNull]
    public static Exception? TryParse(
        [JetBrains.Annotations.CanBeNull] string? address,
        [JetBrains.Annotations.CanBeNull] out PhysicalAddress? physicalAddress)
    {
        // Stays null whenever an exception is returned.
        physicalAddress = null;
        try
        {
            // Unlike TryParseIgnoreCase, the input reaches Parse unchanged, so its uppercase
            // requirement applies. Only FormatException is turned into a return value.
            physicalAddress = PhysicalAddress.Parse(address);
            return null;
        }
        catch (FormatException ex)
        {
            return ex;
        }
    } // TryParse

    /// <summary>
    /// Tries to parse a physical address in case-insensitive manner.
    /// </summary>
    /// <param name="address">Address string, representing the <see cref="PhysicalAddress" />.</param>
    /// <param name="physicalAddress">Resulting <see cref="PhysicalAddress" /> instance.</param>
    /// <returns>If succeeds, null, otherwise an exception.</returns>
    [JetBrains.Annotations.CanBeNull]
    public static Exception? TryParseIgnoreCase(
        [JetBrains.Annotations.CanBeNull] string? address,
        [JetBrains.Annotations.CanBeNull] out PhysicalAddress? physicalAddress)
    {
        physicalAddress = null;
        try
        {
            // Same convention as TryParse, but the input is uppercased before parsing.
            physicalAddress = ParseIgnoreCase(address);
            return null;
        }
        catch (FormatException ex)
        {
            return ex;
        }
    } // TryParseIgnoreCase
} // PhysicalAddressUtilities
