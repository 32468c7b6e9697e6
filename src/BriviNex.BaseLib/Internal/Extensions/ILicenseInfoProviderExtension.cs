using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.BaseLib.Internal.Extensions;

/// <summary>
///     A number of extensions for the <see cref="ILicenseInfoProvider" /> interface.
/// </summary>
[ComVisible(false)]
public static class ILicenseInfoProviderExtension
{
    /// <summary>
    ///     Orders the license information entries by their product names, major versions and minor versions.
    /// </summary>
    /// <param name="licenseInfoProvider">
    ///     The instance.
    /// </param>
    /// <returns>
    ///     The ordered entries (a new license information provider).
    /// </returns>
    [NotNull]
    public static ILicenseInfoProvider Order([NotNull] this ILicenseInfoProvider licenseInfoProvider)
    {
        // Wraps the instance rather than sorting a copy, so the ordering is applied by the
        // returned provider.
        return new OrderingLicenseInfoProvider(Always.PassThroughNonNull(licenseInfoProvider));
    }
}
