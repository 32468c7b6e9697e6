using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using BriviNex.BaseLib.Diagnostics;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Engine;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk;

/// <summary>
/// Special wrapper for certificate validation for HTTPS. Saves any validation exception.
/// </summary>
/// <remarks>
/// This is something of a hack. The purpose is to find out about the validation exception that occurred,
/// not really letting this strange exception due to SSL stream activities to propagate to user code.
/// </remarks>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal class ToolkitCertificateValidatorForHttps : ToolkitCertificateValidatorBase
{
    /// <summary>
    /// One slot per thread. It is written on whichever thread runs the code after the await, so it
    /// is only visible on that thread.
    /// </summary>
    [ThreadStatic]
    [CanBeNull]
    public static Exception? HttpsValidationException;

    public ToolkitCertificateValidatorForHttps([NotNull] CertificateValidator innerCertificateValidator,
        [NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy, ITelemetryContext? telemetry) :
        base(Check.PassThroughNonNull(innerCertificateValidator, "innerCertificateValidator"),
            Check.PassThroughNonNull(certificateAcceptancePolicy, "certificateAcceptancePolicy"), telemetry)
    {
    }

    [NotNull]
    public override async Task ValidateAsync([ItemNotNull, NotNull] X509Certificate2Collection chain,
        ConfiguredEndpoint? endpoint, CancellationToken ct)
    {
        // Cleared first, so an exception from an earlier validation on this thread is not reported
        // for this one.
        HttpsValidationException = null;
        try
        {
            await base.ValidateAsync(chain, endpoint, ct);
        }
        catch (Exception exception)
        {
            HttpsValidationException = exception;
            // Recording does not swallow the failure; the original exception propagates with its
            // stack.
            throw;
        }
    }
}
