namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Names of strongly-named assemblies.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Documentation", "CX5301:NamespaceDocClassForPublic")]
    internal static class AssemblyNames
    {
        /// <summary>
        /// Name of the BriviNex.AlleRo.dll assembly.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string AlleRo = "BriviNex.AlleRo, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// Name of the BriviNex.AlleRoDesign.dll assembly.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string AlleRoDesign = "BriviNex.AlleRoDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// Name of the BriviNex.AlleRoFactory.dll assembly.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string AlleRoFactory = "BriviNex.AlleRoFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// Name of the BriviNex.AlleRoForms.dll assembly.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string AlleRoForms = "BriviNex.AlleRoForms, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// Name of the BriviNex.AlleRoToolbox.dll assembly.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string AlleRoToolbox = "BriviNex.AlleRoToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    }
} // namespace BriviNex.EasyOpc.UA
