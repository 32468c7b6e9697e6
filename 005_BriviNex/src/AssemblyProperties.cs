using System.Reflection;



[assembly: AssemblyVersion(AssemblyProperties.AssemblyVersion)]
[assembly: AssemblyFileVersion(AssemblyProperties.AssemblyFileVersion)]

// ReSharper disable InconsistentNaming
internal static class AssemblyProperties
{
    // ReSharper restore InconsistentNaming
    /// <summary></summary>
    public const string AssemblyBranch = @"2025.1";
    /// <summary></summary>
    public const string AssemblyVersion = "5.82.395.1";
    /// <summary></summary>
    // ReSharper disable once InconsistentNaming
    public const string AssemblyFileVersion = "5.82.395.1";
}
