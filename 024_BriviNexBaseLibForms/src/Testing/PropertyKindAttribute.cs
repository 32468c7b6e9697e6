/*
 * Marks a property with a GridItemKind value. EventWithInstance attaches it, with kind
 * EventParameter, to each event-parameter descriptor it builds.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace BriviNex.BaseLib.Forms.Testing
{

[AttributeUsage(AttributeTargets.Property)]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
internal sealed class PropertyKindAttribute : Attribute
{

    public PropertyKindAttribute(GridItemKind kind)
    {
        this.Kind = kind;
    }

    public GridItemKind Kind { get; private set; }

}

}
