/*
 * Holds the fully qualified display names of the library's assemblies as compile-time constants,
 * each giving simple name, version, culture and public key token, so code can name an assembly in
 * a string without a reference to it. The nested NoRealm class repeats most of the same names but
 * leaves out the EasyOpcFactory and EasyOpcVS entries. Because every member is const, its value is
 * copied into each assembly that uses it when that assembly is compiled.
 */
namespace BriviNex.EasyOpc.Internal;

internal static class AssemblyNames
{
    public const string RealmPrefix = "";
    /// <summary>
    /// A fully qualified name binds only to an assembly whose identity matches every part, so the
    /// version and token here must change together with the built assemblies, and dependent
    /// assemblies must be recompiled to pick up a new value.
    /// </summary>
    public const string EasyOpcClassic = "BriviNex.EasyOpcClassic, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string EasyOpcClassicComponents = "BriviNex.EasyOpcClassicComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string EasyOpcClassicCore = "BriviNex.EasyOpcClassicCore, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    /// <summary>
    /// The raw assembly has two names, one per processor architecture suffix, and both carry an
    /// App_Web_ prefix that the other entries lack.
    /// </summary>
    public const string EasyOpcClassicRaw_amd64 = "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string EasyOpcClassicRaw_x86 = "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    /// <summary>
    /// EasyOpcFactory is the only entry whose PublicKeyToken differs from the rest, so it must
    /// follow the key that signs that assembly rather than the shared one.
    /// </summary>
    public const string EasyOpcFactory = "BriviNex.EasyOpcFactory, Version=5.82.395.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
    public const string EasyOpcForms = "BriviNex.EasyOpcForms, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string EasyOpcPresentation = "BriviNex.EasyOpcPresentation, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string AlleRo = "BriviNex.AlleRo, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string AlleRoComponents = "BriviNex.AlleRoComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string EasyOpcVS = "BriviNex.EasyOpcVS, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string ServerOpcUA = "BriviNex.ServerOpcUA, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string ServerOpcUAComponents = "BriviNex.ServerOpcUAComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public class NoRealm
    {
        /// <summary>
        /// These are the same strings as the outer constants of the same names, so editing one set
        /// without the other makes the two disagree.
        /// </summary>
        public const string EasyOpcClassic = "BriviNex.EasyOpcClassic, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicComponents = "BriviNex.EasyOpcClassicComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicCore = "BriviNex.EasyOpcClassicCore, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicRaw_amd64 = "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicRaw_x86 = "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcForms = "BriviNex.EasyOpcForms, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcPresentation = "BriviNex.EasyOpcPresentation, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string AlleRo = "BriviNex.AlleRo, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string AlleRoComponents = "BriviNex.AlleRoComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string ServerOpcUA = "BriviNex.ServerOpcUA, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string ServerOpcUAComponents = "BriviNex.ServerOpcUAComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    }
}
