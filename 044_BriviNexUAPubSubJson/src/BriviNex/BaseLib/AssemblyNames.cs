/*
 * Fully qualified assembly display names kept as string constants, for places that must name an
 * assembly by text rather than by type reference. Each BriviNex name carries the same version
 * string as AssemblyProperties.AssemblyVersion, so changing that version without also changing
 * these names makes them disagree. The public key token class repeats the tokens used in the
 * names, and the system names class covers two framework assemblies.
 */
namespace BriviNex.BaseLib
{
    internal static class AssemblyNames
    {
        public const string BaseLib = "BriviNex.BaseLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibPresentationDesign = "BriviNex.BaseLibPresentation.Design, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary>
        /// Unlike most names here, this one and UnitTestLib carry the BriviNexTest2018 token rather
        /// than BriviNex2004.
        /// </summary>
        public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
        public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibVSToolbox = "BriviNex.BaseLibVSToolbox, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string MqttNet = "BriviNex.MqttNet, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string Pcap = "BriviNex.Pcap, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string UAPubSubJson = "BriviNex.UAPubSubJson, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
    }

    /// <summary>
    /// Each token appears inside the AssemblyNames strings above, so a token change has to be made
    /// in both places.
    /// </summary>
    internal static class PublicKeyTokens
    {
        public const string BriviNex2004 = "6faddca41dacb409";
        public const string BriviNexTest2018 = "c45dd07c296c13ff";
    }

    internal static class SystemAssemblyNames
    {
        public const string Design = "System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
        public const string Drawing = "System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
    }
}
