using System.Diagnostics.Contracts;
using JetBrains.Annotations;


namespace BriviNex.BaseLib
{
/// <summary>
/// Names of .NET Framework assemblies, used where a type must be given by assembly-qualified
/// string.
/// </summary>
internal static class SystemAssemblyNames
{
	// Names of .NET Framework assemblies.
	// IMPORTANT: Version definition needs to match the target of the compilation.
	// i.e. .NET 2.0: Version=2.0.0.0
	//.        .NET 4.0: Version=4.0.0.0

	// Note that version numbers are not a 100% necessary here, since when using GAC, assembly binding redirect
	// even across major version number will be going on. But it is cleaner to provide it.

	[NotNull]
	public const string Design = "System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";

	// ------- Code contracts -------
	[ContractInvariantMethod]
	[UsedImplicitly]
	static void ClassInvariant()
	{
		// Design is a non-null literal constant, so this invariant always holds.
		Contract.Invariant(Design != null, null, "Design != null");
	}
}
}
