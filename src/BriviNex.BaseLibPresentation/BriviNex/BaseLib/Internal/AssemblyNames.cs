using System;
using System.Reflection;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Assembly names for the platform BriviNex.BaseLib.
    /// </summary>
    internal static class AssemblyNames
    {
        /// <summary>
        /// A prefix to be inserted before the assembly name, to be used with Visual Studio.
        /// </summary>
        public const string VSRealmPrefix = "VS-";

        /// <summary>
        /// A prefix to be inserted before the assembly name, to be used without any specific realm.
        /// </summary>
        public const string RealmPrefix = "";

        /// <summary>
        /// A prefix to be inserted before the assembly name, to be used with the Roslyn engine.
        /// </summary>
        public const string RoslynRealmPrefix = "Roslyn-";

        /// <summary>
        /// A name of the BriviNex.BaseLib assembly.
        /// </summary>
        public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// A name of the BriviNex.BaseLibComponents assembly.
        /// </summary>
        public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// A name of the BriviNex.BaseLibFactory assembly.
        /// </summary>
        public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

        /// <summary>
        /// A name of the BriviNex.BaseLibForms assembly.
        /// </summary>
        public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// A name of the BriviNex.BaseLibPresentation assembly.
        /// </summary>
        public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// A name of the BriviNex.BaseLibVS assembly.
        /// </summary>
        public const string BaseLibVS = "BriviNex.BaseLibVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// A name of the BriviNex.MqttNet assembly.
        /// </summary>
        public const string MqttNet = "BriviNex.MqttNet, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// A name of the BriviNex.Pcap assembly.
        /// </summary>
        public const string Pcap = "BriviNex.Pcap, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// A name of the BriviNex.UnitTestLib assembly.
        /// </summary>
        public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

        /// <summary>
        /// Assembly names for the platform BriviNex.BaseLib sans realm.
        /// </summary>
        public static class NoRealm
        {
            /// <summary>
            /// A name of the BriviNex.BaseLib assembly.
            /// </summary>
            public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

            /// <summary>
            /// A name of the BriviNex.BaseLibComponents assembly.
            /// </summary>
            public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

            /// <summary>
            /// A name of the BriviNex.BaseLibForms assembly.
            /// </summary>
            public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        }
    }
}
