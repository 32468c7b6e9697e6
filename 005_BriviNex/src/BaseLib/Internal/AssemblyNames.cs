// ReSharper disable InconsistentNaming
namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Contains string constants of complete BriviNex assembly names.
    /// </summary>
    // Internal class.
    // Used for the class library internal implementation; not to be used by end-user code.
    internal static class AssemblyNames
    {
        // ReSharper restore InconsistentNaming
        /// <summary></summary>
        public const string VSRealmPrefix = @"VS-";
        /// <summary></summary>
        // ReSharper disable once InconsistentNaming
        public const string RealmPrefix = "";
        /// <summary></summary>
        public const string BaseLib = RealmPrefix + "BriviNex.BaseLib, Version=5.82.395.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;
        /// <summary></summary>
        public const string BaseLibComponents = RealmPrefix + "BriviNex.BaseLibComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;
        /// <summary></summary>
        public const string BaseLibFactory = RealmPrefix + "BriviNex.BaseLibFactory, Version=5.82.395.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNexTest2018;
        /// <summary></summary>
        public const string BaseLibForms = RealmPrefix + "BriviNex.BaseLibForms, Version=5.82.395.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;
        /// <summary></summary>
        public const string BaseLibPresentation = RealmPrefix + "BriviNex.BaseLibPresentation, Version=5.82.395.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;
        /// <summary></summary>
        public const string BaseLibVS = RealmPrefix + "BriviNex.BaseLibVS, Version=5.82.395.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;
        /// <summary></summary>
        public const string MqttNet = RealmPrefix + "BriviNex.MqttNet, Version=5.82.395.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;
        /// <summary></summary>
        public const string Pcap = RealmPrefix + "BriviNex.Pcap, Version=5.82.395.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;
        /// <summary></summary>
        public const string UnitTestLib = RealmPrefix + "BriviNex.UnitTestLib, Version=5.82.395.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNexTest2018;


        /// <summary>
        /// Contains string constants of assembly names that do not include the realm prefix.
        /// These constants should be used with caution, only for design-time and runtime purposes when no setup is involved.
        /// </summary>
        // Internal class.
        // Used for the class library internal implementation; not to be used by end-user code.
        public static class NoRealm
        {
            /// <summary></summary>
            public const string BaseLib = "BriviNex.BaseLib, Version=5.82.395.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;
            /// <summary></summary>
            public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;
            /// <summary></summary>
            public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.82.395.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;
        }


    }
}
