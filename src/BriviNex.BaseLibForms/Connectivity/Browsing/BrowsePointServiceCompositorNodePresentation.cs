using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Connectivity.Point.Composition;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Connectivity.Browsing
{

[InheritTestersAttribute(false)]
[UsedImplicitly]
internal class BrowsePointServiceCompositorNodePresentation : CompositeNodePresentation
{

#region Construction

/// <param name="browsePointServiceCompositor">
/// </param>
/// 
/// <param name="addedBrowsePointServiceSet">
/// The set of browse point services already added. A service will not be added if it is already
/// contained in this set.
/// </param>

#endregion
public BrowsePointServiceCompositorNodePresentation([NotNull, ElementsNotNull] BrowsePointServiceCompositor browsePointServiceCompositor,
    [NotNull, ElementsNotNull] ISet<IBrowsePointService> addedBrowsePointServiceSet)
{
    BrowsePointServiceCompositor = browsePointServiceCompositor;

    foreach (var browsePointService in BrowsePointServiceCompositor)
    {
        // ISet.Add returns false for a service already in the shared set, so each service is
        // presented at most once. A service is marked as added before its facet is looked up, and
        // the same set is passed into that lookup.
        if (! addedBrowsePointServiceSet.Add(browsePointService))
            continue;
        var objectFacet = FacetProvider.GetObjectFacet<INodePresentation>(browsePointService,
            "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}", addedBrowsePointServiceSet);
        // A service without an INodePresentation facet stays in the set but adds nothing to this
        // composite.
        if (objectFacet != null)
        {
            Add(objectFacet);
            continue;
        }
    }

    // The attribute-based presentation of the compositor type itself is always added last, after
    // those of its services.
    Add(new AttributeBasedNodePresentation(new[] { typeof(BrowsePointServiceCompositor) }));
}

#region Facets

/// <summary>
/// The facet provider of this instance.
/// </summary>

#endregion
[NotNull]
public IFacetProvider<INodePresentation> FacetProvider { get; } = new AttributeBasedFacetProvider<INodePresentation>();

#region Data Part

/// <summary>
/// The point service compositor.
/// </summary>

#endregion
[NotNull, ElementsNotNull]
public BrowsePointServiceCompositor BrowsePointServiceCompositor { get; }

#region Invariants

[UsedImplicitly]
private void ObjectInvariant()
{
}

#endregion

} //class
} //namespace
