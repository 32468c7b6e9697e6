using JetBrains.Annotations;
using Microsoft.Win32;

namespace BriviNex.BaseLib.ComInterop.Database;

/// <summary>
/// Registry key operations for the COM registration classes that report a failure instead of throwing it.
/// </summary>
internal static class RegistryKeyTryExtension
{
	/// <summary>
	/// Closes the registry key.
	/// </summary>
	/// <param name="registryKey">The registry key.</param>
	/// <returns>The exception that occurred when closing the key, or <b>null</b> if it was closed.</returns>
	[CanBeNull]
	public static Exception? TryClose([NotNull] this RegistryKey registryKey)
	{
		Always.RequiresNotNull(registryKey, nameof(registryKey));

		try
		{
			registryKey.Close();
			return null;
		}
		catch (Exception exception)
		{
			return exception;
		}
	}

	/// <summary>
	/// Deletes a subkey and any child subkeys recursively; a subkey that does not exist is not an error.
	/// </summary>
	/// <param name="registryKey">The registry key.</param>
	/// <param name="subkey">The name of the subkey to delete.</param>
	/// <returns>The exception that occurred when deleting the subkey, or <b>null</b> if it is gone.</returns>
	[CanBeNull]
	public static Exception? TryDeleteSubKeyTree([NotNull] this RegistryKey registryKey, [NotNull] string subkey)
	{
		Always.RequiresNotNull(registryKey, nameof(registryKey));
		Always.RequiresNotNull(subkey, nameof(subkey));

		try
		{
			registryKey.DeleteSubKeyTree(subkey, false);
			return null;
		}
		catch (Exception exception)
		{
			return exception;
		}
	}
}
