/*
 * Holds the full strong names of the product's assemblies as string constants: name, version,
 * culture and public key token. The top-level members and the nested NoRealm class give identical
 * strings for every name they share. Only the top level has EasyOpcFactory and EasyOpcVS. Because
 * the whole name is stored, any version or token change has to be made in each of these strings.
 */
using System;

#nullable disable

namespace BriviNex.EasyOpc.Internal
{
    /// <summary>
    /// Every member is a const, so its value is copied into each consuming assembly when that
    /// assembly is compiled. An edit here reaches a caller only after the caller is rebuilt.
    /// </summary>
    internal static class AssemblyNames
    {
        /// <summary>
        /// No other constant here is built from RealmPrefix. Each name below is written out in
        /// full.
        /// </summary>
        public const string RealmPrefix = "";
        public const string EasyOpcClassic = "BriviNex.EasyOpcClassic, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicComponents = "BriviNex.EasyOpcClassicComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicCore = "BriviNex.EasyOpcClassicCore, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary>
        /// The two Raw entries differ from the other names by an App_Web_ prefix and an amd64 or
        /// x86 suffix. Apart from that suffix, the two are the same.
        /// </summary>
        public const string EasyOpcClassicRaw_amd64 = "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicRaw_x86 = "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        /// <summary>
        /// This is the only entry with a different public key token. A strong-name match compares
        /// the token exactly, so this token cannot be aligned with the others.
        /// </summary>
        public const string EasyOpcFactory = "BriviNex.EasyOpcFactory, Version=5.82.395.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
        public const string EasyOpcForms = "BriviNex.EasyOpcForms, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcPresentation = "BriviNex.EasyOpcPresentation, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string AlleRo = "BriviNex.AlleRo, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string AlleRoComponents = "BriviNex.AlleRoComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcVS = "BriviNex.EasyOpcVS, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string ServerOpcUA = "BriviNex.ServerOpcUA, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string ServerOpcUAComponents = "BriviNex.ServerOpcUAComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

        /// <summary>
        /// Nothing in the code ties these copies to the top-level ones. A changed version or token
        /// has to be edited in both places, or the two sets will stop matching.
        /// </summary>
        public class NoRealm
        {
            public const string EasyOpcClassic = "BriviNex.EasyOpcClassic, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            public const string EasyOpcClassicComponents = "BriviNex.EasyOpcClassicComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            public const string EasyOpcClassicCore = "BriviNex.EasyOpcClassicCore, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            public const string EasyOpcClassicRaw_amd64 = "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            public const string EasyOpcClassicRaw_x86 = "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            public const string EasyOpcForms = "BriviNex.EasyOpcForms, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            public const string EasyOpcPresentation = "BriviNex.EasyOpcPresentation, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            public const string AlleRo = "BriviNex.AlleRo, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            public const string AlleRoComponents = "BriviNex.AlleRoComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            public const string ServerOpcUA = "BriviNex.ServerOpcUA, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
            public const string ServerOpcUAComponents = "BriviNex.ServerOpcUAComponents, Version=5.82.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        }
    }
}
