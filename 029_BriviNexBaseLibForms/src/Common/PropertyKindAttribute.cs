using System;
using System.Diagnostics.CodeAnalysis;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Indicates the kind of a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal sealed class PropertyKindAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the attribute class.
        /// </summary>
        /// <param name="kind">Kind.</param>
        public PropertyKindAttribute(GridItemKind kind)
        {
            // Set once here; the kind lets the grid tell apart items such as a method's returned
            // value.
            Kind = kind;
        }

        #region Properties

        /// <summary>
        /// Kind.
        /// </summary>
        public GridItemKind Kind { get; private set; }

        #endregion
    }
}
