/*
 * Holds the full assembly names of the related library as compile-time constants; each gives the
 * simple name, version, neutral culture and public key token. All eight share one version and one
 * token, so changing either means editing every entry. Because they are const, callers get the
 * values copied in at compile time and see a change only after they are rebuilt.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Full names of the OPC Classic assemblies.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5301:NamespaceDocClassForPublic")]
    internal static class AssemblyNames
    {
        /// <summary>
        /// A full name matches an assembly only if its version, culture and token all agree with
        /// the built file, so this string must track the build's version.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string EasyOpcClassic = "BriviNex.EasyOpcClassic, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string EasyOpcClassicDesign = "BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string EasyOpcClassicFactory = "BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string EasyOpcClassicForms = "BriviNex.EasyOpcClassicForms, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string EasyOpcClassicInternal = "BriviNex.EasyOpcClassicInternal, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// This entry and the next add an App_Web_ prefix and a processor suffix inside the simple
        /// name itself, rather than using a ProcessorArchitecture field.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string EasyOpcClassicRaw_amd64 = "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string EasyOpcClassicRaw_x86 = "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string EasyOpcClassicToolbox = "BriviNex.EasyOpcClassicToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    }
}
