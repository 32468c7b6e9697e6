/*
 * Holds the full display names of library assemblies as compile-time constants. Each name pairs a
 * simple name with a version, culture and public key token, so code can name an assembly in
 * attributes or type-name strings without referencing it. The prefix constants sit beside the
 * names, and the nested NoRealm class repeats the full names of three of the assemblies.
 */
using JetBrains.Annotations;

// Disable "XML comment is either invalid or can't be associated with a particular construct"
#pragma warning disable 1587

namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Names of BriviNex assemblies.
/// </summary>
internal static class AssemblyNames
{
    #region Constants

    public const string VSRealmPrefix = "VS-";

    public const string RealmPrefix = "";

    public const string RoslynRealmPrefix = "Roslyn-";

    /// <summary>
    /// Every name here carries the same version. BaseLibFactory and UnitTestLib carry a different
    /// public key token from the others, so changing a version or token means editing each string
    /// by hand.
    /// </summary>
    public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

    public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public const string BaseLibVS = "BriviNex.BaseLibVS, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public const string MqttNet = "BriviNex.MqttNet, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public const string Pcap = "BriviNex.Pcap, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";

    public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

    /// <summary>
    /// Each NoRealm constant matches, character for character, the outer constant of the same name.
    /// </summary>
    public static class NoRealm
    {
        public const string BaseLib = "BriviNex.BaseLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibComponents = "BriviNex.BaseLibComponents, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
        public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409";
    }
    #endregion
}
