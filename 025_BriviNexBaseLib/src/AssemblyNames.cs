using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    ///    Defines string constants for assembly names.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Documentation", "CX5302" +
        ":NamespaceDocClassForNonPublic")]
    static class AssemblyNames
    {
        /// <summary>
        ///    Base library.
        /// </summary>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103" +
            ":FieldNotNullInvariant")]
        public const string BaseLib =
            "BriviNex.BaseLib, Version=5.50.405.1, Culture=neutral, " +
            "PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Visual Studio Designer extension to the base library.
        /// </summary>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103" +
            ":FieldNotNullInvariant")]
        public const string BaseLibVSDesign =
            "BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, " +
            "PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Presentation extension to the base library.
        /// </summary>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103" +
            ":FieldNotNullInvariant")]
        public const string BaseLibPresentationDesign =
            "BriviNex.BaseLibPresentation.Design, Version=5.50.405.1, Culture=neutral, " +
            "PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        ///    Base factory library.
        /// </summary>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103" +
            ":FieldNotNullInvariant")]
        public const string BaseLibFactory =
            "BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, " +
            "PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        ///    Base libary for Windows Forms.
        /// </summary>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103" +
            ":FieldNotNullInvariant")]
        public const string BaseLibForms =
            "BriviNex.BaseLibForms, Version=5.50.405.1, Culture=neutral, " +
            "PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        ///    Base libary for Presentation.
        /// </summary>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103" +
            ":FieldNotNullInvariant")]
        public const string BaseLibPresentation =
            "BriviNex.BaseLibPresentation, Version=5.50.405.1, Culture=neutral, " +
            "PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        ///    Base library - Visual Studio Toolbox extension.
        /// </summary>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103" +
            ":FieldNotNullInvariant")]
        public const string BaseLibVSToolbox =
            "BriviNex.BaseLibVSToolbox, Version=5.50.405.1, Culture=neutral, " +
            "PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        ///    Unit testing library.
        /// </summary>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103" +
            ":FieldNotNullInvariant")]
        public const string UnitTestLib =
            "BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, " +
            "PublicKeyToken=" + PublicKeyTokens.BriviNex2004;
    }
}
