/*
 * Gathers assembly identity strings as constants: strong names of product and system assemblies,
 * prefix strings, and the two public key tokens those names carry. Each strong name has the .NET
 * display-name form of simple name, Version, Culture and PublicKeyToken, so it can follow a type
 * name to make an assembly-qualified name. Being const, every value is copied into callers at
 * compile time and reaches them only when they are rebuilt.
 */
namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Contains strong names for assemblies.
    /// </summary>
    internal static class AssemblyNames
    {
        public const string VSRealmPrefix = "VS-";
        public const string RealmPrefix = "";
        public const string RoslynRealmPrefix = "Roslyn-";

        /// <summary>
        /// Each name repeats the literal version from AssemblyProperties; nothing derives one from
        /// the other, so they are edited separately.
        /// </summary>
        public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary>
        /// BaseLibFactory and UnitTestLib carry the BriviNexTest2018 token; every other name here
        /// carries BriviNex2004.
        /// </summary>
        public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
        public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibVS = "BriviNex.BaseLibVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string MqttNet = "BriviNex.MqttNet, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string Pcap = "BriviNex.Pcap, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary>
        /// The Tester attributes on EasyUAServerManagement append this to a type name in
        /// BriviNex.UnitTestLib.Testers.
        /// </summary>
        public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

        public static class NoRealm
        {
            public const string BaseLib = Internal.AssemblyNames.BaseLib;
            public const string BaseLibComponents = Internal.AssemblyNames.BaseLibComponents;
            public const string BaseLibForms = Internal.AssemblyNames.BaseLibForms;
        }
    }

    /// <summary>
    /// Contains public key tokens of assemblies.
    /// </summary>
    internal static class PublicKeyTokens
    {
        public const string BriviNex2004 = "6faddca41dacb409";
        public const string BriviNexTest2018 = "c45dd07c296c13ff";
    }

    /// <summary>
    /// Contains strong names of system assemblies.
    /// </summary>
    internal static class SystemAssemblyNames
    {
        public const string Design = "System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
        public const string Drawing = "System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
    }
}
