using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;


namespace BriviNex.EasyOpc
{
[SuppressMessage("BriviNex.Documentation", "CX5301:NamespaceDocClassForPublic")]
internal static class AssemblyNames
{
	[NotNull]
	[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
	public const string EasyOpcClassic = "BriviNex.EasyOpcClassic, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	/// <summary>
	/// The two raw names differ only in their amd64 or x86 suffix and carry an App_Web_ prefix that
	/// the other names lack; that prefix is part of the name and must be kept when editing.
	/// </summary>
	[NotNull]
	[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
	public const string EasyOpcClassicRaw_amd64 = "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	[NotNull]
	[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
	public const string EasyOpcClassicRaw_x86 = "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	[NotNull]
	[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
	public const string EasyOpcVSDesign = "BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	[NotNull]
	[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
	public const string EasyOpcFactory = "BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	[NotNull]
	[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
	public const string EasyOpcForms = "BriviNex.EasyOpcForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	[NotNull]
	[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
	public const string EasyOpcVSToolbox = "BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

	/// <summary>
	/// AlleRo uses the same version and token as the rest, so it moves with the others on any
	/// version change.
	/// </summary>
	[NotNull]
	[SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
	public const string AlleRo = "BriviNex.AlleRo, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
}
}
