/*
 * Holds fully qualified assembly display names and public key tokens as string constants in three
 * static classes, with no behavior or shared state. Each display name joins a simple name,
 * version, culture and public key token, and that token repeats a value in PublicKeyTokens, so
 * both places must change together. Being const, the values are copied into referencing code at
 * compile time, so callers must be rebuilt to see edits.
 */
namespace BriviNex.BaseLib.Internal
{

/// <summary>
/// Every entry here, including those in NoRealm, uses the same version string, so a version change
/// has to edit each one.
/// </summary>
internal static class AssemblyNames
{
	public const string VSRealmPrefix = "VS-";

	public const string RealmPrefix = "";

	public const string RoslynRealmPrefix = "Roslyn-";

	public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	/// <summary>
	/// This one and UnitTestLib carry the BriviNexTest2018 token, not BriviNex2004.
	/// </summary>
	public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

	public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	public const string BaseLibVS = "BriviNex.BaseLibVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	public const string MqttNet = "BriviNex.MqttNet, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	public const string Pcap = "BriviNex.Pcap, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

	/// <summary>
	/// Repeats three entries of the outer class with identical strings; editing one copy alone
	/// makes them diverge.
	/// </summary>
	public static class NoRealm
	{
		public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

		public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

		public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
	}
}
}

namespace BriviNex.BaseLib.Internal
{

/// <summary>
/// Bare tokens of sixteen hex digits, matching the PublicKeyToken part of the names above.
/// </summary>
internal static class PublicKeyTokens
{
	public const string BriviNex2004 = "6faddca41dacb409";

	public const string BriviNexTest2018 = "c45dd07c296c13ff";
}
}

namespace BriviNex.BaseLib.Internal
{

/// <summary>
/// Framework assembly names carry their own version and token, and do not follow the library's
/// version.
/// </summary>
internal static class SystemAssemblyNames
{
	public const string Design = "System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";

	public const string Drawing = "System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
}
}
