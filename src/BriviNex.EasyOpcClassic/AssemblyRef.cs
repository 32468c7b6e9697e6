// Name parts of the assemblies that attribute arguments of this assembly refer to by name (used by
// DataAccess/Connectivity/DAItemPoint.cs; BriviNex.BaseLib.AssemblyRef is internal to BaseLib).

/// <summary>Contains the name parts of assemblies that attribute arguments refer to.</summary>
internal static class AssemblyRef
{
	/// <summary>The version of the assemblies of this build (without the "Version=" key).</summary>
	public const string Version = AssemblyProperties.AssemblyVersion;

	/// <summary>The public key token of the factory and test assemblies (without the "PublicKeyToken=" key).</summary>
	public const string PublicKeyToken = "c45dd07c296c13ff";
}
