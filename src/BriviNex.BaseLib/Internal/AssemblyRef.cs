// Full names of the assemblies that attribute arguments of this assembly refer to by name.

/// <summary>
/// Full names of related assemblies, as used in assembly-qualified type names.
/// </summary>
internal static class AssemblyRef
{
	public const string BriviNexBaseLibFactory =
		"BriviNex.BaseLibFactory, Version=" + BuildInfo.Version + ", Culture=neutral, PublicKeyToken=" + BuildInfo.PublicKeyToken;

	public const string BriviNexBaseLibForms =
		"BriviNex.BaseLibForms, Version=" + BuildInfo.Version + ", Culture=neutral, PublicKeyToken=" + BuildInfo.PublicKeyToken;

	// The unit test library is signed with its own key (as in the Tester attributes that name it in full).
	public const string BriviNexUnitTestLib =
		"BriviNex.UnitTestLib, Version=" + BuildInfo.Version + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
}
