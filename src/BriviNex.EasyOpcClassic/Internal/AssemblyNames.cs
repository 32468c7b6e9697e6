using System.Diagnostics.CodeAnalysis;

// ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc.Internal
{
    /// <summary>Full names of the product assemblies.</summary>
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    [SuppressMessage("Design", "CA1034:Nested types should not be visible", Justification = "<Pending>")]
    [SuppressMessage("Design", "CA1708:Identifiers should differ by more than case", Justification = "<Pending>")]
    internal static class AssemblyNames
    {
        /// <summary>Realm prefix used in assembly names (empty).</summary>
        public const string RealmPrefix = "";

        #region assemblies

        /// <summary>Name of the "BriviNex.EasyOpcClassic" assembly. (Not recommended, may be ambiguous.)</summary>
        public const string EasyOpcClassic = "BriviNex.EasyOpcClassic, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        
        /// <summary>Name of the "BriviNex.EasyOpcClassicComponents" assembly. (Not recommended, may be ambiguous.)</summary>
        public const string EasyOpcClassicComponents = "BriviNex.EasyOpcClassicComponents, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        
        /// <summary>Name of the "BriviNex.EasyOpcClassicCore" assembly. (Not recommended, may be ambiguous.)</summary>
        public const string EasyOpcClassicCore = "BriviNex.EasyOpcClassicCore, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        
        /// <summary>Name of the "App_Web_BriviNex.EasyOpcClassicRaw.amd64" assembly. (Not recommended, may be ambiguous.)</summary>
        public const string EasyOpcClassicRaw_amd64 = "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        
        /// <summary>Name of the "App_Web_BriviNex.EasyOpcClassicRaw.x86" assembly. (Not recommended, may be ambiguous.)</summary>
        public const string EasyOpcClassicRaw_x86 = "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        
        /// <summary>Name of the "BriviNex.EasyOpcFactory" assembly. (Not recommended, may be ambiguous.)</summary>
        public const string EasyOpcFactory = "BriviNex.EasyOpcFactory, Version=5.83.0.2, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
        
        /// <summary>Name of the "BriviNex.EasyOpcForms" assembly. (Not recommended, may be ambiguous.)</summary>
        public const string EasyOpcForms = "BriviNex.EasyOpcForms, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        
        /// <summary>Name of the "BriviNex.EasyOpcPresentation" assembly. (Not recommended, may be ambiguous.)</summary>
        public const string EasyOpcPresentation = "BriviNex.EasyOpcPresentation, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        
        /// <summary>Name of the "BriviNex.AlleRo" assembly. (Not recommended, may be ambiguous.)</summary>
        public const string AlleRo = "BriviNex.AlleRo, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        
        /// <summary>Name of the "BriviNex.AlleRoComponents" assembly. (Not recommended, may be ambiguous.)</summary>
        public const string AlleRoComponents = "BriviNex.AlleRoComponents, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>Name of the "BriviNex.EasyOpcVS" assembly. (Not recommended, may be ambiguous.)</summary>
        public const string EasyOpcVS = "BriviNex.EasyOpcVS, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>Name of the "BriviNex.ServerOpcUA" assembly. (Not recommended, may be ambiguous.)</summary>
        public const string ServerOpcUA = "BriviNex.ServerOpcUA, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>Name of the "BriviNex.ServerOpcUAComponents" assembly. (Not recommended, may be ambiguous.)</summary>
        public const string ServerOpcUAComponents = "BriviNex.ServerOpcUAComponents, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
       
        /// <summary>
        /// Holds the same assembly identities as the outer constants, with no realm prefix applied.
        /// Because RealmPrefix is currently empty, each string here matches its outer counterpart
        /// character for character, so version or key-token updates must be made in both places to
        /// keep the two sets in step. This set has no EasyOpcFactory or EasyOpcVS entries, so code
        /// needing those names must use the outer constants. Inside this class, an unqualified name
        /// such as AlleRo binds to the nested constant, not the outer one. Being const, each
        /// value is copied into the code that uses it at compile time, so an edit takes effect only
        /// where that code is rebuilt. The class is never instantiated and serves only as a naming
        /// scope; it stays reachable only within this assembly because the enclosing class is
        /// internal.
        /// </summary>
        public class NoRealm
        {
            /// <summary>Name of the "BriviNex.EasyOpcClassic" assembly. (Will not be changed without good reason.)</summary>
            public const string EasyOpcClassic = "BriviNex.EasyOpcClassic, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            
            /// <summary>Name of the "BriviNex.EasyOpcClassicComponents" assembly. (Will not be changed without good reason.)</summary>
            public const string EasyOpcClassicComponents = "BriviNex.EasyOpcClassicComponents, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            
            /// <summary>Name of the "BriviNex.EasyOpcClassicCore" assembly. (Will not be changed without good reason.)</summary>
            public const string EasyOpcClassicCore = "BriviNex.EasyOpcClassicCore, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            
            /// <summary>Name of the "App_Web_BriviNex.EasyOpcClassicRaw.amd64" assembly. (Will not be changed without good reason.)</summary>
            public const string EasyOpcClassicRaw_amd64 = "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            
            /// <summary>Name of the "App_Web_BriviNex.EasyOpcClassicRaw.x86" assembly. (Will not be changed without good reason.)</summary>
            public const string EasyOpcClassicRaw_x86 = "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            
            /// <summary>Name of the "BriviNex.EasyOpcForms" assembly. (Will not be changed without good reason.)</summary>
            public const string EasyOpcForms = "BriviNex.EasyOpcForms, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            
            /// <summary>Name of the "BriviNex.EasyOpcPresentation" assembly. (Will not be changed without good reason.)</summary>
            public const string EasyOpcPresentation = "BriviNex.EasyOpcPresentation, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            
            /// <summary>Name of the "BriviNex.AlleRo" assembly. (Will not be changed without good reason.)</summary>
            public const string AlleRo = "BriviNex.AlleRo, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            
            /// <summary>Name of the "BriviNex.AlleRoComponents" assembly. (Will not be changed without good reason.)</summary>
            public const string AlleRoComponents = "BriviNex.AlleRoComponents, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";

            /// <summary>Name of the "BriviNex.ServerOpcUA" assembly. (Will not be changed without good reason.)</summary>
            public const string ServerOpcUA = "BriviNex.ServerOpcUA, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";

            /// <summary>Name of the "BriviNex.ServerOpcUAComponents" assembly. (Will not be changed without good reason.)</summary>
            public const string ServerOpcUAComponents = "BriviNex.ServerOpcUAComponents, Version=5.83.0.2, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        }

        #endregion // assemblies
    }
}
