/*
 * Supplies compile-time constant assembly display strings. Each is joined from a simple name, a
 * version, a neutral culture and a public key token taken from PublicKeyTokens. Because they are
 * const, they can be used wherever C# requires a constant, such as attribute arguments.
 * SystemAssemblyNames spells out two framework names the same way, but with literal tokens.
 */
namespace BriviNex.BaseLib.Internal
{
    internal static class AssemblyNames
    {
        public const string VSRealmPrefix = "VS-";

        public const string RealmPrefix = "";

        public const string RoslynRealmPrefix = "Roslyn-";

        /// <summary>
        /// The version text is repeated literally in every name here and in NoRealm, so a version
        /// change must touch each string or the names stop agreeing.
        /// </summary>
        public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// This name and UnitTestLib take the BriviNexTest2018 token, whereas every other name here
        /// uses BriviNex2004.
        /// </summary>
        public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNexTest2018;

        public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        public const string BaseLibVS = "BriviNex.BaseLibVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        public const string MqttNet = "BriviNex.MqttNet, Version=5.84.374.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        public const string Pcap = "BriviNex.Pcap, Version=5.84.374.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNexTest2018;

        /// <summary>
        /// Each constant here produces exactly the same string as the outer constant of the same
        /// name.
        /// </summary>
        public static class NoRealm
        {
            public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

            public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

            public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;
        }
    }

    internal static class PublicKeyTokens
    {
        public const string BriviNex2004 = "6faddca41dacb409";

        public const string BriviNexTest2018 = "c45dd07c296c13ff";
    }

    /// <summary>
    /// These tokens are written as literals, not taken from PublicKeyTokens.
    /// </summary>
    internal static class SystemAssemblyNames
    {
        public const string Design = "System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";

        public const string Drawing = "System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
    }
}
