/*
 * Runs two certificate-related security dialogs on the console: asking whether to accept a remote
 * certificate that raised transport policy errors, and letting the user supply a local certificate
 * file for authentication. Each method takes the provider's generic console interaction and passes
 * its whole dialog, as one lambda, to RichConsole.SerializeAndPerformInputAction along with that
 * interaction's parameters. The lambda's return value becomes the method's result. The
 * constructors only hand the provider or source instance to the base class, and Clone builds a new
 * instance through the copy constructor.
 */
#pragma warning disable 1591

namespace BriviNex.BaseLib.Console.Interaction.Internal
{
#region Used namespaces

using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.BaseLib.Testing;

#endregion


[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ConsoleCertificateSecurityInteraction : ConsoleInteractionBase,
    ICertificateSecurityInteraction
{
    #region Constructor

    /// <summary>
    /// PassThroughNonNull checks the provider before it reaches the base constructor, so a null
    /// argument fails here rather than inside the base.
    /// </summary>
    public ConsoleCertificateSecurityInteraction([NotNull] ConsoleInteractionProvider consoleInteractionProvider)
    : base(Always.PassThroughNonNull(consoleInteractionProvider, nameof(consoleInteractionProvider)))
    {
    }

    #endregion


    #region Copy Constructor

    /// <summary>
    /// The class declares no fields of its own, so the copy consists only of what the base copy
    /// constructor takes from the source.
    /// </summary>
    public ConsoleCertificateSecurityInteraction(
        [NotNull] ConsoleCertificateSecurityInteraction consoleCertificateSecurityInteraction)
        : base(
            Always.PassThroughNonNull(consoleCertificateSecurityInteraction, nameof(consoleCertificateSecurityInteraction)))
    {
    }

    #endregion


    #region ICertificateSecurityInteraction Members

    public bool AcceptRemoteCertificate(
        IServiceProvider serviceProvider,
        string caption,
        object target,
        IPkiCertificate certificate,
        PkiChain chain,
        TransportPolicyErrors transportPolicyErrors,
        bool defaultAccept,
        int millisecondsTimeout)
    {
        // Only reference arguments are checked; transportPolicyErrors, defaultAccept and
        // millisecondsTimeout are value types and pass through as given.
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(caption, nameof(caption));
        Always.RequiresNotNull(target, nameof(target));
        Always.RequiresNotNull(certificate, nameof(certificate));
        Always.RequiresNotNull(chain, nameof(chain));

        // Looked up on each call, so the dialog writes through whatever generic interaction the
        // provider exposes at that moment.
        var consoleGenericInteraction = ConsoleInteractionProvider.ConsoleGenericInteraction;
        return consoleGenericInteraction.RichConsole.SerializeAndPerformInputAction(consoleGenericInteraction.Parameters,
            () =>
            {
                consoleGenericInteraction.Information(serviceProvider);
                consoleGenericInteraction.Caption(serviceProvider, caption);
                consoleGenericInteraction.Warning(serviceProvider,
                    "The identity of the remote computer cannot be verified. Do you want to connect anyway?", null);
                consoleGenericInteraction.Information(serviceProvider, "The remote computer could not be authenticated due to problems with its security certificate. It may be unsafe to proceed.");
                consoleGenericInteraction.Information(serviceProvider, "Information:");
                // The target and the error summary take one line each, followed by a blank line
                // and then the certificate overview. The whole block is indented by two via
                // IndentLines before it is written.
                var informationText = string.Format(CultureInfo.CurrentCulture,
                    "Target: {0}\r\n" +
                    "Associated status: {1}\r\n\r\n" +
                    "{2}",
                    target,
                    transportPolicyErrors.GetSummary(),
                    certificate.SafeGetOverviewString());
                consoleGenericInteraction.Information(serviceProvider, informationText.IndentLines(2, false));
                // The user's yes/no answer is the method's result, taken from Result;
                // defaultAccept and millisecondsTimeout are forwarded to the prompt unchanged.
                return consoleGenericInteraction.AskYesNo(
                    serviceProvider,
                    "",
                    "Do you want to accept the certificate anyway?",
                    "BriviNex.{D9433D15}",
                    defaultAccept,
                    millisecondsTimeout).Result;
            });
    }

    [ElementsNotNull]
    public PkiCertificateCollection SupplyLocalCertificates(
        IServiceProvider serviceProvider,
        string caption,
        object target,
        PkiCertificateCollection defaultCertificates,
        int millisecondsTimeout)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(caption, nameof(caption));
        Always.RequiresNotNull(target, nameof(target));
        // The default collection is checked with RequiresAllNotNull, unlike the other arguments,
        // in line with the ElementsNotNull contract on the returned collection.
        Always.RequiresAllNotNull(defaultCertificates, nameof(defaultCertificates));

        var consoleGenericInteraction = ConsoleInteractionProvider.ConsoleGenericInteraction;
        return consoleGenericInteraction.RichConsole.SerializeAndPerformInputAction(consoleGenericInteraction.Parameters,
            () =>
                {
                    consoleGenericInteraction.Information(serviceProvider);
                    consoleGenericInteraction.Caption(serviceProvider, caption);
                    // The null-coalescing guards against a target whose ToString returns null.
                    consoleGenericInteraction.Information(serviceProvider, "Supply local certificate(s) for authentication to ", target.ToString() ?? "", " .");
                    consoleGenericInteraction.Information(serviceProvider, "There are ", defaultCertificates.Count.ToString(), " default certificates.");
                    foreach (var certificate in defaultCertificates)
                    {
                        consoleGenericInteraction.Information(serviceProvider, "  ", certificate.SafeGetSubject());
                    }
                    // Loops until the user presses Enter or a file loads, so a bad file name only
                    // reports the problem and asks again.
                    while (true)
                    {
                        var fileName = consoleGenericInteraction.InputString(serviceProvider, "Certificate file name (Enter=use default certificates)?");
                        // Null or empty input returns the caller's default collection as it is.
                        if (string.IsNullOrEmpty(fileName))
                            return defaultCertificates;
                        // The helper reports failure by returning an exception instead of
                        // throwing; a null result means x509Certificate was created.
                        var exception = X509CertificateUtilities.TryCreateFromCertFile(fileName, out X509Certificate? x509Certificate);
                        if (exception == null)
                        {
                            consoleGenericInteraction.Information(serviceProvider, "Loaded certificate: ", x509Certificate.Subject ?? "");
                            // A loaded file replaces the defaults entirely with a collection
                            // holding just this one certificate.
                            return new PkiCertificateCollection(new PkiCertificate(x509Certificate));
                        }
                        // Shows the load error as a fault and then falls through to the next
                        // prompt.
                        consoleGenericInteraction.Fault(serviceProvider, exception.Message ?? "", null);
                    }
                });
    }

    #endregion


    #region ICloneable Members

    /// <summary>
    /// Virtual, so subclasses can override how they are cloned; this version returns a new instance
    /// built by the copy constructor.
    /// </summary>
    public virtual object Clone()
    {
        return DeepClone();
    }


    [NotNull]
    private ConsoleCertificateSecurityInteraction DeepClone()
    {
        return new ConsoleCertificateSecurityInteraction(this);
    }

    #endregion
}

}

#pragma warning restore 1591
