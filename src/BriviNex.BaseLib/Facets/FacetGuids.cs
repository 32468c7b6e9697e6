using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Facets
{

/// <summary>
/// GUIDs of the standard facets.
/// </summary>
[ComVisible(false)]
public static class FacetGuids
{

    /// <summary>
    /// The GUID of the <see cref="IInfoFacet"/> facet.
    /// </summary>
    public static readonly Guid Info = new Guid("{B8C73EF7-4590-4FE4-88F5-99CA37E1034F}");

    /// <summary>
    /// The GUID of the <see cref="IViewFacet"/> facet.
    /// </summary>
    public static readonly Guid View = new Guid("{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}");

}

}
