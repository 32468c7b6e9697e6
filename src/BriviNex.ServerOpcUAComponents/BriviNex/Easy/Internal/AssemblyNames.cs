/*
 * Declares, as const strings, the strong names of the EasyOpc, AlleRo and OPC UA server
 * assemblies, each in the .NET form of simple name, Version, Culture and PublicKeyToken. The
 * nested NoRealm class repeats eleven of the thirteen names under the same identifiers, leaving
 * out EasyOpcFactory and EasyOpcVS. Since the members are const, their text is copied into each
 * caller at compile time.
 */
namespace BriviNex.Easy.Internal
{
    /// <summary>
    /// Contains strong names (or their parts) that optionally associates the name with a specific version of the assembly.
    /// </summary>
    internal static class AssemblyNames
    {
        public const string RealmPrefix = "";
        /// <summary>
        /// All names repeat the literal version from AssemblyProperties; editing one does not
        /// update the others.
        /// </summary>
        public const string EasyOpcClassic = "BriviNex.EasyOpcClassic, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicComponents = "BriviNex.EasyOpcClassicComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicCore = "BriviNex.EasyOpcClassicCore, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary>
        /// The two Raw names carry an App_Web_ prefix and differ from each other only in their
        /// .amd64 or .x86 suffix.
        /// </summary>
        public const string EasyOpcClassicRaw_amd64 = "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicRaw_x86 = "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary>
        /// EasyOpcFactory is the only name here with token c45dd07c296c13ff, the BaseLib
        /// PublicKeyTokens.BriviNexTest2018 value; the rest use 6faddca41dacb409.
        /// </summary>
        public const string EasyOpcFactory = "BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
        public const string EasyOpcForms = "BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcPresentation = "BriviNex.EasyOpcPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string AlleRo = "BriviNex.AlleRo, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string AlleRoComponents = "BriviNex.AlleRoComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcVS = "BriviNex.EasyOpcVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string ServerOpcUA = "BriviNex.ServerOpcUA, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string ServerOpcUAComponents = "BriviNex.ServerOpcUAComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// Each member refers to the outer constant rather than repeating the text, so a change to
        /// an outer name flows into NoRealm on the next build.
        /// </summary>
        public class NoRealm
        {
            public const string EasyOpcClassic = AssemblyNames.EasyOpcClassic;
            public const string EasyOpcClassicComponents = AssemblyNames.EasyOpcClassicComponents;
            public const string EasyOpcClassicCore = AssemblyNames.EasyOpcClassicCore;
            public const string EasyOpcClassicRaw_amd64 = AssemblyNames.EasyOpcClassicRaw_amd64;
            public const string EasyOpcClassicRaw_x86 = AssemblyNames.EasyOpcClassicRaw_x86;
            public const string EasyOpcForms = AssemblyNames.EasyOpcForms;
            public const string EasyOpcPresentation = AssemblyNames.EasyOpcPresentation;
            public const string AlleRo = AssemblyNames.AlleRo;
            public const string AlleRoComponents = AssemblyNames.AlleRoComponents;
            public const string ServerOpcUA = AssemblyNames.ServerOpcUA;
            public const string ServerOpcUAComponents = AssemblyNames.ServerOpcUAComponents;
        }
    }
}
