using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    ///   Names of the assemblies.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    internal static class AssemblyNames
    {
        /// <summary>
        /// These are full assembly names, so a type load by name matches only when the version,
        /// culture and public key token are identical. The token must stay equal to
        /// PublicKeyTokens.BriviNex2004, and the version must stay equal to
        /// AssemblyProperties.AssemblyVersion. When either one changes, every constant here must
        /// change with it.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        public const string BaseLib = "BriviNex.BaseLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibDesign = "BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// The simple name contains a dot ("BaseLibPresentation.Design"), unlike BaseLibDesign.
        /// Copy it exactly, because it is matched as written.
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

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibToolbox = "BriviNex.BaseLibToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// The const values are compile-time literals. They are never null, which the NotNull
        /// attribute restates for analyzers.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    }

    /// <summary>
    ///   Public key tokens.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    internal static class PublicKeyTokens
    {
        /// <summary>
        ///   Public key token of the signing key, version 2004.
        /// </summary>
        public const string BriviNex2004 = "6faddca41dacb409";
    }
}
