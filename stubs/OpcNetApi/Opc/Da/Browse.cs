// Stand-in for the OPC Classic .NET API (not the real library): browsing the DA address space (filters, returned
// elements, and the continuation point of a browse that returned only part of the elements).
using System;

namespace Opc.Da;

[Serializable]
internal class BrowseFilters : ICloneable
{
    /// <summary>At most this many elements per call; 0 means no limit.</summary>
    public int MaxElementsReturned { get; set; }

    public browseFilter BrowseFilter { get; set; } = browseFilter.all;

    /// <summary>A wildcard pattern ('*', '?', '#', [list]) the element name must match; null for any.</summary>
    public string ElementNameFilter { get; set; }

    public string VendorFilter { get; set; }

    public bool ReturnAllProperties { get; set; }

    public PropertyID[] PropertyIDs { get; set; }

    public bool ReturnPropertyValues { get; set; }

    public virtual object Clone() => MemberwiseClone();
}

[Serializable]
internal class BrowseElement : ICloneable
{
    public string Name { get; set; }

    public string ItemName { get; set; }

    public string ItemPath { get; set; }

    public bool IsItem { get; set; }

    public bool HasChildren { get; set; }

    public ItemProperty[] Properties { get; set; } = new ItemProperty[0];

    public virtual object Clone() => MemberwiseClone();
}

/// <summary>Where a browse left off; passed to BrowseNext to get the remaining elements.</summary>
[Serializable]
internal class BrowsePosition : IDisposable, ICloneable
{
    public BrowsePosition(ItemIdentifier itemID, BrowseFilters filters)
    {
        ItemID = itemID;
        Filters = (BrowseFilters)filters?.Clone();
    }

    public ItemIdentifier ItemID { get; }

    public BrowseFilters Filters { get; }

    /// <summary>The elements not returned yet.</summary>
    internal BrowseElement[] Remaining { get; set; }

    public virtual void Dispose()
    {
        Remaining = null;
    }

    public virtual object Clone() => MemberwiseClone();
}
