using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// A static class containing assembly name constants.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    internal static class AssemblyNames
    {
        /// <summary>
        /// Assembly definition name for BriviNex.BaseLib.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLib = "BriviNex.BaseLib, Version=" + AssemblyProperties.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Assembly definition name for BriviNex.BaseLibVSDesign.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibVSDesign = "BriviNex.BaseLibVSDesign, Version=" + AssemblyProperties.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Assembly definition name for BriviNex.BaseLibPresentationDesign.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibPresentationDesign = "BriviNex.BaseLibPresentation.Design, Version=" + AssemblyProperties.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Assembly definition name for BriviNex.BaseLibFactory.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=" + AssemblyProperties.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Assembly definition name for BriviNex.BaseLibForms.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibForms = "BriviNex.BaseLibForms, Version=" + AssemblyProperties.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Assembly definition name for BriviNex.BaseLibPresentation.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=" + AssemblyProperties.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Assembly definition name for BriviNex.BaseLibVSToolbox.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string BaseLibVSToolbox = "BriviNex.BaseLibVSToolbox, Version=" + AssemblyProperties.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Assembly definition name for BriviNex.UnitTestLib.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string UnitTestLib = "BriviNex.UnitTestLib, Version=" + AssemblyProperties.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;
    }
}
