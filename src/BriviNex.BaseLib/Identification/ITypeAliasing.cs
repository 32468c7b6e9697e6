using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib.Identification;

/// <summary>
/// An interface for type aliasing operations.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
[InterfaceCompositor(typeof(TypeAliasingCompositor))]
public interface ITypeAliasing
{
	/// <summary>
	/// Gets a collection of aliases for a given type.
	/// </summary>
	/// <param name="type">The type for which to obtain aliases.</param>
	/// <returns>A collection of aliases for a given type; empty if not found.</returns>
	[NotNull]
	IEnumerable<string> GetAliases([NotNull] Type type);

	/// <summary>
	/// Finds a type given its alias.
	/// </summary>
	/// <param name="aliasName">The alias name to find the type for.</param>
	/// <param name="type">The found type; null if not found.</param>
	/// <returns>True if the method has succeeded, false otherwise.</returns>
	bool FindType([NotNull] string aliasName, [CanBeNull] out Type? type);
}
