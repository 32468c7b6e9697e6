/*
 * Supplies full assembly display names, each joining a simple name with a version, neutral culture
 * and public key token, in the string form used to load an assembly or resolve a type by name. The
 * outer class lists the names for the currently active realm, and the nested NoRealm class repeats
 * a subset for the realm-independent case; every pair shown holds identical text. Because the
 * members are const, their values are copied into each calling assembly when it is compiled, so a
 * changed string reaches callers only after they are rebuilt.
 */
namespace BriviNex.Easy.Internal
{
    /// <summary>
    /// Properties that identify other assemblies.
    /// </summary>
    internal static class AssemblyNames
    {
        /// <summary>
        /// Empty, so no realm prefix is applied; the names below are written out in full and do not
        /// read this constant.
        /// </summary>
        public const string RealmPrefix = @"";

        /// <summary>
        /// Every version here equals the AssemblyVersion constant in AssemblyProperties, and all
        /// entries except EasyOpcFactory share one public key token. Where a NoRealm twin exists it
        /// holds the same string, so keeping the two equal needs both edits.
        /// </summary>
        public const string EasyOpcClassic =
            "BriviNex.EasyOpcClassic, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string EasyOpcClassicComponents =
            "BriviNex.EasyOpcClassicComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string EasyOpcClassicCore =
            "BriviNex.EasyOpcClassicCore, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// The raw assembly comes in two platform-specific builds, amd64 and x86, whose simple
        /// names carry an App_Web_ prefix and a platform suffix.
        /// </summary>
        public const string EasyOpcClassicRaw_amd64 =
            "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string EasyOpcClassicRaw_x86 =
            "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// Uses a different public key token from every other entry here, and has no NoRealm
        /// counterpart, so only the realm-specific name exists for it.
        /// </summary>
        public const string EasyOpcFactory =
            "BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

        public const string EasyOpcForms =
            "BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string EasyOpcPresentation =
            "BriviNex.EasyOpcPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string AlleRo =
            "BriviNex.AlleRo, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string AlleRoComponents =
            "BriviNex.AlleRoComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// Like EasyOpcFactory, this entry appears only in the outer group.
        /// </summary>
        public const string EasyOpcVS =
            "BriviNex.EasyOpcVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string ServerOpcUA =
            "BriviNex.ServerOpcUA, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string ServerOpcUAComponents =
            "BriviNex.ServerOpcUAComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        #region NoRealm Group

        /// <summary>
        /// Assembly names for "No Realm".
        /// </summary>
        /// <remarks>
        /// Whereas the names in the outer group (the one that doesn't contain <c>NoRealm</c> represent the
        /// assembly names in the currently active realm, these names represent (currently) defined assembly names
        /// in the "No Realm" realm (which represents general, realm-independent assembly names).
        /// </remarks>
        public class NoRealm
        {
            /// <summary>
            /// AssemblyNames.NoRealm.EasyOpcClassic and AssemblyNames.EasyOpcClassic are separate
            /// constants that currently hold the same text, so changing one does not change the
            /// other.
            /// </summary>
            public const string EasyOpcClassic =
                "BriviNex.EasyOpcClassic, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

            public const string EasyOpcClassicComponents =
                "BriviNex.EasyOpcClassicComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

            public const string EasyOpcClassicCore =
                "BriviNex.EasyOpcClassicCore, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

            public const string EasyOpcClassicRaw_amd64 =
                "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

            public const string EasyOpcClassicRaw_x86 =
                "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

            public const string EasyOpcForms =
                "BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

            public const string EasyOpcPresentation =
                "BriviNex.EasyOpcPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

            public const string AlleRo =
                "BriviNex.AlleRo, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

            public const string AlleRoComponents =
                "BriviNex.AlleRoComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

            public const string ServerOpcUA =
                "BriviNex.ServerOpcUA, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

            public const string ServerOpcUAComponents =
                "BriviNex.ServerOpcUAComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        }

        #endregion
    }
}
