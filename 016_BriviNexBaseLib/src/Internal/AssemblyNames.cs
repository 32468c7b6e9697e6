/*
 * Holds full strong names of the library's own assemblies as constants, for use where an assembly
 * must be named by string, such as in attributes. Every name carries the same version; most use
 * one public key token, while BaseLibFactory and UnitTestLib use the other. Changing the version
 * means editing each string, and the Editor attribute on PointBindingOperations repeats the
 * BaseLibForms name literally rather than using this constant.
 */
namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Full assembly names.
    /// </summary>
    internal static class AssemblyNames
    {
        public const string VSRealmPrefix = "VS-";
        public const string RealmPrefix = "";
        public const string RoslynRealmPrefix = "Roslyn-";

        /// <summary>
        /// Aliases three of the names below under a separate nested class, so callers can refer to
        /// them without any realm prefix.
        /// </summary>
        public static class NoRealm
        {
            public const string BaseLib = AssemblyNames.BaseLib;
            public const string BaseLibComponents = AssemblyNames.BaseLibComponents;
            public const string BaseLibForms = AssemblyNames.BaseLibForms;
        }


        public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary>
        /// Signed with the second token, unlike BaseLib and its neighbours.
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
