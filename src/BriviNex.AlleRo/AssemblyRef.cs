// Full names (and name parts) of the assemblies that attribute arguments of this assembly refer to by name.

/// <summary>Contains the names of assemblies that attribute arguments refer to.</summary>
internal static class AssemblyRef
{
	/// <summary>The version part of an assembly name.</summary>
	public const string Version = "Version=" + AssemblyProperties.AssemblyVersion;

	/// <summary>The culture part of an assembly name.</summary>
	public const string Culture = "Culture=neutral";

	/// <summary>The public key token part of the name of the factory and test assemblies.</summary>
	public const string PublicKeyToken = "PublicKeyToken=c45dd07c296c13ff";

	/// <summary>The full name of the BaseLibForms assembly.</summary>
	public const string BaseLibFormsAssemblyRef = "BriviNex.BaseLibForms, " + Version + ", " + Culture + ", PublicKeyToken=6faddca41dacb409";

	/// <summary>The full name of the EasyOpcFactory assembly.</summary>
	public const string BriviNex_EasyOpcFactory = "BriviNex.EasyOpcFactory, " + Version + ", " + Culture + ", " + PublicKeyToken;

	/// <summary>The full name of the EasyOpcFactory assembly.</summary>
	public const string EasyOpcFactoryAssemblyRef = BriviNex_EasyOpcFactory;

	/// <summary>The full name of the UnitTestLib assembly.</summary>
	public const string BriviNex_UnitTestLib = "BriviNex.UnitTestLib, " + Version + ", " + Culture + ", " + PublicKeyToken;

	/// <summary>The full name of the UnitTestLib assembly.</summary>
	public const string UnitTestLibAssemblyRef = BriviNex_UnitTestLib;
}
