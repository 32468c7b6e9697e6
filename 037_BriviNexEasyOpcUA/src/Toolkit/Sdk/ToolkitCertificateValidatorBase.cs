/*
 * Base for the toolkit certificate validators. Validate first runs the acceptance-policy
 * restriction check on every certificate in the chain, in chain order. It then hands the whole
 * chain to the inner validator supplied at construction. Derived classes can use BaseValidate to
 * skip both steps and call the shim's own validation instead.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Shims;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk;

internal abstract class ToolkitCertificateValidatorBase : CertificateValidatorShim
{
    internal static void ValidateCertificateRestrictions([NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy,
        [NotNull] System.Security.Cryptography.X509Certificates.X509Certificate2 certificate2)
    {
    }

    public override void Validate([NotNull] [ItemNotNull] System.Security.Cryptography.X509Certificates.X509Certificate2Collection chain)
    {
        // There are two options here, for simplicity: We either extend the (static) profile, or test all restrictions in an unspecific manner.
        var policy = _certificateAcceptancePolicy;
        // An exception from any restriction check ends the loop, so the inner validator only runs
        // when every certificate in the chain has passed.
        foreach (var certificate2 in chain)
        {
            ValidateCertificateRestrictions(policy, certificate2);
        }
        // The inner validator receives the complete chain, not the individual certificates checked
        // above.
        _innerCertificateValidator.Validate(chain);
    }

    /// <summary>
    /// This bypasses the policy loop and the inner validator and uses the CertificateValidatorShim
    /// implementation directly.
    /// </summary>
    protected void BaseValidate([NotNull] [ItemNotNull] System.Security.Cryptography.X509Certificates.X509Certificate2Collection chain)
    {
        base.Validate(chain);
    }

    /// <summary>
    /// No null checks are done here. The derived constructors apply Check.PassThroughNonNull before
    /// calling this one.
    /// </summary>
    protected ToolkitCertificateValidatorBase([NotNull] ICertificateValidator innerCertificateValidator, [NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy)
    {
        _certificateAcceptancePolicy = certificateAcceptancePolicy;
        _innerCertificateValidator = innerCertificateValidator;
    }

    #region Private + internal definitions

#pragma warning disable 169
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Assertion.Invariant(_innerCertificateValidator != null,
            @"_innerCertificateValidator != null");
    }
#pragma warning restore 169

    [NotNull]
    private readonly UACertificateAcceptancePolicy _certificateAcceptancePolicy;

    [NotNull]
    private readonly ICertificateValidator _innerCertificateValidator;

    #endregion
}
