namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Constants of BriviNex.* assembly names.
    /// </summary>
    internal static class AssemblyNames
    {
        /// <summary>
        /// Prefix for names of Visual Studio specific realms.
        /// </summary>
        public const string VSRealmPrefix = @"VS-";

        /// <summary>
        /// Prefix for names of realms.
        /// </summary>
        public const string RealmPrefix = @"";

        /// <summary>
        /// Prefix for names of Roslyn-based instrumentation specific realms.
        /// </summary>
        public const string RoslynRealmPrefix = @"Roslyn-";

        /// <summary>
        /// The version here must stay in step with AssemblyProperties.AssemblyVersion, since these
        /// strings are resolved as exact references.
        /// </summary>
        public const string BaseLib =
            "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string BaseLibComponents =
            "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// This is signed with the BriviNexTest2018 token in PublicKeyTokens, unlike the entries
        /// that use BriviNex2004.
        /// </summary>
        public const string BaseLibFactory =
            "BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

        public const string BaseLibForms =
            "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string BaseLibPresentation =
            "BriviNex.BaseLibPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string BaseLibVS =
            "BriviNex.BaseLibVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string MqttNet =
            "BriviNex.MqttNet, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        public const string Pcap =
            "BriviNex.Pcap, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// This also uses the test token; changing it to the main token would point at a
        /// differently signed assembly.
        /// </summary>
        public const string UnitTestLib =
            "BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

        /// <summary>
        /// Contains assembly names in the no realm.
        /// </summary>
        /// <remarks>
        /// Whereas the names in the outer group (the one that doesn't contain <c>NoRealm</c> represent the
        /// assembly names in the currently active realm, these names represent (currently) defined assembly names
        /// in the no realm (which represents general, realm-independent assembly names).
        /// </remarks>
        public static class NoRealm
        {
            /// <summary>
            /// These must equal the outer entries of the same name while RealmPrefix is empty.
            /// </summary>
            public const string BaseLib =
                "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

            public const string BaseLibComponents =
                "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

            public const string BaseLibForms =
                "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        }
    }
}
