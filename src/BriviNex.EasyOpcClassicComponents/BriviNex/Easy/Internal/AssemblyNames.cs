/*
 * Collects the full display names of the product's assemblies as string constants, one per
 * assembly, each with the same version and one of the two public key tokens listed in the BaseLib
 * PublicKeyTokens class. The outer constants are the full set. The nested NoRealm class repeats
 * most of them with identical strings but leaves out EasyOpcFactory and EasyOpcVS. Each string
 * states the version and token exactly, so a lookup by one of these names matches only an assembly
 * with that identity, and every entry must change together when either value changes.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;


namespace BriviNex.Easy.Internal
{
#pragma warning disable S4200
static class AssemblyNames
{
    // The list of AssemblyNames constants is generated automatically by build process.
    public const string RealmPrefix = "";
    public const string EasyOpcClassic = "BriviNex.EasyOpcClassic, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string EasyOpcClassicComponents = "BriviNex.EasyOpcClassicComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string EasyOpcClassicCore = "BriviNex.EasyOpcClassicCore, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    /// <summary>
    /// These two names differ only in their amd64 or x86 suffix and, unlike the rest, start with
    /// App_Web_.
    /// </summary>
    public const string EasyOpcClassicRaw_amd64 = "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string EasyOpcClassicRaw_x86 = "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    /// <summary>
    /// This is the only name in this class with the c45dd07c296c13ff token; every other entry uses
    /// 6faddca41dacb409.
    /// </summary>
    public const string EasyOpcFactory = "BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
    public const string EasyOpcForms = "BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string EasyOpcPresentation = "BriviNex.EasyOpcPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string AlleRo = "BriviNex.AlleRo, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string AlleRoComponents = "BriviNex.AlleRoComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string EasyOpcVS = "BriviNex.EasyOpcVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string ServerOpcUA = "BriviNex.ServerOpcUA, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string ServerOpcUAComponents = "BriviNex.ServerOpcUAComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    /// <summary>
    /// Declared as a non-static class, unlike the static NoRealm in BaseLib, so it can be
    /// instantiated even though it holds only constants.
    /// </summary>
    public class NoRealm
    {
        public const string EasyOpcClassic = "BriviNex.EasyOpcClassic, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicComponents = "BriviNex.EasyOpcClassicComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicCore = "BriviNex.EasyOpcClassicCore, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicRaw_amd64 = "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcClassicRaw_x86 = "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcForms = "BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string EasyOpcPresentation = "BriviNex.EasyOpcPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string AlleRo = "BriviNex.AlleRo, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string AlleRoComponents = "BriviNex.AlleRoComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string ServerOpcUA = "BriviNex.ServerOpcUA, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string ServerOpcUAComponents = "BriviNex.ServerOpcUAComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    }
}
#pragma warning restore S4200
}
