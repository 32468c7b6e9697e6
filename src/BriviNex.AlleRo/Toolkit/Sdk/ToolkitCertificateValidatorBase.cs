/*
 * Abstract certificate validator shim that holds a user's acceptance policy and an inner SDK
 * CertificateValidator. The chain-only ValidateAsync passes each certificate, together with the
 * policy, to ValidateCertificateRestrictions. It then awaits the inner validator with the same
 * chain and token. Derived classes reach the shim's own endpoint-aware validation through
 * BaseValidate and reach the inner validator through InnerCertificateValidator.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.BaseLib.Diagnostics;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Engine;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk;

/// <summary>
/// Certificate validator that checks whether a certificate is appropriate for a user's certificate acceptance policy.
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal abstract class ToolkitCertificateValidatorBase : CertificateValidatorShim
{
    #region Construction

    [NotNull]
    private readonly UACertificateAcceptancePolicy _certificateAcceptancePolicy;

    protected ToolkitCertificateValidatorBase([NotNull] CertificateValidator innerCertificateValidator,
        [NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy, ITelemetryContext? telemetry) : base(telemetry)
    {
        this._certificateAcceptancePolicy = certificateAcceptancePolicy;
        this.InnerCertificateValidator = innerCertificateValidator;
    }

    #endregion

    #region Class Methods

    internal static void ValidateCertificateRestrictions(
        [NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy, [NotNull] X509Certificate2 certificate2)
    {
    }

    #endregion

    #region Instance Methods

    [NotNull]
    public override async Task ValidateAsync([ItemNotNull, NotNull] X509Certificate2Collection chain,
        CancellationToken ct)
    {
        foreach (var certificate2 in chain)
        {
            ValidateCertificateRestrictions(this._certificateAcceptancePolicy, certificate2);
        }

        // Runs only after every certificate in the chain has gone through the restriction step, in
        // collection order.
        await this.InnerCertificateValidator.ValidateAsync(chain, ct);
    }

    [NotNull]
    protected async Task BaseValidate([ItemNotNull, NotNull] X509Certificate2Collection chain,
        ConfiguredEndpoint? endpoint, CancellationToken ct)
    {
        // Calls the shim's endpoint-aware overload directly, passing CancellationToken.None rather
        // than ct.
        await base.ValidateAsync(chain, endpoint, CancellationToken.None);
    }

    [NotNull]
    protected CertificateValidator InnerCertificateValidator { get; }

    #endregion

    #region Auxiliary

    [UsedImplicitly]
    private void ObjectInvariant() {}

    #endregion
}
