using System.Runtime.InteropServices;
using System.ComponentModel;

namespace BriviNex.BaseLib.ComponentModel.Utilities;

/// <summary>
/// Provides utility methods for LicenseManager.
/// </summary>
[ComVisible(false)]
public static class LicenseManagerUtilities
{
    /// <summary>
    /// Indicates whether the license manager is in design time mode.
    /// </summary>
    /// <returns>
    /// true if the license manager is in design time mode; otherwise, false.
    /// </returns>
    /// <seealso href="https://learn.microsoft.com/en-us/dotnet/api/system.componentmodel.licenseusagemode.designtime"/>
    /// <seealso href="https://learn.microsoft.com/en-us/dotnet/api/system.componentmodel.licenseusagemode.runtime"/>
    /// <seealso cref="InRuntimeMode"/>
    public static bool InDesigntimeMode()
    {
        // Both methods read LicenseManager.UsageMode on each call, so the answer can change while
        // a designer is hosting the code; do not cache it.
        return (LicenseManager.UsageMode == LicenseUsageMode.Designtime);
    }

    /// <summary>
    /// Indicates whether the license manager is in runtime mode.
    /// </summary>
    /// <returns>
    /// true if the license manager is in runtime mode; otherwise, false.
    /// </returns>
    /// <seealso href="https://learn.microsoft.com/en-us/dotnet/api/system.componentmodel.licenseusagemode.designtime"/>
    /// <seealso href="https://learn.microsoft.com/en-us/dotnet/api/system.componentmodel.licenseusagemode.runtime"/>
    /// <seealso cref="InDesigntimeMode"/>
    public static bool InRuntimeMode()
    {
        // This is not the negation of InDesigntimeMode; each method compares against its own enum
        // member, so add a new check rather than reuse the other with a "not".
        return (LicenseManager.UsageMode == LicenseUsageMode.Runtime);
    }
}
