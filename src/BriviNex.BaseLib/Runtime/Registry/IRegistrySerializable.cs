using JetBrains.Annotations;
using Microsoft.Win32;

namespace BriviNex.BaseLib.Runtime.Registry;

/// <summary>
/// An object that can read its state from, and write its state to, a registry key.
/// </summary>
public interface IRegistrySerializable
{
	/// <summary>
	/// Reads the state of the object from a registry key.
	/// </summary>
	/// <param name="registryKey">Registry key to read the state from.</param>
	void ReadRegistry([NotNull] RegistryKey registryKey);

	/// <summary>
	/// Writes the state of the object to a registry key.
	/// </summary>
	/// <param name="registryKey">Registry key to write the state to.</param>
	void WriteRegistry([NotNull] RegistryKey registryKey);
}
