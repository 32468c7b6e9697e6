// Build-time constants that the attribute arguments of this assembly refer to by name.

/// <summary>
/// Version and key of the build, as used in full assembly names.
/// </summary>
internal static class BuildInfo
{
	public const string Version = "5.84.374.1";
	public const string PackageVersion = Version;
	public const string PublicKeyToken = "6faddca41dacb409";
}

/// <summary>
/// Keys of the package.
/// </summary>
internal static class PackageInfo
{
	public const string BriviNexPublicKeyToken = BuildInfo.PublicKeyToken;
}

/// <summary>
/// Version of the assembly.
/// </summary>
internal static class VersionInformation
{
	public const string Value = BuildInfo.Version;
	public const string AssemblyFullVersion = BuildInfo.Version;
}

/// <summary>
/// Justifications for code analysis suppressions that follow an existing precedent.
/// </summary>
internal static class PrecedentJustification
{
	public const string Interface = "Follows the precedent set by the interface.";
	public const string Method = "Follows the precedent set by similar methods.";
}

/// <summary>
/// Explanations for code analysis suppressions.
/// </summary>
internal static class Explanation
{
	public const string OnlyReadableText = "The text is only read by people.";
	public const string Validated = "The argument is validated.";
}

/// <summary>
/// Justifications for suppressions that a code review has accepted.
/// </summary>
internal static class CodeReviewed
{
	public const string ReadabilityOverPattern = "Readability is preferred over the pattern.";
}
