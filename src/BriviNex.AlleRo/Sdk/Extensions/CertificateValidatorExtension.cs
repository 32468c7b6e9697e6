/*
 * Changes a CertificateValidator's minimum certificate key size by writing its non-public field
 * through reflection and then invoking its non-public method for resetting validated certificates.
 * Both members are looked up once, when this class is first used.
 */
using System.Reflection;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// Provides extension functions for <see cref="CertificateValidator"/> class.
/// </summary>
static class CertificateValidatorExtension
{
    /// <summary>
    /// Information for method <c>InternalResetValidatedCertificates</c>.
    /// </summary>
    [NotNull]
    // ReSharper disable once InconsistentNaming
    private static readonly MethodInfo InternalResetValidatedCertificatesMethodInfo =
        typeof(CertificateValidator).GetRequiredMethod("InternalResetValidatedCertificates",
            BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>
    /// Information for field <c>m_minimumCertificateKeySize</c>.
    /// </summary>
    [NotNull]
    private static readonly FieldInfo MinimumCertificateKeySizeFieldInfo =
        typeof(CertificateValidator).GetRequiredField("m_minimumCertificateKeySize",
            BindingFlags.Instance | BindingFlags.NonPublic);

    public static void SetMinimumCertificateKeySizeDirect([NotNull] this CertificateValidator certificateValidator, ushort value)
    {
        ushort certificateValidatorMinimumCertificateKeySize = certificateValidator.MinimumCertificateKeySize;
        // Nothing is written or invoked when the requested size equals the current
        // MinimumCertificateKeySize, so repeated calls with the same value run the reset only
        // once.
        if (certificateValidatorMinimumCertificateKeySize != value)
        {
            MinimumCertificateKeySizeFieldInfo.SetValue(certificateValidator, value);
            // Runs after the field write, so the reset happens with the new minimum already in
            // place; null passes no arguments to the parameterless method.
            InternalResetValidatedCertificatesMethodInfo.Invoke(certificateValidator, null);
        }
    }
}
