/*
 * Validates HTTPS certificate chains the same way as the base class. It also keeps, per thread,
 * the exception from the most recent failed validation, so later code on the same thread can read
 * why it failed.
 */
#nullable enable

using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk;

internal class ToolkitCertificateValidatorForHttps : ToolkitCertificateValidatorBase
{
    public ToolkitCertificateValidatorForHttps([NotNull] Opc.Ua.ICertificateValidator innerCertificateValidator, [NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy)
        : base(Check.PassThroughNonNull(innerCertificateValidator, nameof(innerCertificateValidator)),
            Check.PassThroughNonNull(certificateAcceptancePolicy, nameof(certificateAcceptancePolicy)))
    {
    }

    // ReSharper disable once InconsistentNaming
    [CanBeNull] [ThreadStatic] public static System.Exception? HttpsValidationException;

    public override void Validate(System.Security.Cryptography.X509Certificates.X509Certificate2Collection chain)
    {
        // The field is cleared first, so a successful call leaves null instead of an exception
        // from an earlier call on this thread.
        HttpsValidationException = null;
        try
        {
            base.Validate(chain) ;
        }
        catch (System.Exception exception)
        {
            HttpsValidationException = exception;
            // The exception is stored and rethrown unchanged, so callers still see the failure.
            throw;
        }
    }
}
