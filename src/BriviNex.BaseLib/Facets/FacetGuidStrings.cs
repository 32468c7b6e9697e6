namespace BriviNex.BaseLib.Facets;

/// <summary>
/// Contains GUID strings of all known standard facets.
/// </summary>
[ComVisible(false)]
public static class FacetGuidStrings
{
	/// <summary>
	/// Facet of static object info, such as <see cref="CollectionInfo"/>.
	/// </summary>
	public const string Info = "{B8C73EF7-4590-4FE4-88F5-99CA37E1034F}";

	/// <summary>
	/// Facet of static descriptions of displayed information, such as <see cref="ColumnsMap"/>.
	/// </summary>
	public const string View = "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}";
}
