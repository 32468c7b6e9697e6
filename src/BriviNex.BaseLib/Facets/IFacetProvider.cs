using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Facets;

/// <summary>
/// Provides a facet of a specified type, given an object.
/// </summary>
/// <typeparam name="TFacet">The base interface (when it exists) or the base class of the facet.</typeparam>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IFacetProvider<out TFacet> where TFacet : class
{
	/// <summary>
	/// Gets the GUIDs of facets which the provided object supports.
	/// </summary>
	[NotNull]
	ISet<Guid> GetFacetGuids([NotNull] object obj);

	/// <summary>
	/// Gets a facet for a given object, of a specified facet family GUID.
	/// </summary>
	/// <param name="obj">Object for which to get the facet.</param>
	/// <param name="facetGuid">GUID of the facet to get.</param>
	/// <param name="context">Context further specifying the object state.</param>
	[CanBeNull]
	TFacet? GetObjectFacet([NotNull] object obj, Guid facetGuid, [CanBeNull] object? context);
}
