using System;
using JetBrains.Annotations;
using Microsoft.Win32;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Win32.Extensions;

/// <summary>
/// Extension methods for <see cref="RegistryKey"/> class.
/// </summary>
[CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(false)]
[System.Runtime.Versioning.SupportedOSPlatform("windows")]
public static class RegistryKeyExtension
{
    /// <summary>
    /// Convenience method - gets the specified value as an array of <see cref="byte"/>,
    /// or <paramref name="defaultValue"/> in case the value does not exist.
    /// </summary>
    /// <param name="registryKey">The registry key this method operates on.</param>
    /// <param name="name">The name of the value to get.</param>
    /// <param name="defaultValue">The default value to return.</param>
    [CanBeNull]
    public static byte[]? GetValueAsArrayOfByte([NotNull] this RegistryKey registryKey,
        [CanBeNull] string? name, [CanBeNull] byte[]? defaultValue)
    {
        Always.RequiresNotNull(registryKey);

        // Only a REG_BINARY value arrives as byte[]. Any other type falls back to the default.
        return CastOrDefaultReference<byte[]?>(registryKey.GetValue(name, defaultValue), defaultValue);
    }

    /// <summary>
    /// Convenience method - gets the specified value as an array of <see cref="string"/>,
    /// or <paramref name="defaultValue"/> in case the value does not exist.
    /// </summary>
    /// <param name="registryKey">The registry key this method operates on.</param>
    /// <param name="name">The name of the value to get.</param>
    /// <param name="defaultValue">The default value to return.</param>
    [CanBeNull]
    [ItemNotNull]
    public static string?[]? GetValueAsArrayOfString([NotNull] this RegistryKey registryKey,
        [CanBeNull] string? name, [CanBeNull] [ItemNotNull] string?[]? defaultValue)
    {
        Always.RequiresNotNull(registryKey);
        // The default may be null, but if it is given, none of its items may be null. This matches
        // the item contract declared on the result.
        Always.RequiresNullOrAllNotNull(defaultValue);

        // Only REG_MULTI_SZ arrives as string[]. A single REG_SZ is not wrapped into an array.
        return CastOrDefaultReference<string?[]?>(registryKey.GetValue(name, defaultValue), defaultValue);
    }

    /// <summary>
    /// Convenience method - gets the specified value as a <see cref="int"/>,
    /// or <paramref name="defaultValue"/> in case the value does not exist.
    /// </summary>
    /// <param name="registryKey">The registry key this method operates on.</param>
    /// <param name="name">The name of the value to get.</param>
    /// <param name="defaultValue">The default value to return.</param>
    public static int GetValueAsInt32([NotNull] this RegistryKey registryKey,
        [CanBeNull] string? name, int defaultValue)
    {
        Always.RequiresNotNull(registryKey);

        // The default is passed to GetValue as well as to the cast. A missing value is then
        // returned boxed as int and unboxes cleanly.
        return CastOrDefaultReference(registryKey.GetValue(name, defaultValue), defaultValue);
    }

    /// <summary>
    /// Convenience method - gets the specified value as a <see cref="long"/>,
    /// or <paramref name="defaultValue"/> in case the value does not exist.
    /// </summary>
    /// <param name="registryKey">The registry key this method operates on.</param>
    /// <param name="name">The name of the value to get.</param>
    /// <param name="defaultValue">The default value to return.</param>
    public static long GetValueAsInt64([NotNull] this RegistryKey registryKey,
        [CanBeNull] string? name, long defaultValue)
    {
        Always.RequiresNotNull(registryKey);

        return CastOrDefaultReference(registryKey.GetValue(name, defaultValue), defaultValue);
    }

    /// <summary>
    /// Convenience method - gets the specified value as a <see cref="string"/>,
    /// or <paramref name="defaultValue"/> in case the value does not exist.
    /// </summary>
    /// <param name="registryKey">The registry key this method operates on.</param>
    /// <param name="name">The name of the value to get.</param>
    /// <param name="defaultValue">The default value to return.</param>
    [CanBeNull]
    public static string? GetValueAsString([NotNull] this RegistryKey registryKey,
        [CanBeNull] string? name, [CanBeNull] string? defaultValue)
    {
        Always.RequiresNotNull(registryKey);

        // Both REG_SZ and REG_EXPAND_SZ arrive as string.
        return CastOrDefaultReference<string?>(registryKey.GetValue(name, defaultValue), defaultValue);
    }

    /// <summary>
    /// Convenience method - gets the specified value as a <see cref="uint"/>,
    /// or <paramref name="defaultValue"/> in case the value does not exist.
    /// </summary>
    /// <param name="registryKey">The registry key this method operates on.</param>
    /// <param name="name">The name of the value to get.</param>
    /// <param name="defaultValue">The default value to return.</param>
    public static uint GetValueAsUInt32([NotNull] this RegistryKey registryKey,
        [CanBeNull] string? name, uint defaultValue)
    {
        Always.RequiresNotNull(registryKey);

        // The bits are reinterpreted, not range-checked. A default of 4294967295 is passed as -1
        // and comes back as 4294967295. A stored DWORD read as -2147483648 becomes 2147483648.
        // Both casts must stay unchecked, or values above int.MaxValue would throw in a checked
        // context.
        return unchecked((uint) GetValueAsInt32(registryKey, name, unchecked((int) defaultValue)));
    }

    /// <summary>
    /// Convenience method - gets the specified value as a <see cref="ulong"/>,
    /// or <paramref name="defaultValue"/> in case the value does not exist.
    /// </summary>
    /// <param name="registryKey">The registry key this method operates on.</param>
    /// <param name="name">The name of the value to get.</param>
    /// <param name="defaultValue">The default value to return.</param>
    public static ulong GetValueAsUInt64([NotNull] this RegistryKey registryKey,
        [CanBeNull] string? name, ulong defaultValue)
    {
        Always.RequiresNotNull(registryKey);

        // The same bit-for-bit reinterpretation as the 32-bit case, over 64 bits. For example, a
        // default of ulong.MaxValue travels as -1.
        return unchecked((ulong) GetValueAsInt64(registryKey, name, unchecked((long) defaultValue)));
    }

    /// <summary>
    /// (Only used by this class)
    /// </summary>
    [CanBeNull]
    private static T? CastOrDefaultReference<T>([CanBeNull] object? value, [CanBeNull] T? defaultValue)
    {
        // GetValue returns null only when the value is absent and the default passed to it was
        // null. This also keeps null away from the unboxing cast for value types.
        if (value is null)
            return defaultValue;

        try
        {
            // Unboxing needs the exact boxed type. A REG_DWORD comes back as a boxed int, so
            // reading it through GetValueAsInt64 throws here and yields the default rather than a
            // widened value. REG_SZ never converts to a number this way either.
            return (T) value;
        }
        catch (InvalidCastException)
        {
            // A value of another registry type is treated like a missing one, so callers cannot
            // tell the two cases apart.
            return defaultValue;
        }
    }
}
