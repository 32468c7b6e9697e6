/*
 * Holds the full display names of the product's assemblies (simple name, version, culture and
 * public key token) as compile-time constants. Because they are const, they can be joined into
 * attribute arguments. For example, BrowseImageSize's Editor attribute appends BaseLibVSDesign
 * after a type name and a comma. That gives an assembly-qualified type name, resolved from the
 * string at design time rather than through a compile-time reference.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Full names of the assemblies used in the product.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    internal static class AssemblyNames
    {
        /// <summary>
        /// A typo in any part of such a name shows up only at run time, when loading by this string
        /// fails.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        public const string BaseLib = "BriviNex.BaseLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// The token inside every name here must equal PublicKeyTokens.BriviNex2004. When the
        /// version changes, all entries and AssemblyProperties must change together.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibVSDesign = "BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// Unlike BaseLibVSDesign, the simple name here has a dot before Design. It must stay
        /// exactly as the assembly is named, or resolution fails.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibPresentationDesign = "BriviNex.BaseLibPresentation.Design, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibVSToolbox = "BriviNex.BaseLibVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    }
}
