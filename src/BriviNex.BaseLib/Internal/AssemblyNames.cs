/*
 * Holds compile-time constant strings: realm prefixes and fully qualified assembly display names
 * (name, version, culture, public key token) for the library's assemblies. Because they are const,
 * they can be used as attribute arguments, and their values are copied into the assemblies that
 * use them at compile time, so changing one means rebuilding those callers.
 */
using System.Security.Permissions;

namespace BriviNex.BaseLib.Internal
{
    internal static class AssemblyNames
    {
        // Topic: Realms

        public const string VSRealmPrefix = "VS-";
        public const string RealmPrefix = "";

        public const string RoslynRealmPrefix = "Roslyn-";

        /// <summary>
        /// NoRealm repeats three of the outer names with identical values, so each pair must be
        /// edited together to stay in step.
        /// </summary>
        public static class NoRealm
        {
            public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        }

        // Topic: Assembly names

        public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary>
        /// This name and UnitTestLib carry a different public key token from the others, so a bulk
        /// replacement of the shared token must leave these two untouched.
        /// </summary>
        public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
        public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibVS = "BriviNex.BaseLibVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string MqttNet = "BriviNex.MqttNet, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string Pcap = "BriviNex.Pcap, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
    }
}
