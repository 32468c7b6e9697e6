/*
 * Wraps the certificate validator used for instance certificates and picks one of two validation
 * paths per call. While the client-server engine reports that it is validating or creating its own
 * instance certificate, the chain goes straight to the shim's validation through BaseValidate. At
 * all other times it goes through the toolkit base, which checks the acceptance policy for each
 * certificate and then calls the inner validator.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk;

internal class ToolkitCertificateValidator : ToolkitCertificateValidatorBase
{
    /// <summary>
    /// Only the instance validator and the policy are null-checked before they reach the base. The
    /// engine and the HTTPS validator are stored as given, and the invariant asserts only the
    /// engine.
    /// </summary>
    public ToolkitCertificateValidator([NotNull] UAClientServerEngineBase clientServerEngine,
        [NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy,
        [NotNull] CertificateValidator certificateValidatorForInstances, [NotNull] CertificateValidator certificateValidatorForHttps)
        : base(Check.PassThroughNonNull(certificateValidatorForInstances, nameof(certificateValidatorForInstances)),
            Check.PassThroughNonNull(certificateAcceptancePolicy, nameof(certificateAcceptancePolicy)))
    {
        _certificateValidatorForHttps = certificateValidatorForHttps;
        _clientServerEngine = clientServerEngine;
    }

    public override void Validate([NotNull] [ItemNotNull] System.Security.Cryptography.X509Certificates.X509Certificate2Collection chain)
    {
        // The engine flag is read on every call, so the same validator switches paths while the
        // engine's own certificate is being handled.
        if (_clientServerEngine.InValidateOrCreateInstanceCertificate)
        {
            // Invoke the original functionality directly, to avoid the "acceptAll" otherwise used when
            // creating own certificate.
            BaseValidate(chain);
            return;
        }

        // This runs the policy loop over each certificate, followed by the inner instance
        // validator passed to the constructor.
        base.Validate(chain);
    }

    #region Private + internal definitions

#pragma warning disable 169
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Assertion.Invariant(_clientServerEngine != null,
            @"_clientServerEngine != null");
    }
#pragma warning restore 169

    // ReSharper disable once PrivateFieldCanBeConvertedToLocalVariable
    [NotNull]
    private readonly ICertificateValidator _certificateValidatorForHttps;

    [NotNull]
    private readonly UAClientServerEngineBase _clientServerEngine;

    #endregion
}
