/*
 * Derives two flags from a browse path element type; the element class exposes them through its
 * ReferenceIsInverse and ReferenceTypeImplied properties.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace.Extensions
{
    #region Using Directives

    using System.CodeDom.Compiler;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    #endregion

    [ComVisible(false)]
    public static class UABrowsePathElementTypeExtension
    {
        #region Public Extension Methods

        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool ReferenceIsInverse(this UABrowsePathElementType elementType)
        {
            // Only InverseReference counts as inverse; every other type, Custom included, yields
            // false.
            return
                (elementType == UABrowsePathElementType.InverseReference);
        }

        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool ReferenceTypeImplied(this UABrowsePathElementType elementType)
        {
            // True exactly for the two types whose reference type and subtype flag are fixed by
            // the type itself.
            return
                (elementType == UABrowsePathElementType.AnyHierarchical) ||
                (elementType == UABrowsePathElementType.AnyComponent);
        }
        #endregion
    }
}
