/*
 * Holds compile-time constants giving assemblies by full display name, plus the public key tokens
 * those names carry. Each name string spells its token out as a literal instead of referencing
 * PublicKeyTokens, so the two classes must be kept in step by hand.
 */
namespace BriviNex.BaseLib
{
    /// <summary>
    /// Each value is a complete assembly display name (simple name, version, culture, token) for
    /// use where a fully qualified reference is expected; every entry shares one version, so a
    /// version change touches all of them.
    /// </summary>
    internal static class AssemblyNames
    {
        public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string BaseLibPresentationDesign = "BriviNex.BaseLibPresentation.Design, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// BaseLibFactory and UnitTestLib use the BriviNexTest2018 token, not BriviNex2004.
        /// </summary>
        public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

        public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string BaseLibVSToolbox = "BriviNex.BaseLibVSToolbox, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string MqttNet = "BriviNex.MqttNet, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string Pcap = "BriviNex.Pcap, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string UAPubSubJson = "BriviNex.UAPubSubJson, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
    }

    /// <summary>
    /// These are bare hex tokens without the "PublicKeyToken=" prefix used in the names above.
    /// </summary>
    internal static class PublicKeyTokens
    {
        public const string BriviNex2004 = "6faddca41dacb409";

        public const string BriviNexTest2018 = "c45dd07c296c13ff";
    }
}
