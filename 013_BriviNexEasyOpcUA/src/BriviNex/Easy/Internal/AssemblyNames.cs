/*
 * Holds fully qualified assembly names for the product's assemblies as compile-time constants.
 * Each name is an interpolated constant: RealmPrefix, then the simple name, then version, culture
 * and public key token. Being const, the names can be used where only constant strings are
 * allowed, such as attribute arguments that name a type in another assembly. The nested NoRealm
 * class repeats most of these names by referring to the outer constants, so a change to an outer
 * name or to RealmPrefix also changes the matching NoRealm value.
 */
namespace BriviNex.Easy.Internal
{
    /// <summary>Contains names of assemblies related to BriviNex.EasyOpc.UA product.</summary>
    internal static class AssemblyNames
    {
        /// <summary>Prefix to add to the assembly names when building standard libraries.</summary>
        public const string RealmPrefix = "";

        /// <summary>The assembly name.</summary>
        public const string EasyOpcClassic = $"{RealmPrefix}BriviNex.EasyOpcClassic, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name.</summary>
        public const string EasyOpcClassicComponents = $"{RealmPrefix}BriviNex.EasyOpcClassicComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name.</summary>
        public const string EasyOpcClassicCore = $"{RealmPrefix}BriviNex.EasyOpcClassicCore, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name.</summary>
        public const string EasyOpcClassicRaw_amd64 = $"{RealmPrefix}App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name.</summary>
        public const string EasyOpcClassicRaw_x86 = $"{RealmPrefix}App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name.</summary>
        public const string EasyOpcFactory = $"{RealmPrefix}BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

        /// <summary>The assembly name.</summary>
        public const string EasyOpcForms = $"{RealmPrefix}BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name.</summary>
        public const string EasyOpcPresentation = $"{RealmPrefix}BriviNex.EasyOpcPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name.</summary>
        public const string AlleRo = $"{RealmPrefix}BriviNex.AlleRo, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name.</summary>
        public const string AlleRoComponents = $"{RealmPrefix}BriviNex.AlleRoComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name.</summary>
        public const string EasyOpcVS = $"{RealmPrefix}BriviNex.EasyOpcVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name.</summary>
        public const string ServerOpcUA = $"{RealmPrefix}BriviNex.ServerOpcUA, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name.</summary>
        public const string ServerOpcUAComponents = $"{RealmPrefix}BriviNex.ServerOpcUAComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>Declares assembly names for the no-realm case.</summary>
        public class NoRealm
        {
            /// <summary>
            /// Each NoRealm constant is the outer constant of the same name, not a separate
            /// literal, so the two can never disagree; editing the string in one place is enough.
            /// </summary>
            public const string EasyOpcClassic = AssemblyNames.EasyOpcClassic;
            public const string EasyOpcClassicComponents = AssemblyNames.EasyOpcClassicComponents;
            public const string EasyOpcClassicCore = AssemblyNames.EasyOpcClassicCore;
            /// <summary>
            /// The two Raw names use a different form from the others: an App_Web_ prefix before
            /// the simple name and an architecture suffix (.amd64 or .x86) after it. One name
            /// exists for each architecture.
            /// </summary>
            public const string EasyOpcClassicRaw_amd64 = AssemblyNames.EasyOpcClassicRaw_amd64;
            public const string EasyOpcClassicRaw_x86 = AssemblyNames.EasyOpcClassicRaw_x86;
            /// <summary>
            /// NoRealm has 11 of the 13 outer names; EasyOpcFactory and EasyOpcVS have no
            /// counterpart here. EasyOpcFactory is also the only outer name whose public key token
            /// differs from the rest.
            /// </summary>
            public const string EasyOpcForms = AssemblyNames.EasyOpcForms;
            public const string EasyOpcPresentation = AssemblyNames.EasyOpcPresentation;
            public const string AlleRo = AssemblyNames.AlleRo;
            public const string AlleRoComponents = AssemblyNames.AlleRoComponents;
            /// <summary>
            /// The server names come last, as they do in the outer class. Code that needs a name
            /// missing from NoRealm has to use the outer class directly.
            /// </summary>
            public const string ServerOpcUA = AssemblyNames.ServerOpcUA;
            public const string ServerOpcUAComponents = AssemblyNames.ServerOpcUAComponents;
        }
    }
}
