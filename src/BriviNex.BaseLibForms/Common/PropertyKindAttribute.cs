using System;

namespace BriviNex.BaseLib.Forms.Common
{

/// <summary>
/// Attribute used to set the property kind (Text, Bool, etc).
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
internal sealed class PropertyKindAttribute: Attribute
{
    /// <summary>
    /// The kind is stored as given; it is set only here.
    /// </summary>
    public PropertyKindAttribute(GridItemKind kind)
    {
        this.Kind = kind;
    }

    public GridItemKind Kind { get; private set; }
}

}
