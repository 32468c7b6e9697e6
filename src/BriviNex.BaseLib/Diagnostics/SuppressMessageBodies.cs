using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// Justification texts for <see cref="System.Diagnostics.CodeAnalysis.SuppressMessageAttribute"/> uses that repeat.
/// </summary>
[ComVisible(false)]
public static class SuppressMessageBodies
{
	/// <summary>
	/// The field is initialized by a dependent (later-called) initialization, not in the constructor itself.
	/// </summary>
	public const string SetOrInitializeFieldInConstructorDependentInitialization =
		"The field is initialized by a dependent initialization method called after construction.";
}
