#pragma warning disable 1591 // Missing XML comment

/// <summary>
/// Provides assembly-related information as constants.
/// </summary>
internal static class AssemblyProperties
{
	/// <summary>
	/// Branch label, kept separate from the numeric version.
	/// </summary>
	public const string AssemblyBranch = "2026.1";
	/// <summary>
	/// Used inside the assembly name strings, so every referenced assembly is expected at this same
	/// version.
	/// </summary>
	public const string AssemblyVersion = "5.84.374.1";
	public const string AssemblyFileVersion = "5.84.374.1";
}
#pragma warning restore 1591
