using JetBrains.Annotations;

namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Public Key tokens of BriviNex keys.
/// </summary>
internal static class PublicKeyTokens
{
    #region Constants
    /// <summary>
    /// Must match the PublicKeyToken in the full assembly names above.
    /// </summary>
    public const string BriviNex2004 = "6faddca41dacb409";

    public const string BriviNexTest2018 = "c45dd07c296c13ff";
    #endregion
}

/// <summary>
/// Names of system assemblies.
/// </summary>
internal static class SystemAssemblyNames
{
    #region Constants
    /// <summary>
    /// These strings are full strong names, so the version and token must match exactly for the
    /// assembly to load.
    /// </summary>
    public const string Design = "System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";

    public const string Drawing = "System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
    #endregion
}
