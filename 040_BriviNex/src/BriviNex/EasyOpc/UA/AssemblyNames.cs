/*
 * Holds the full names of the AlleRo assemblies as compile-time constants, each giving name,
 * version, neutral culture and public key token, for places that refer to an assembly or a type by
 * string.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Names of the assemblies.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5301:NamespaceDocClassForPublic")]
    internal static class AssemblyNames
    {
        /// <summary>
        /// The version and token in each string are literals equal to
        /// AssemblyProperties.AssemblyVersion and PublicKeyTokens.BriviNex2004. A change to either
        /// value has to be repeated in every constant here.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string AlleRo = "BriviNex.AlleRo, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string AlleRoDesign = "BriviNex.AlleRoDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string AlleRoFactory = "BriviNex.AlleRoFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string AlleRoForms = "BriviNex.AlleRoForms, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string AlleRoToolbox = "BriviNex.AlleRoToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    }
}
