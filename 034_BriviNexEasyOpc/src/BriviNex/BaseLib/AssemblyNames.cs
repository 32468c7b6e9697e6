/*
 * Holds the full names of the base library, its design, factory, forms, presentation and toolbox
 * assemblies, and the unit test library, as const strings copied into callers at compile time. All
 * eight share one version and one public key token, so a version change means editing every
 * literal and rebuilding the callers.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Full names of the base library assemblies.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    internal static class AssemblyNames
    {
        /// <summary>
        /// The rule noted below on BaseLibDesign applies to each entry here: the token in every
        /// string must match PublicKeyTokens.BriviNex2004.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        public const string BaseLib = "BriviNex.BaseLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// The token must stay equal to PublicKeyTokens.BriviNex2004, because the two are not
        /// linked in code.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibDesign = "BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// The simple name has a dot before Design, unlike BaseLibDesign above, and the string must
        /// match the built assembly's name exactly.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibPresentationDesign = "BriviNex.BaseLibPresentation.Design, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// Differs from BaseLibPresentationDesign only by that entry's .Design suffix.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibToolbox = "BriviNex.BaseLibToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// The unit test library carries the same version and token as the runtime libraries.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    }
}
