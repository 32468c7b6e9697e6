/*
 * Holds the full display names of the library's own assemblies and two framework assemblies as
 * compile-time constants. Each name is a string of name, version, culture and public key token, in
 * the same form as the Tester attribute arguments in EasyAEClientManagement. NoRealm repeats three
 * of the outer names with identical values, and PublicKeyTokens lists the two token values that
 * those names carry.
 */
using System;


namespace BriviNex.BaseLib.Internal
{
#pragma warning disable S4200
static class AssemblyNames
{
    // The list of AssemblyNames constants is generated automatically by build process.
    public const string VSRealmPrefix = "VS-";
    /// <summary>
    /// The prefix constants are plain strings; nothing in this class applies them to the names
    /// below.
    /// </summary>
    public const string RealmPrefix = "";
    public const string RoslynRealmPrefix = "Roslyn-";
    public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    /// <summary>
    /// Unlike most entries, this name and UnitTestLib carry the BriviNexTest2018 token rather than
    /// BriviNex2004.
    /// </summary>
    public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
    public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string BaseLibVS = "BriviNex.BaseLibVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string MqttNet = "BriviNex.MqttNet, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string Pcap = "BriviNex.Pcap, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

    /// <summary>
    /// These values equal the outer BaseLib, BaseLibComponents and BaseLibForms constants, so a
    /// version or token change has to be made in both places.
    /// </summary>
    public static class NoRealm
    {
        public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    }
}

static class PublicKeyTokens
{
    public const string BriviNex2004 = "6faddca41dacb409";
    public const string BriviNexTest2018 = "c45dd07c296c13ff";
}

static class SystemAssemblyNames
{
    public const string Design = "System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
    public const string Drawing = "System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
}
#pragma warning restore S4200
}
