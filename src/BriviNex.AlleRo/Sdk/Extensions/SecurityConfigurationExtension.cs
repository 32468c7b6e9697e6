using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="SecurityConfiguration"/> type.
/// </summary>
[CLSCompliant(false), ComVisible(false)]
public static class SecurityConfigurationExtension
{
    /// <summary>
    /// Gets the application certificates.
    /// </summary>
    /// <param name="securityConfiguration">Security configuration.</param>
    /// <returns>Application certificates.</returns>
    [CanBeNull, ItemCanBeNull]
    [MustUseReturnValue, Pure]
    public static CertificateIdentifierCollection? GetApplicationCertificates(
        [NotNull] this SecurityConfiguration securityConfiguration)
    {
        // Returns the live collection, not a copy, so changes to it affect the configuration.
        Always.RequiresNotNull(securityConfiguration, nameof(securityConfiguration));

        return securityConfiguration.ApplicationCertificates;
    }

    /// <summary>
    /// Sets the application certificates.
    /// </summary>
    /// <param name="securityConfiguration">Security configuration.</param>
    /// <param name="value">Application certificates.</param>
    public static void SetApplicationCertificates([NotNull] this SecurityConfiguration securityConfiguration,
        [CanBeNull, ItemCanBeNull] CertificateIdentifierCollection? value)
    {
        // Null is accepted for the value and is stored as given.
        Always.RequiresNotNull(securityConfiguration, nameof(securityConfiguration));

        securityConfiguration.ApplicationCertificates = value;
    }
}
