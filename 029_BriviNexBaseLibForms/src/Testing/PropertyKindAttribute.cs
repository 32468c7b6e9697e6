/*
 * Attribute that marks a property with a GridItemKind value, such as the MethodReturnedValue kind
 * attached to the return-value descriptor built for reflected methods. The kind is fixed at
 * construction and exposed read-only through Kind.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// Provides access to GridItemKind enumeration value from C#-specific attribute.
    /// </summary>
#pragma warning disable 618    
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
#pragma warning restore 618
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyKindAttribute : Attribute
    {
        public PropertyKindAttribute(GridItemKind kind)
        {
            Kind = kind;
        }

        public GridItemKind Kind { get; private set; }
    }
}
