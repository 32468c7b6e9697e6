/*
 * Provides fully qualified display names for the product assemblies, so that types can be named in
 * strings such as facet attributes. EasyOpcForms is the one used by the writer group browse node's
 * facet, where it is appended after a comma to a full type name. The nested NoRealm class repeats
 * most of these strings unchanged, and the outer and inner values have to be kept in step by hand
 * when a version or token changes.
 */
namespace BriviNex.Easy.Internal;

/// <summary>
/// Declared in a different namespace from the BaseLib AssemblyNames class with the same name; the
/// facet attribute avoids ambiguity by writing BriviNex.Easy.Internal.AssemblyNames in full.
/// </summary>
internal static class AssemblyNames
{
    /// <summary>
    /// Empty, and none of the names below has a prefix in front of it.
    /// </summary>
    public const string RealmPrefix = "";
    public const string EasyOpcClassic = "BriviNex.EasyOpcClassic, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string EasyOpcClassicComponents = "BriviNex.EasyOpcClassicComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string EasyOpcClassicCore = "BriviNex.EasyOpcClassicCore, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    /// <summary>
    /// The two raw entries differ only in the amd64 or x86 suffix of the name; both start with
    /// App_Web_ and share version and token.
    /// </summary>
    public const string EasyOpcClassicRaw_amd64 = "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string EasyOpcClassicRaw_x86 = "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    /// <summary>
    /// This is the only name in the class signed with the c45dd07c296c13ff token; every other name
    /// uses 6faddca41dacb409.
    /// </summary>
    public const string EasyOpcFactory = "BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
    /// <summary>
    /// Referenced by the facet on UAWriterGroupBrowseNode; if this string stops matching the real
    /// assembly, that facet's type name cannot be resolved from it.
    /// </summary>
    public const string EasyOpcForms = "BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string EasyOpcPresentation = "BriviNex.EasyOpcPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string AlleRo = "BriviNex.AlleRo, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string AlleRoComponents = "BriviNex.AlleRoComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string EasyOpcVS = "BriviNex.EasyOpcVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string ServerOpcUA = "BriviNex.ServerOpcUA, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string ServerOpcUAComponents = "BriviNex.ServerOpcUAComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    /// <summary>
    /// Unlike the BaseLib counterpart this nested class is not static. It holds 11 of the 13 outer
    /// names with identical values, leaving out EasyOpcFactory and EasyOpcVS.
    /// </summary>
    public class NoRealm
    {
        public const string EasyOpcClassic = "BriviNex.EasyOpcClassic, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicComponents = "BriviNex.EasyOpcClassicComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicCore = "BriviNex.EasyOpcClassicCore, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicRaw_amd64 = "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicRaw_x86 = "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcForms = "BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcPresentation = "BriviNex.EasyOpcPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string AlleRo = "BriviNex.AlleRo, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string AlleRoComponents = "BriviNex.AlleRoComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string ServerOpcUA = "BriviNex.ServerOpcUA, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string ServerOpcUAComponents = "BriviNex.ServerOpcUAComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    }
}
