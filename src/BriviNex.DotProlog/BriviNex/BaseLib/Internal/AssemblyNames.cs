/*
 * Holds fully qualified assembly names as compile-time constants, so the version, culture and
 * token text is written once. Because they are const, they can also be used as attribute
 * arguments. AssemblyNames covers the BriviNex libraries, its nested NoRealm class repeats three
 * of them, and SystemAssemblyNames covers two framework assemblies.
 */
namespace BriviNex.BaseLib.Internal
{
    internal static class AssemblyNames
    {
        public const string VSRealmPrefix = "VS-";
        public const string RealmPrefix = "";
        public const string RoslynRealmPrefix = "Roslyn-";
        public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary>
        /// BaseLibFactory and UnitTestLib carry the token that PublicKeyTokens names
        /// BriviNexTest2018, while the other BriviNex names here carry BriviNex2004.
        /// </summary>
        public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
        public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibVS = "BriviNex.BaseLibVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string MqttNet = "BriviNex.MqttNet, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string Pcap = "BriviNex.Pcap, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

        /// <summary>
        /// Repeats BaseLib, BaseLibComponents and BaseLibForms with the same text as the outer
        /// constants, under a separate nested class.
        /// </summary>
        public static class NoRealm
        {
            public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        }
    }
}


namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Framework assemblies, named in the same full form of name, version, culture and token.
    /// </summary>
    internal static class SystemAssemblyNames
    {
        public const string Design = "System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
        public const string Drawing = "System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
    }
}
