/*
 * Gathers fully qualified assembly display names and public key tokens as string constants.
 * Because they are const, they can be concatenated into attribute arguments, as the writer group
 * browse node does with a type name and an assembly name from the sibling AssemblyNames class.
 * Both realm prefixes declared here are non-empty except RealmPrefix, and none of the names below
 * carries a prefix.
 */
namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Shares its simple name with BriviNex.Easy.Internal.AssemblyNames, so code that sees both
/// namespaces must qualify the one it means.
/// </summary>
internal static class AssemblyNames
{
    public const string VSRealmPrefix = "VS-";
    public const string RealmPrefix = "";
    public const string RoslynRealmPrefix = "Roslyn-";
    public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    /// <summary>
    /// BaseLibFactory and UnitTestLib use the token held in PublicKeyTokens.BriviNexTest2018; the
    /// other names here use BriviNex2004.
    /// </summary>
    public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";
    public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string BaseLibVS = "BriviNex.BaseLibVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string MqttNet = "BriviNex.MqttNet, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string Pcap = "BriviNex.Pcap, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

    /// <summary>
    /// Repeats three of the outer names with identical strings, so changing one side without the
    /// other makes them diverge.
    /// </summary>
    public static class NoRealm
    {
        public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    }
}

internal static class PublicKeyTokens
{
    public const string BriviNex2004 = "6faddca41dacb409";
    public const string BriviNexTest2018 = "c45dd07c296c13ff";
}

/// <summary>
/// Names of framework assemblies, in the same display-name format as the constants above.
/// </summary>
internal static class SystemAssemblyNames
{
    public const string Design = "System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
    public const string Drawing = "System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
}
