namespace BriviNex.BaseLib;

/// <summary>
/// Constants shared by the assemblies of the product.
/// </summary>
[ComVisible(false)]
public static class Constants
{
	/// <summary>
	/// The version, culture and public key token parts of the full names of the assemblies of the product (as used in
	/// the assembly-qualified type names given to the testing attributes).
	/// </summary>
	public const string FullAssemblyVersionAndPublicKeyToken = "Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
}
