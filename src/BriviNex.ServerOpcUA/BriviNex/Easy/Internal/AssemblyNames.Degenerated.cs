/*
 * Lists the full display names of a second group of assemblies as constants, each with version,
 * culture and public key token, so the names can be used in strings and attributes where a type
 * reference is not possible. A nested NoRealm class repeats most of them with identical text.
 */
namespace BriviNex.Easy.Internal
{
    /// <summary>
    /// Names of BriviNex assemblies.
    /// </summary>
    internal static class AssemblyNames
    {
        #region Constants

        /// <summary>
        /// This sits beside the names rather than being joined into them; none of the constants
        /// below use it.
        /// </summary>
        public const string RealmPrefix = "";

        /// <summary>
        /// Every name follows the same pattern: simple name, Version, Culture=neutral,
        /// PublicKeyToken. A version change must be applied to every string in both this class and
        /// NoRealm.
        /// </summary>
        public const string EasyOpcClassic = "BriviNex.EasyOpcClassic, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string EasyOpcClassicComponents = "BriviNex.EasyOpcClassicComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string EasyOpcClassicCore = "BriviNex.EasyOpcClassicCore, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// The raw assembly comes in two builds, one per processor architecture (amd64 and x86).
        /// Unlike the rest, both names start with App_Web_.
        /// </summary>
        public const string EasyOpcClassicRaw_amd64 = "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string EasyOpcClassicRaw_x86 = "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// EasyOpcFactory is the only name here whose public key token differs from the others. It
        /// is also one of the two names with no NoRealm counterpart.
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
        /// This NoRealm is a plain class, not a static one. Its eleven constants match the outer
        /// ones of the same name exactly, leaving out only EasyOpcFactory and EasyOpcVS.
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
        #endregion
    }
}
