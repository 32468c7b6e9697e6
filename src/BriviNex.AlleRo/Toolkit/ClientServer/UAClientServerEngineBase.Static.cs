/*
 * Formats SDK service results into short error text, and validates or creates the engine's own
 * instance certificate pack. ValidateOrCreateInstanceCertificatePack runs under a dedicated lock
 * and sets InValidateOrCreateInstanceCertificate while running. It logs the application and its
 * certificate identifiers only when they differ from the values last logged, then validates,
 * creates or does nothing according to two application parameters. Errors are returned as
 * exceptions rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Configuration;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

public abstract partial class UAClientServerEngineBase
{
    #region Private Static Methods

    /// <summary>
    /// Gives the first line of the localized text, or the status code passed through Parenthesize
    /// when there is no text.
    /// </summary>
    [NotNull]
    private static string GetBriefErrorMessage([NotNull] ServiceResult sdkServiceResult)
    {
        return sdkServiceResult.LocalizedText?.Text?.LineAt(0) ?? sdkServiceResult.StatusCode.ToString().Parenthesize();
    }

    /// <summary>
    /// Follows the InnerResult chain to its end and joins each level's brief message with " -&gt;
    /// ". An outer result with one inner result gives "outer text -&gt; inner text".
    /// </summary>
    [NotNull]
    private static string GetBriefErrorMessageDescend([NotNull] ServiceResult sdkServiceResult)
    {
        var stringBuilder = new StringBuilder();
        var first = true;
        while (true)
        {
            if (!first)
                stringBuilder.Append(" -> ");

            stringBuilder.Append(GetBriefErrorMessage(sdkServiceResult));

            sdkServiceResult = sdkServiceResult.InnerResult;
            if (sdkServiceResult == null)
                break;

            first = false;
        }
        return stringBuilder.ToString();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Validates the instance certificate and password (if any) or creates it in case of certain conditions.
    /// </summary>
    /// <param name="sdkApplicationInstance">The application instance.</param>
    /// <param name="certificateSubId">The SubId of the certificate or certificate pack.</param>
    /// <returns>The validation/creation exception or null if successful.</returns>
    [CanBeNull]
    public Exception ValidateOrCreateInstanceCertificatePack([NotNull] ApplicationInstance sdkApplicationInstance,
        [NotNull] string certificateSubId)
    {
        sdkApplicationInstance.RequiresNotNull(nameof(sdkApplicationInstance));
        sdkApplicationInstance.ApplicationConfiguration.RequiresNotNull("sdkApplicationInstance.ApplicationConfiguration");
        certificateSubId.RequiresNotNull(nameof(certificateSubId));

        // Uses its own lock rather than Serialize, so calls for any SubId run one at a time and
        // the shared log records stay consistent.
        lock (_serializeValidateOrCreateInstanceCertificate)
        {
            try
            {
                InValidateOrCreateInstanceCertificate = true;

                // Logging of informational data
                var sdkApplicationConfiguration = sdkApplicationInstance.ApplicationConfiguration;
                var sdkSecurityConfiguration = sdkApplicationConfiguration.SecurityConfiguration;
                var logApplicationRecord = (
                    ApplicationName: sdkApplicationConfiguration.ApplicationName ?? "",
                    ApplicationUri: sdkApplicationConfiguration.ApplicationUri ?? "",
                    sdkApplicationConfiguration.ApplicationType);
                // The application is logged only when its name, URI or type changed since the
                // previous call for any SubId.
                if (logApplicationRecord != _lastApplicationLogRecord)
                {
                    _lastApplicationLogRecord = logApplicationRecord;
                    EventSource?.OwnInstanceCertificateApplication(logApplicationRecord.ApplicationType.ToString(),
                        logApplicationRecord.ApplicationName, logApplicationRecord.ApplicationUri);
                }
                var sdkCertificateIdentifierEnumeration = sdkSecurityConfiguration.GetApplicationCertificates();
                var logInstanceCertificatesRecord = new List<(NodeId CertificateType, string Subject, string StoreType, string StorePath)>(
                    (sdkCertificateIdentifierEnumeration ?? Array.Empty<CertificateIdentifier>()).Select(identifier => (
                        identifier.CertificateType,
                        identifier.SubjectName,
                        identifier.StoreType,
                        identifier.StorePath
                    ))
                );
                // Per SubId, the identifier list is compared element by element with the last
                // logged one. Only a change logs it again and resolves each distinct directory
                // store path.
                if (!_lastInstanceCertificatesLogRecordDictionary.TryGetValue(certificateSubId, out var lastLogRecord) ||
                    !lastLogRecord.SequenceEqual(logInstanceCertificatesRecord))
                {
                    _lastInstanceCertificatesLogRecordDictionary[certificateSubId] = logInstanceCertificatesRecord;
                    var directoryStorePaths = new HashSet<string>();
                    foreach (var (certificateType, subject, storeType, storePath) in logInstanceCertificatesRecord)
                    {
                        EventSource?.OwnInstanceCertificateParameters(certificateSubId, UACertificateUtilities.GetSdkCertificateTypeName(certificateType), subject ?? "", storePath ?? "");
                        if (storeType == CertificateStoreType.Directory)
                        {
                            directoryStorePaths.Add(storePath);
                        }
                    }
                    foreach (var directoryStorePath in directoryStorePaths)
                    {
                        string resolvedStorePath = null;
                        // If TryIOAction does not complete the assignment, the resolved path stays
                        // null and is logged as empty.
                        IOUtilities.TryIOAction(() => resolvedStorePath = Utils.GetAbsoluteDirectoryPath(directoryStorePath, true, false, true));
                        EventSource?.OwnInstanceCertificateDirectoryResolved(directoryStorePath ?? "", resolvedStorePath ?? "");
                    }
                }

                // Actual code to handle the instance certificates
                var validateOwnInstanceCertificate = ApplicationParameters.ValidateOwnInstanceCertificate;
                var autoGenerateInstanceCertificate = ApplicationParameters.AutoGenerateInstanceCertificate;
                if (!validateOwnInstanceCertificate && !autoGenerateInstanceCertificate)
                {
                    // Neither validation nor generation is requested, just return.
                    return null;
                }

                bool certificatePackCreationRequired = false;
                bool ownCertificateCheckSucceeded = false;
                bool validateCertificatePack = false;
                // With generation on, a missing pack is created, and an existing pack is validated
                // only when validation is on and otherwise left alone. With generation off the
                // pack is validated, since validation must be on after the early return above.
                if (autoGenerateInstanceCertificate)
                {
                    var checkException = SdkClientServerApplication.HasOwnCertificateOrCertificatePack(certificateSubId, null, out var hasOwnCertificateOrCertificatePack);
                    certificatePackCreationRequired = !hasOwnCertificateOrCertificatePack;
                    validateCertificatePack = validateOwnInstanceCertificate && hasOwnCertificateOrCertificatePack;
                    // A failed existence check is not returned as an error here. It reaches only
                    // the creation call, as a flag.
                    ownCertificateCheckSucceeded = checkException == null;
                }
                else
                {
                    validateCertificatePack = true; // No generation, so if validation is enabled, validate.
                }

                Exception exception;
                if (validateCertificatePack)
                {
                    // We need to validate.
                    exception = SdkClientServerApplication.ValidateOwnCertificateOrCertificatePack(
                        certificateSubId, null, ApplicationParameters.InstanceCertificateGenerationParameters);
                }
                else if (certificatePackCreationRequired)
                {
                    // We need to create a certificate pack.
                    exception = SdkClientServerApplication.CreateOwnCertificateOrCertificatePack(
                        certificateSubId, null,
                        ApplicationParameters.InstanceCertificateGenerationParameters,
                        ApplicationParameters.FindInstanceCertificatePrivateKeyPassword(certificateSubId),
                        false, ownCertificateCheckSucceeded, ApplicationParameters.AutoTrustInstanceCertificate,
                        null);
                }
                else
                {
                    return null;
                }

                return exception;
            }
            finally
            {
                // Cleared in finally, so an early return or an exception always leaves the flag
                // false.
                InValidateOrCreateInstanceCertificate = false;
            }
        }
    }

    #endregion

    #region Internal Properties

    /// <summary>
    /// True only while a validate-or-create call is in progress. The setter is private, so only
    /// that method changes it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool InValidateOrCreateInstanceCertificate
    {
        [Pure]
        get => _inValidateOrCreateInstanceCertificate;
        private set => _inValidateOrCreateInstanceCertificate = value;
    }

    #endregion
}
