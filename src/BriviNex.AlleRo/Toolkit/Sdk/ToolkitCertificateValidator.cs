/*
 * Validates certificate chains for a client-server engine and changes behavior while that engine
 * is validating or creating its own instance certificate. During that phase, ValidateAsync goes
 * through the base class's BaseValidate. Otherwise it uses the inherited endpoint-aware path. The
 * CertificateValidation event attaches each handler both here and on the inner validator, so
 * either one can raise it.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using BriviNex.BaseLib.Diagnostics;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal class ToolkitCertificateValidator : ToolkitCertificateValidatorBase
{
    #region Construction

    [NotNull]
    private readonly UAClientServerEngineBase _clientServerEngine;

    public ToolkitCertificateValidator([NotNull] UAClientServerEngineBase clientServerEngine,
        [NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy,
        [NotNull] CertificateValidator innerCertificateValidator, [CanBeNull] ITelemetryContext? telemetry) :
        base(Check.PassThroughNonNull(innerCertificateValidator, "innerCertificateValidator"),
            Check.PassThroughNonNull(certificateAcceptancePolicy, "certificateAcceptancePolicy"), telemetry)
    {
        this._clientServerEngine = clientServerEngine;
    }

    #endregion

    #region Instance Methods

    [NotNull]
    public override async Task ValidateAsync([ItemNotNull, NotNull] X509Certificate2Collection chain,
        [CanBeNull] ConfiguredEndpoint? endpoint, CancellationToken ct)
    {
        // Use some special behavior if we are in the process of instance certificate validation
        if (_clientServerEngine.InValidateOrCreateInstanceCertificate)
        {
            // The engine flag is read on every call, so one validator switches paths as the engine
            // enters and leaves instance-certificate work.
            await this.BaseValidate(chain, endpoint, ct);
            return;
        }

        await base.ValidateAsync(chain, endpoint, ct);
    }

    #endregion

    #region Instance Events

    // Forward the event both to the base and to the inner certificate validator.
    public event CertificateValidationEventHandler CertificateValidation
    {
        add
        {
            base.CertificateValidation += value;
            // Handlers are added to the base first and to the inner validator second, and remove
            // undoes this in reverse order, so a handler added once is attached to both sources.
            InnerCertificateValidator.CertificateValidation += value;
        }
        remove
        {
            InnerCertificateValidator.CertificateValidation -= value;
            base.CertificateValidation -= value;
        }
    }

    #endregion

    #region Auxiliary

    [UsedImplicitly]
    private void ObjectInvariant() {}

    #endregion
}
