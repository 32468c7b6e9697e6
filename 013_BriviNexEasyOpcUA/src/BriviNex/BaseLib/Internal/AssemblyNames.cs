#pragma warning disable 1591

namespace BriviNex.BaseLib.Internal
{
    /// <summary>Assembly names.</summary>
    /// <seealso cref="AssemblyNames.NoRealm" />
    /// <seealso cref="SystemAssemblyNames" />
    internal static class AssemblyNames
    {
        /// <summary>Prefix to add to the assembly names when building VS-specific libraries.</summary>
        public const string VSRealmPrefix = "VS-";

        /// <summary>Prefix to add to the assembly names when building standard libraries.</summary>
        public const string RealmPrefix = "";

        /// <summary>Prefix to add to the assembly names when building Roslyn-specific libraries.</summary>
        public const string RoslynRealmPrefix = "Roslyn-";

        /// <summary>The assembly name (realm default).</summary>
        public const string BaseLib = $"{RealmPrefix}BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name (realm default).</summary>
        public const string BaseLibComponents = $"{RealmPrefix}BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name (realm default).</summary>
        public const string BaseLibFactory = $"{RealmPrefix}BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

        /// <summary>The assembly name (realm default).</summary>
        public const string BaseLibForms = $"{RealmPrefix}BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name (realm default).</summary>
        public const string BaseLibPresentation = $"{RealmPrefix}BriviNex.BaseLibPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name (realm default).</summary>
        public const string BaseLibVS = $"{RealmPrefix}BriviNex.BaseLibVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name (realm default).</summary>
        public const string MqttNet = $"{RealmPrefix}BriviNex.MqttNet, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name (realm default).</summary>
        public const string Pcap = $"{RealmPrefix}BriviNex.Pcap, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>The assembly name (realm default).</summary>
        public const string UnitTestLib = $"{RealmPrefix}BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

        /// <summary>Assembly names for the no-realm case.</summary>
        public static class NoRealm
        {
            /// <summary>
            /// NoRealm aliases the same constants. Because RealmPrefix is empty, these values match
            /// the realm-default names exactly.
            /// </summary>
            public const string BaseLib = AssemblyNames.BaseLib;
            /// <summary>
            /// Same value as the realm-default constant, kept in step with it at compile time.
            /// </summary>
            public const string BaseLibComponents = AssemblyNames.BaseLibComponents;
            /// <summary>
            /// Same value as the realm-default constant, kept in step with it at compile time.
            /// </summary>
            public const string BaseLibForms = AssemblyNames.BaseLibForms;
        }
    }
}
