using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;


namespace BriviNex.BaseLib
{
[SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
internal static class AssemblyNames
{
	/// <summary>
	/// NotNull states the constant is never null, which a const string literal already guarantees;
	/// the suppression stops the analyzer from asking for an invariant that would only restate it.
	/// </summary>
	[NotNull]
	[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
	public const string BaseLib = "BriviNex.BaseLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	[NotNull]
	[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
	public const string BaseLibVSDesign = "BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	/// <summary>
	/// Unlike its neighbours, this simple name ends in a dotted ".Design" suffix rather than a
	/// joined one, so it must be copied exactly.
	/// </summary>
	[NotNull]
	[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
	public const string BaseLibPresentationDesign = "BriviNex.BaseLibPresentation.Design, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	[NotNull]
	[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
	public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	[NotNull]
	[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
	public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	[NotNull]
	[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
	public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	[NotNull]
	[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
	public const string BaseLibVSToolbox = "BriviNex.BaseLibVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	/// <summary>
	/// This name follows the same version and token as the library names, so it changes with them
	/// on any version bump.
	/// </summary>
	[NotNull]
	[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
	public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
}

[SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
internal static class PublicKeyTokens
{
	/// <summary>
	/// Must equal the PublicKeyToken part of every name in AssemblyNames; changing one without the
	/// others makes those strings name a different assembly.
	/// </summary>
	public const string BriviNex2004 = "6faddca41dacb409";
}
}
