// ReSharper disable InconsistentNaming
namespace BriviNex.EasyOpc.Internal
{
    /// <summary>
    /// Contains string constants of complete BriviNex assembly names.
    /// </summary>
    // Internal class.
    // Used for the class library internal implementation; not to be used by end-user code.
    internal static class AssemblyNames
    {
        // ReSharper restore InconsistentNaming
        /// <summary></summary>
        // ReSharper disable once InconsistentNaming
        public const string RealmPrefix = "";
        /// <summary></summary>
        public const string EasyOpcClassic = RealmPrefix + "BriviNex.EasyOpcClassic, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary></summary>
        public const string EasyOpcClassicComponents = RealmPrefix + "BriviNex.EasyOpcClassicComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary></summary>
        public const string EasyOpcClassicCore = RealmPrefix + "BriviNex.EasyOpcClassicCore, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary></summary>
        public const string EasyOpcClassicRaw_amd64 = RealmPrefix + "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary></summary>
        public const string EasyOpcClassicRaw_x86 = RealmPrefix + "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary></summary>
        public const string EasyOpcFactory = RealmPrefix + "BriviNex.EasyOpcFactory, Version=5.82.395.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
        /// <summary></summary>
        public const string EasyOpcForms = RealmPrefix + "BriviNex.EasyOpcForms, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary></summary>
        public const string EasyOpcPresentation = RealmPrefix + "BriviNex.EasyOpcPresentation, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary></summary>
        public const string AlleRo = RealmPrefix + "BriviNex.AlleRo, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary></summary>
        public const string AlleRoComponents = RealmPrefix + "BriviNex.AlleRoComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary></summary>
        public const string EasyOpcVS = RealmPrefix + "BriviNex.EasyOpcVS, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary></summary>
        public const string ServerOpcUA = RealmPrefix + "BriviNex.ServerOpcUA, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary></summary>
        public const string ServerOpcUAComponents = RealmPrefix + "BriviNex.ServerOpcUAComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";


        /// <summary>
        /// Contains string constants of assembly names that do not include the realm prefix.
        /// These constants should be used with caution, only for design-time and runtime purposes when no setup is involved.
        /// </summary>
        // Internal class.
        // Used for the class library internal implementation; not to be used by end-user code.
        public class NoRealm
        {
            /// <summary></summary>
            public const string EasyOpcClassic = "BriviNex.EasyOpcClassic, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            /// <summary></summary>
            public const string EasyOpcClassicComponents = "BriviNex.EasyOpcClassicComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            /// <summary></summary>
            public const string EasyOpcClassicCore = "BriviNex.EasyOpcClassicCore, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            /// <summary></summary>
            public const string EasyOpcClassicRaw_amd64 = "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            /// <summary></summary>
            public const string EasyOpcClassicRaw_x86 = "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            /// <summary></summary>
            public const string EasyOpcForms = "BriviNex.EasyOpcForms, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            /// <summary></summary>
            public const string EasyOpcPresentation = "BriviNex.EasyOpcPresentation, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            /// <summary></summary>
            public const string AlleRo = "BriviNex.AlleRo, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            /// <summary></summary>
            public const string AlleRoComponents = "BriviNex.AlleRoComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            /// <summary></summary>
            public const string ServerOpcUA = "BriviNex.ServerOpcUA, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            /// <summary></summary>
            public const string ServerOpcUAComponents = "BriviNex.ServerOpcUAComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        }


    }
}
