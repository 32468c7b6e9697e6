using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Examination;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Examination;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Gds.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Examination;

/// <summary>
/// Examines the application&rsquo;s own certificate.
/// </summary>
[ComVisible(false)]
public partial class UAOwnCertificateExaminer
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UAOwnCertificateExaminer"/> class.
    /// </summary>
    /// <param name="clientServerApplication">Client/server application to be examined.</param>
    /// <param name="certificateSubId">Identification of the certificate associated with the configuration.
    /// <see cref="UAApplicationInstanceCertificate.SubId"/>.</param>
    /// <param name="certificateTypeId">Identification of the certificate type;
    /// The <see cref="UACertificateTypeIds.Rsa"/> or
    /// <see cref="UACertificateTypeIds.Rsa_Sha256"/> value selects the
    /// &ldquo;main&rdquo; certificate; a different value selects an additional certificate. Value of
    /// <see langword="null"/> selects the &ldquo;main&rdquo; certificate on the RSA chain (<see cref="UACertificateTypeIds.Rsa"/>).
    /// </param>
    public UAOwnCertificateExaminer(
        [NotNull] IEasyUAClientServerApplication clientServerApplication,
        [NotNull] string certificateSubId,
        [CanBeNull] UANodeId certificateTypeId)
    {
        Always.RequiresNotNull(clientServerApplication, nameof(clientServerApplication));
        Always.RequiresNotNull(certificateSubId, nameof(certificateSubId));

        _certificateSubId = certificateSubId;
        _certificateTypeId = certificateTypeId;
        _clientServerApplication = clientServerApplication;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly string _certificateSubId;

    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly UANodeId? _certificateTypeId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IEasyUAClientServerApplication _clientServerApplication;

    /// <summary>
    /// Creates a summary from summaries of individual certificate types.
    /// </summary>
    /// <param name="examinationSummaryDictionary"> Dictionary mapping certificate types to their summaries.</param>
    /// <returns>Consolidated summary.</returns>
    [NotNull]
    public static ExaminationSummary<UACertificateExaminationElement> ConsolidateExaminationSummaries(
        [NotNull][ElementsNotNull] Dictionary<UANodeId, ExaminationSummary<UACertificateExaminationElement>> examinationSummaryDictionary)
    {
        // The all-elements-non-null check happens here and again in the overload, and formatting
        // uses the invariant culture.
        return ConsolidateExaminationSummaries(
            Always.PassThroughAllNonNull(examinationSummaryDictionary, nameof(examinationSummaryDictionary)),
            CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Creates a summary from summaries of individual certificate types.
    /// </summary>
    /// <param name="examinationSummaryDictionary"> Dictionary mapping certificate types to their summaries.</param>
    /// <param name="cultureInfo">Culture info for formatting.</param>
    /// <returns>Consolidated summary.</returns>
    [NotNull]
    public static ExaminationSummary<UACertificateExaminationElement> ConsolidateExaminationSummaries(
        [NotNull][ElementsNotNull] Dictionary<UANodeId, ExaminationSummary<UACertificateExaminationElement>> examinationSummaryDictionary,
        [NotNull] CultureInfo cultureInfo)
    {
        Always.RequiresAllNotNull(examinationSummaryDictionary, nameof(examinationSummaryDictionary));
        Always.RequiresNotNull(cultureInfo, nameof(cultureInfo));

        // Calculate the maximum severity
        var maxSeverity = examinationSummaryDictionary.Values.Select(summary => summary.Severity).Max();

        // Calculate the common brief, if any
        var brief = examinationSummaryDictionary.Values.Select(summary => summary.Brief).SameElementOrDefault() ??
                    $"Different issues ({maxSeverity.GetDisplayName(true, true, cultureInfo)})";

        // Calculate the common instructions, if any
        var instruction = examinationSummaryDictionary.Values.Select(summary => summary.Instruction).
            SameElementOrDefault();
        // When the instructions differ, the text lists each certificate type's title with its
        // summary, one per line.
        instruction ??=
                (
                    "There are different issues with different certificate types; their summary follows. " +
                    "Visit the individual certificate type tabs for details.\n\n"
                    ) +
                string.Join("\n", examinationSummaryDictionary.Select(pair =>
                    string.Format(cultureInfo, "{0}: {1}", UACertificateTypeIds.GetTitle(pair.Key, null), pair.Value)));

        // Calculate the common element set too, if any
        var elementSet = examinationSummaryDictionary.Values.Select(summary => new HashSet<UACertificateExaminationElement>(summary.ElementSet)).
            SameElementOrDefault(HashSetEqualityComparer<UACertificateExaminationElement>.Default);
        // When the element sets differ, the consolidated set is empty rather than a union.
        elementSet ??= new HashSet<UACertificateExaminationElement>();

        // Aggregate or single exception
        var exception = ExceptionUtilities.NoneOrSingleOrAggregate(
            examinationSummaryDictionary.Values.Select(summary => summary.InspectableException).
                Where(exception => exception is not null));

        return new ExaminationSummary<UACertificateExaminationElement>(brief, maxSeverity, instruction, elementSet,
            exception);
    }
}

/// <summary>
/// Examines the application&rsquo;s own certificate.
/// </summary>
public partial class UAOwnCertificateExaminer
{
    /// <summary>
    /// Gets or sets the lowest private key password strength which is still considered normal.
    /// </summary>
    /// <remarks>A value that is too high may result in a diagnostics severity too high for normal situations.</remarks>
    public float LowestNormalPrivateKeyPasswordStrength { get; set; } = DefaultLowestNormalPrivateKeyPasswordStrength;

    /// <summary>
    /// Gets or sets a value indicating whether private key password change seems to be feasible.
    /// </summary>
    public bool PrivateKeyPasswordChangeFeasible { get; set; }

    /// <summary>
    /// Examines the application&rsquo;s own certificate.
    /// </summary>
    /// <returns>Sequence of certificate examination entries.</returns>
    [NotNull]
    [ElementsNotNull]
    public IEnumerable<ExaminationEntry<UACertificateExaminationElement>> Examine()
    {
        var maxSeverity = ExaminationSeverity.Unknown;
        // Entries are passed through lazily while the highest severity seen is tracked. An empty
        // inner sequence leaves this at Ok.
        foreach (var examinationEntry in InnerExamine())
        {
            if (examinationEntry.Severity > maxSeverity) maxSeverity = examinationEntry.Severity;
            yield return examinationEntry;
        }

        // The location entry is added only when nothing above Ok was reported. That includes the
        // pack case, which yields nothing once some certificate is present.
        if (maxSeverity <= ExaminationSeverity.Information)
        {
            yield return new ExaminationEntry<UACertificateExaminationElement>(
                UACertificateExaminationElement.Ok, ExaminationSeverity.Information,
                ("The certificate is located in: " +
                 _clientServerApplication.ApplicationStoreGroup.InstanceGroup?.OwnStore) + ".");
        }
    }

    /// <summary>
    /// Examines the application&rsquo;s own certificate and summarizes the examination.
    /// </summary>
    [NotNull]
    public ExaminationSummary<UACertificateExaminationElement> ExamineAndSummarize()
    {
        return ExaminationUtilities.Summarize(Examine());
    }
}

/// <summary>
/// Examines the application&rsquo;s own certificate.
/// </summary>
public partial class UAOwnCertificateExaminer
{
    /// <summary>
    /// The default lowest normal password strength, 8 times 96 character-entropy.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static readonly float DefaultLowestNormalPrivateKeyPasswordStrength =
        (8f * MathUtilities.Log(96f, 2f));

    [NotNull]
    [ElementsNotNull]
    private IEnumerable<ExaminationEntry<UACertificateExaminationElement>> InnerExamine()
    {
        // Gather the certificate and possibly an exception encountered.
        PkiCertificateInfo? certificateInfo = null;
        IUAReadOnlyApplicationManifest? applicationManifest = null;
        float certificatePrivateKeyPasswordStrength = 0;
        string? certificateSubject = null;
        Exception? validationException = null;
        Exception? exception = null;
        IPkiCertificate? ownCertificate = null;
        UANodeIdPkiCertificateDictionary? certificates = null;

        try
        {
            // With no certificate type given, the whole pack for the sub-ID is fetched. It is used
            // only to decide whether any certificate exists.
            if (_certificateTypeId == null)
            {
                // Get all certificates
                certificates = _clientServerApplication.GetOwnCertificatePack(_certificateSubId, true);
            }
            else
            {
                ownCertificate = _clientServerApplication.FindOwnCertificate(_certificateSubId, _certificateTypeId);
            }
        }
        catch (UAException ex)
        {
            // Only the inner exception is kept. If a UAException has no inner exception, exception
            // stays null and the examination goes on as if the call succeeded.
            exception = ex.InnerException;
        }

        if (exception is not null)
        {
            // Store the problem
            yield return new ExaminationEntry<UACertificateExaminationElement>(
                UACertificateExaminationElement.FailureGettingCertificate, ExaminationSeverity.Error,
                exception);

            yield break;
        }

        // We might have retrieved no certificate (and it is not necessarily a problem).
        if (_certificateTypeId is null
                ? certificates!.Values.All(certificate => certificate is null)
                : ownCertificate is null)
        {
            yield return new ExaminationEntry<UACertificateExaminationElement>(
                UACertificateExaminationElement.NoCurrentCertificate, ExaminationSeverity.Suggestion,
                "A certificate is not strictly necessary at all times; " +
                "when it is needed (for secure communication), the application will create it automatically.\n" +
                "It is recommended, however, that you create a self-signed certificate, " +
                "or obtain a new certificate from the OPC UA Certificate Manager.\n" +
                $"The certificate store is: {_clientServerApplication.ApplicationStoreGroup.InstanceGroup?.OwnStore}.");

            yield break;
        }

        // Without a specific certificate type, there is nothing more to examine.
        if (_certificateTypeId is null)
        {
            yield break;
        }

        // ownCertificate is non-null here, because the typed path returned above when it was null.
        certificateInfo = new PkiCertificateInfo(ownCertificate!);

        // Retrieve the application manifest; may not be specified, then it is null.
        applicationManifest = null;

        // Retrieve other data
        certificatePrivateKeyPasswordStrength = 0;
        certificateSubject = null;

        try
        {
            // Any failure in these three calls aborts with a single ApplicationFailure error, so a
            // partial result never reaches the checks below.
            applicationManifest = _clientServerApplication.GetEffectiveApplicationManifest();
            certificatePrivateKeyPasswordStrength = _clientServerApplication.GetPrivateKeyPasswordStrength(_certificateSubId);
            certificateSubject = _clientServerApplication.GetCertificateSubjectName(_certificateSubId);
        }
        catch (UAException ex)
        {
            exception = ex.InnerException;
        }

        if (exception is not null)
        {
            // Store the problem
            yield return new ExaminationEntry<UACertificateExaminationElement>(
                UACertificateExaminationElement.ApplicationFailure, ExaminationSeverity.Error,
                exception);

            yield break;
        }

        // If we are here, note that we haven't seen any error yet.
        bool anyError = false;
        // This sets the flag and returns Error in one expression, so each specific failure entry
        // also marks that an error was seen.
        static ExaminationSeverity ErrorDetected(ref bool anyError)
        {
            anyError = true;
            return ExaminationSeverity.Error;
        }

        // Try to validate the certificate, to trigger an error, if any.
        validationException = TryValidateCertificate();

        // Examine the certificate itself
        foreach (var examinationEntry in new PkiCertificateInfoExaminer(certificateInfo!, validationException is null).
            Examine())
        {
            // Translate the PKI element to an UA element
            var uaElement = examinationEntry.Element switch
            {
                PkiCertificateInfoExaminationElement.SelfSigned => UACertificateExaminationElement.SelfSigned,
                PkiCertificateInfoExaminationElement.CASigned => UACertificateExaminationElement.CASigned,
                PkiCertificateInfoExaminationElement.NotYetValid => UACertificateExaminationElement.NotYetValid,
                PkiCertificateInfoExaminationElement.AlreadyExpired => UACertificateExaminationElement.AlreadyExpired,
                PkiCertificateInfoExaminationElement.ExpiresSoon => UACertificateExaminationElement.ExpiresSoon,
                PkiCertificateInfoExaminationElement.SmallKeySize => UACertificateExaminationElement.SmallKeySize,
                PkiCertificateInfoExaminationElement.OK => UACertificateExaminationElement.Ok,
                _ => UACertificateExaminationElement.PkiOther
            };

            // This records errors from the certificate examination too, so the general
            // ValidationFailed entry is suppressed later.
            if (examinationEntry.Severity >= ExaminationSeverity.Error)
            {
                anyError = true;
            }

            yield return examinationEntry.Exception is null
                ? new ExaminationEntry<UACertificateExaminationElement>(uaElement, examinationEntry.Severity, examinationEntry.Message)
                : new ExaminationEntry<UACertificateExaminationElement>(uaElement, examinationEntry.Severity, examinationEntry.Exception);
        }

        // Check the certificate subject name
        if (certificateInfo.Subject != certificateSubject)
        {
            yield return new ExaminationEntry<UACertificateExaminationElement>(
                UACertificateExaminationElement.SubjectMismatch, ExaminationSeverity.Information,
                $"The application expects the certificate with subject name \"{certificateSubject}\", " +
                $"but the certificate could only be found using the relaxed search, " +
                $"with subject name \"{certificateInfo.Subject}\" could be found.\n" +
                "This could happen if the application state has been lost or was not kept up-to-date.");
        }

        // Check the application URI of a self-signed certificate
        if (certificateInfo.Subject == certificateInfo.Issuer &&
            certificateInfo.SubjectUrlName != applicationManifest!.ApplicationUriString)
        {
            yield return new ExaminationEntry<UACertificateExaminationElement>(
                UACertificateExaminationElement.UriMismatch, ExaminationSeverity.Warning,
                "The application manifest declares the application URI as " +
                $"\"{applicationManifest.ApplicationUriString}\", " +
                $"but the certificate contains \"{certificateInfo.SubjectUrlName}\" (in its Subject URL Name).");
        }

        // Password strength is judged only when validation succeeded. After a failed validation,
        // the password findings come from the validation exception instead.
        if (validationException is null)
        {
            // Zero means the private key has no password. That is reported at Ok severity, with
            // advice only when a password change is possible.
            if (certificatePrivateKeyPasswordStrength == 0)
            {
                yield return new ExaminationEntry<UACertificateExaminationElement>(
                    UACertificateExaminationElement.NoPassword, ExaminationSeverity.Information,
                    PrivateKeyPasswordChangeFeasible
                        ? "Consider creating or obtaining a certificate with password-protected private key."
                        : "");
            }
            else if (certificatePrivateKeyPasswordStrength < LowestNormalPrivateKeyPasswordStrength)
            {
                yield return new ExaminationEntry<UACertificateExaminationElement>(
                    UACertificateExaminationElement.WeakPassword, ExaminationSeverity.Information,
                    PrivateKeyPasswordChangeFeasible
                        ? "Consider protecting the certificate's private key with a stronger password."
                        : "");
            }
            else
            {
                yield return new ExaminationEntry<UACertificateExaminationElement>(
                    UACertificateExaminationElement.PasswordProtected, ExaminationSeverity.Information);
            }

            yield break;
        }

        // If it is a homogenous exception in a sense that all the leaf exceptions are incorrect password...
        if (validationException.IsOfTypeOrHomogenousAggregate<IncorrectPasswordException>())
        {
            // Only this one error identifier turns an incorrect-password result into
            // UseEmptyPassword: the key has no password, but a non-empty one was supplied. Any
            // other identifier, or a mixed aggregate, is reported as IncorrectPassword. Both are
            // warnings, not errors.
            if (validationException.GetErrorIdOrHomogenousAggregate() == "BriviNex.{BCFCE005}")
            {
                // ...check if it is the case where the key is empty, so the password is ignored...
                yield return new ExaminationEntry<UACertificateExaminationElement>(
                    UACertificateExaminationElement.UseEmptyPassword, ExaminationSeverity.Warning,
                    "The private key of the certificate is not protected by a password, " +
                    "but you are using a non-empty password to retrieve it.");
            }
            else
            {
                // ... and signal it.
                yield return new ExaminationEntry<UACertificateExaminationElement>(
                    UACertificateExaminationElement.IncorrectPassword, ExaminationSeverity.Warning);
            }

            yield break;
        }

        // Try to infer specific error types from the engine error code of the validation exception;
        // otherwise report a general "validation failed" error.
        if (validationException is not null && !validationException.IsOfTypeOrHomogenousAggregate<IncorrectPasswordException>())
        {
            // Only these four engine error codes map to specific elements. Each is reported as an
            // error and ends the examination, so ValidationFailed is never added on top. Any other
            // exception, or a different code, falls through to the general handling below.
            switch (validationException)
            {
                case UAEngineException engineException when engineException.ErrorCode == 2306:
                    yield return new ExaminationEntry<UACertificateExaminationElement>(
                        UACertificateExaminationElement.PrivateKeyMissing,
                        ErrorDetected(ref anyError));

                    yield break;

                case UAEngineException engineException when engineException.ErrorCode == 2301:
                    yield return new ExaminationEntry<UACertificateExaminationElement>(
                        UACertificateExaminationElement.NotTrusted,
                        ErrorDetected(ref anyError));

                    yield break;

                case UAEngineException engineException when engineException.ErrorCode == 2305:
                    yield return new ExaminationEntry<UACertificateExaminationElement>(
                        UACertificateExaminationElement.IncompleteChain,
                        ErrorDetected(ref anyError));

                    yield break;

                case UAEngineException engineException when engineException.ErrorCode == 2302:
                    yield return new ExaminationEntry<UACertificateExaminationElement>(
                        UACertificateExaminationElement.InsufficientKeySize,
                        ErrorDetected(ref anyError));

                    yield break;
            }

            // Ok, now revert to a more general exceptions if we couldn't recognize the specific problem.
            if (anyError)
            {
                yield break;
            }

            yield return new ExaminationEntry<UACertificateExaminationElement>(
                UACertificateExaminationElement.ValidationFailed,
                ErrorDetected(ref anyError), validationException);
        }
    }

    [CanBeNull]
    private Exception? TryValidateCertificate()
    {
        // The parameters are copied with user interaction turned off, so validation never prompts
        // during an examination.
        var parameters = new CertificateGenerationParameters(_clientServerApplication.CertificateGenerationParameters)
        {
            // We don't allow user interaction...
            AllowUserInteraction = false,
        };

        var validateCertificateArguments = new UAValidateCertificateArguments
        {
            CertificateSubId = _certificateSubId,
            CertificateTypeId = _certificateTypeId,
            Parameters = parameters
        };

        // PerformOperation returns the failure as an exception instead of throwing it. Null means
        // the certificate validated.
        return OperationException.PerformOperation(() => _clientServerApplication?.ValidateOwnCertificateOrCertificatePack(
            validateCertificateArguments));
    }
}
