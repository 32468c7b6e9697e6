using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Win32;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Win32.Extensions
{

/// <summary>
/// Extension methods for the <see cref="RegistryKey"/> class.
/// </summary>
[ComVisible(false)]
public static class RegistryKeyExtension
{
    /// <summary>
    /// Gets the specified name/value pair as <see cref="Int32"/>. If the requested name/value pair is not present
    /// in the registry, returns the provided default value.
    /// </summary>
    /// <param name="registryKey">
    /// <see cref="RegistryKey"/> object from which to get the name/value pair as <see cref="Int32"/>.
    /// </param>
    /// <param name="name">
    /// Name of the name/value pair to get.
    /// </param>
    /// <param name="defaultValue">
    /// Default value to be used in the case that the name/value pair is not present in the registry.
    /// </param>
    /// <returns>
    /// Value of the name/value pair stored in the <see cref="RegistryKey"/> object. In the
    /// case that the field is not set, returns the specified default value.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static int GetValueAsInt32([NotNull] this RegistryKey registryKey, [CanBeNull] string? name, int defaultValue)
    {
        // Checked here because an extension method can be invoked on a null receiver without a
        // null reference exception.
        ContractUtils.RequiresNotNull(registryKey, nameof(registryKey));

        // A null name is passed through unchanged. What happens for absent or wrongly typed values
        // is decided by RegistryUtils, not here.
        return RegistryUtils.GetValueAsInt32Core(registryKey, name, defaultValue);
    }

    /// <summary>
    /// Gets the specified name/value pair as <see cref="Int64"/>. If the requested name/value pair is not present
    /// in the registry, returns the provided default value.
    /// </summary>
    /// <param name="registryKey">
    /// <see cref="RegistryKey"/> object from which to get the name/value pair as <see cref="Int64"/>.
    /// </param>
    /// <param name="name">
    /// Name of the name/value pair to get.
    /// </param>
    /// <param name="defaultValue">
    /// Default value to be used in the case that the name/value pair is not present in the registry.
    /// </param>
    /// <returns>
    /// Value of the name/value pair stored in the <see cref="RegistryKey"/> object. In the
    /// case that the field is not set, returns the specified default value.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static long GetValueAsInt64([NotNull] this RegistryKey registryKey, [CanBeNull] string? name, long defaultValue)
    {
        // Checked here because an extension method can be invoked on a null receiver without a
        // null reference exception.
        ContractUtils.RequiresNotNull(registryKey, nameof(registryKey));

        // A null name is passed through unchanged. What happens for absent or wrongly typed values
        // is decided by RegistryUtils, not here.
        return RegistryUtils.GetValueAsInt64Core(registryKey, name, defaultValue);
    }

    /// <summary>
    /// Gets the specified name/value pair as <see cref="UInt32"/>. If the requested name/value pair is not present
    /// in the registry, returns the provided default value.
    /// </summary>
    /// <param name="registryKey">
    /// <see cref="RegistryKey"/> object from which to get the name/value pair as <see cref="UInt32"/>.
    /// </param>
    /// <param name="name">
    /// Name of the name/value pair to get.
    /// </param>
    /// <param name="defaultValue">
    /// Default value to be used in the case that the name/value pair is not present in the registry.
    /// </param>
    /// <returns>
    /// Value of the name/value pair stored in the <see cref="RegistryKey"/> object. In the
    /// case that the field is not set, returns the specified default value.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static uint GetValueAsUInt32([NotNull] this RegistryKey registryKey, [CanBeNull] string? name, uint defaultValue)
    {
        // Checked here because an extension method can be invoked on a null receiver without a
        // null reference exception.
        ContractUtils.RequiresNotNull(registryKey, nameof(registryKey));

        // An unsigned variant; the default value cannot be negative.
        return RegistryUtils.GetValueAsUInt32Core(registryKey, name, defaultValue);
    }

    /// <summary>
    /// Gets the specified name/value pair as <see cref="UInt64"/>. If the requested name/value pair is not present
    /// in the registry, returns the provided default value.
    /// </summary>
    /// <param name="registryKey">
    /// <see cref="RegistryKey"/> object from which to get the name/value pair as <see cref="UInt64"/>.
    /// </param>
    /// <param name="name">
    /// Name of the name/value pair to get.
    /// </param>
    /// <param name="defaultValue">
    /// Default value to be used in the case that the name/value pair is not present in the registry.
    /// </param>
    /// <returns>
    /// Value of the name/value pair stored in the <see cref="RegistryKey"/> object. In the
    /// case that the field is not set, returns the specified default value.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static ulong GetValueAsUInt64([NotNull] this RegistryKey registryKey, [CanBeNull] string? name, ulong defaultValue)
    {
        // Checked here because an extension method can be invoked on a null receiver without a
        // null reference exception.
        ContractUtils.RequiresNotNull(registryKey, nameof(registryKey));

        // An unsigned 64-bit variant; the default value cannot be negative.
        return RegistryUtils.GetValueAsUInt64Core(registryKey, name, defaultValue);
    }

}

}
