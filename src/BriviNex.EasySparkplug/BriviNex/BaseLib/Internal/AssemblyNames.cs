/*
 * Supplies strong-name display strings as compile-time constants. Each name in AssemblyNames and
 * NoRealm joins a fixed simple name, AssemblyProperties.AssemblyVersion and a token, so editing
 * that version changes them all at once. Const concatenation stays constant, so the results can
 * serve as attribute arguments. SystemAssemblyNames pins its own fixed version instead.
 */
namespace BriviNex.BaseLib.Internal
{
    internal static class AssemblyNames
    {
        public const string VSRealmPrefix = "VS-";
        public const string RealmPrefix = "";

        public const string BaseLib = "BriviNex.BaseLib, Version=" + AssemblyProperties.AssemblyVersion +
            ", Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=" + AssemblyProperties.AssemblyVersion +
            ", Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary>
        /// BaseLibFactory and UnitTestLib carry the token literal that
        /// PublicKeyTokens.BriviNexTest2018 holds; the other names here carry the BriviNex2004 one.
        /// </summary>
        public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=" + AssemblyProperties.AssemblyVersion +
            ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
        public const string BaseLibForms = "BriviNex.BaseLibForms, Version=" + AssemblyProperties.AssemblyVersion +
            ", Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=" + AssemblyProperties.AssemblyVersion +
            ", Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibVS = "BriviNex.BaseLibVS, Version=" + AssemblyProperties.AssemblyVersion +
            ", Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string MqttNet = "BriviNex.MqttNet, Version=" + AssemblyProperties.AssemblyVersion +
            ", Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string Pcap = "BriviNex.Pcap, Version=" + AssemblyProperties.AssemblyVersion +
            ", Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string UnitTestLib = "BriviNex.UnitTestLib, Version=" + AssemblyProperties.AssemblyVersion +
            ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

        /// <summary>
        /// Each constant here has text identical to the outer constant of the same name.
        /// </summary>
        public static class NoRealm
        {
            public const string BaseLib = "BriviNex.BaseLib, Version=" + AssemblyProperties.AssemblyVersion +
                ", Culture=neutral, PublicKeyToken=6faddca41dacb409";
            public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=" + AssemblyProperties.AssemblyVersion +
                ", Culture=neutral, PublicKeyToken=6faddca41dacb409";
            public const string BaseLibForms = "BriviNex.BaseLibForms, Version=" + AssemblyProperties.AssemblyVersion +
                ", Culture=neutral, PublicKeyToken=6faddca41dacb409";
        }
    }

    /// <summary>
    /// The names above embed their own copies of these literals, so editing a token here leaves
    /// them unchanged.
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
