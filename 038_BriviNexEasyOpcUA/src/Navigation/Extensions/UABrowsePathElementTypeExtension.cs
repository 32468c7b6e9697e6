using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Navigation.Extensions
{
    /// <summary>
    /// Provides extension methods for the <see cref="UABrowsePathElementType"/> enumeration type.
    /// </summary>
    [ComVisible(false)]
    public static class UABrowsePathElementTypeExtension
    {
        /// <summary>
        /// Whether the reference is inverse.
        /// </summary>
        /// <param name="elementType">OPC-UA browse path element type.</param>
        /// <returns>True if the reference specified by the enum value is inverse..</returns>
        [JetBrains.Annotations.Pure, System.Diagnostics.Contracts.Pure]
        public static bool ReferenceIsInverse(this UABrowsePathElementType elementType)
        {
            // Only InverseReference counts as inverse. Every other element type is treated as
            // forward.
            return elementType == UABrowsePathElementType.InverseReference;
        }

        /// <summary>
        /// Whether the reference type is implied by the reference element type or by the context.
        /// </summary>
        /// <param name="elementType">OPC-UA browse path element type.</param>
        /// <returns>True if the reference type is implied by the reference element type or by the context.</returns>
        [JetBrains.Annotations.Pure, System.Diagnostics.Contracts.Pure]
        public static bool ReferenceTypeImplied(this UABrowsePathElementType elementType)
        {
            // Only AnyHierarchical and AnyComponent imply their reference type. All other element
            // types need an explicit reference type identifier.
            return
                (elementType == UABrowsePathElementType.AnyHierarchical) ||
                (elementType == UABrowsePathElementType.AnyComponent);
        }
    }
}
