using System.Collections;

using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Licensing
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Special comparer of license field names. The field names are weird. We try to allow writing out
/// binary-identical license (write out what was read).
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[System.ComponentModel.ImmutableObject(true)]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[System.Runtime.InteropServices.ComVisible(false)]
public class BinaryCompatibilityLicenseFieldNameComparer : System.Collections.Generic.IComparer<string>
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// The field names as in actual licenses.
	/// </summary>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	[JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemNotNull]
	private static readonly string[] BackwardCompatibleOrder = [
		"PlatformRestrictions",
		"NotAfter",
		"VersionNumberCovered",
		"TopicLRUSizeLimit",
		"RunOnServer",
		"SubjectName",
		"OptionRestrictions",
		"AllPurposeStations",
		"SerialNumber",
		"IssuerName",
		"ClientLRUSizeLimit",
		"NotBefore",
		"Hidden",
		"CallerRestrictions",
		"ExtraRuntimeStations",
		"Type",
		"ReleaseDateCovered",
		"ID",
		"RunTimeLimit",
	];

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// The singleton instance.
	/// </summary>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	[JetBrains.Annotations.NotNull]
	public static readonly BinaryCompatibilityLicenseFieldNameComparer Instance =
		new BinaryCompatibilityLicenseFieldNameComparer();

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Comparer implementation.
	/// </summary>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	public int Compare([JetBrains.Annotations.CanBeNull] string x, [JetBrains.Annotations.CanBeNull] string y)
	{
		// A null name sorts before any non-null name, and two nulls are equal, so the ordering
		// stays total for sorted collections.
		if ((x == null) && (y == null))
			return 0;
		if (x == null)
			return -1;
		if (y == null)
			return 1;

		// IndexOf is a linear scan using string equality, so matching is case-sensitive;
		// "serialnumber" is treated as an unknown name.
		int xIndex = System.Array.IndexOf(BackwardCompatibleOrder, x);
		int yIndex = System.Array.IndexOf(BackwardCompatibleOrder, y);
		// Names outside the list fall back to ordinal comparison, so their relative order does not
		// depend on culture.
		if ((xIndex < 0) && (yIndex < 0))
		{
			// Neither is found in the order list - just compare alphabetically
			return System.StringComparer.Ordinal.Compare(x, y);
		}
		// Known names always come before unknown ones. For example, "ID" (index 17) sorts before
		// "Zeta", which is not in the list.
		if (xIndex < 0)
			return 1; // yIndex is present
		if (yIndex < 0)
			return -1; // xIndex is present
		// Known names are ordered by their position in the list, not alphabetically. For example,
		// "NotAfter" (1) sorts before "SerialNumber" (8), which sorts before "ID" (17). Reordering
		// the array changes the field order in any rewritten license.
		return Int32Comparer.Instance.Compare(xIndex, yIndex);
	}
} // class BinaryCompatibilityLicenseFieldNameComparer

} // namespace BriviNex.BaseLib.Licensing
