// Provides various assembly-related properties.

using System;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;

internal static class AssemblyProperties
{
    #region Version

    public const string AssemblyBranch = "2017.1";
    /// <summary>
    /// Spliced into every full assembly name in AssemblyNames, so changing it changes each of those
    /// strong names at once.
    /// </summary>
    public const string AssemblyVersion = "5.50.405.1";
    public const string AssemblyFileVersion = "5.50.405.1";

    #endregion
}
