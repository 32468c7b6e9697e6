/*
 * Holds, as compile-time string constants, the full display names (simple name, version, culture
 * and public key token) of seven related assemblies, so code that must name one of them by string
 * shares a single spelling. Because the members are const, their values are copied into each
 * referencing assembly when it compiles, so a change here reaches those callers only after they
 * are rebuilt.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA
{
    /// <exclude/>
    [SuppressMessage("BriviNex.Documentation", "CX5301:NamespaceDocClassForPublic",
        Justification = "Internal.")]
    internal static class AssemblyNames
    {
        /// <summary>
        /// All seven constants carry the same version, culture and token, so a name matches only
        /// the build that agrees with all four parts.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
             Justification = "The field cannot be null.")]
        [NotNull]
        public const string AlleRo = "BriviNex.AlleRo, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
             Justification = "The field cannot be null.")]
        [NotNull]
        public const string AlleRoDesign = "BriviNex.AlleRoDesign, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
             Justification = "The field cannot be null.")]
        [NotNull]
        public const string AlleRoExtensions = "BriviNex.AlleRoExtensions, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// Each value is only a name string; nothing here loads or checks the assembly it names.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
             Justification = "The field cannot be null.")]
        [NotNull]
        public const string AlleRoFactory = "BriviNex.AlleRoFactory, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
             Justification = "The field cannot be null.")]
        [NotNull]
        public const string AlleRoInternal = "BriviNex.AlleRoInternal, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
             Justification = "The field cannot be null.")]
        [NotNull]
        public const string AlleRoForms = "BriviNex.AlleRoForms, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// A further sibling assembly would need its own constant in the same four-part form.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant",
             Justification = "The field cannot be null.")]
        [NotNull]
        public const string AlleRoToolbox = "BriviNex.AlleRoToolbox, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    }
}
