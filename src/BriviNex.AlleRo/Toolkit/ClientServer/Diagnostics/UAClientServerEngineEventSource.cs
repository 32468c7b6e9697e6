/*
 * Turns events of the OPC UA client-server toolkit engine into log entries. Each internal method
 * takes strings or counts the caller has already prepared, builds a fixed English message around
 * them, and passes it to the inherited RaiseLogEntry with a LogEntryType severity and a numeric
 * identifier that no other method here uses. The methods make no checks or decisions of their own.
 * Callers decide when an event applies, and when the event source reference is null, as in
 * AppConfigSdkConfigurationProvider, they skip the call. The class is abstract, so a derived type
 * supplies the concrete source.
 */
using System.Globalization;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Instrumentation;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer.Diagnostics;

/// <summary>
/// A class for event source used for events raised by the toolkit OPC-UA client-server engine.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public abstract class UAClientServerEngineEventSource : UAEngineEventSource
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="sourceName">Name of the source</param>
    protected UAClientServerEngineEventSource([NotNull] string sourceName)
        : base(Always.PassThrough(sourceName, !string.IsNullOrEmpty(sourceName), "sourceName"))
    {
    }

    /// <summary>
    /// Only reports. The caller measures the name and passes its length, and the 64-character limit
    /// named in the text is not checked here. string.Format with CurrentCulture formats the length
    /// according to the user's locale.
    /// </summary>
    internal void ApplicationConfigurationApplicationNameNotAX520CommonName([NotNull] string applicationName, int length)
    {
        RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture,
                "The application configuration contains an application name \"{0}\" (length: {1}), which is not a valid X.520 common name. " +
                "Application names do not necessarily have to conform with X.520 common name rules. " +
                "Application name is, however, often used as a common name in a certificate subject, and in such case it must conform with the X.520 common name rules. " +
                "We recommend that all application names are construed as X.520 common names; specifically, they should not be empty, and have no more than 64 characters.", applicationName, length),
            LogEntryType.Warning, 141);
    }

    /// <summary>
    /// improperCharacters is inserted as given inside quotes, so the caller chooses which
    /// characters are listed. For example, passing "/=" ends the message with: following
    /// characters: "/=".
    /// </summary>
    internal void ApplicationConfigurationApplicationNameNotProper(
        [NotNull] string applicationName, [NotNull] string improperCharacters)
    {
        RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture,
                "The application configuration contains an application name \"{0}\", which appears improper. " +
                "Application name is often used as a common name in a certificate subject, and failures may occur unless certain rules are followed. " +
                "We recommend that application names do not contain any of the following characters: \"{1}\".", applicationName, improperCharacters),
            LogEntryType.Warning, 142);
    }

    /// <summary>
    /// The text places {2} (the subject) before {1} (the type name). The arguments follow parameter
    /// order but read out of order, so keep the indices aligned if the parameters change.
    /// </summary>
    internal void ApplicationConfigurationApplicationNameNotEqualToCertificateSubjectOrCommonName(
        [NotNull] string applicationName, [NotNull] string certificateTypeName, [NotNull] string certificateSubject)
    {
        RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture,
                "The application name (\"{0}\") in the application configuration is different from the certificate subject (\"{2}\") for certificate type name '{1}' or the common name in it. It is strongly recommended that they are the same, otherwise problems such as multiple creation of instance certificates may arise.",  applicationName, certificateTypeName, certificateSubject),
            LogEntryType.Warning, 143);
    }

    /// <summary>
    /// The message is a header followed by one CRLF-prefixed "Name: value" line per parameter.
    /// Further parameters would be appended the same way.
    /// </summary>
    internal void ApplicationConfigurationParameters(
        [NotNull] string productUri)
    {
        RaiseLogEntry(
            $"The OPC-UA engine has determined the application configuration parameters as listed below. " +
                $"\r\nProductUri: {productUri}",
            LogEntryType.Information, 144);
    }

    /// <summary>
    /// This is the Information counterpart of ApplicationStatePersistenceInFailure. The same
    /// operationName links the failure entry and its clearing entry in the log.
    /// </summary>
    internal void ApplicationStatePersistenceFailureCleared([NotNull] string operationName)
    {
        RaiseLogEntry(
            $"OPC UA application state persistence operation '{operationName}', failure now cleared.",
            LogEntryType.Information, 2102);
    }

    /// <summary>
    /// Logged as a Warning carrying the caller's error identifier and text, so the cause shows
    /// without any exception object.
    /// </summary>
    internal void ApplicationStatePersistenceInFailure([NotNull] string operationName, [NotNull] string errorId, [NotNull] string errorText)
    {
        RaiseLogEntry(
            $"OPC UA application state persistence operation '{operationName}', now in failure '{errorId}': {errorText}",
            LogEntryType.Warning, 2101);
    }

    /// <summary>
    /// The final loading-phase event. The two counts are inserted as plain integers, e.g. 3 and 0
    /// give "3 application Id(s) and 0 certificate subject name mapping(s)".
    /// </summary>
    internal void ApplicationStateLoaded([NotNull] string storageProvider, [NotNull] string fileName, int applicationIdCount, int certificateSubjectNameMappingCount)
    {
        RaiseLogEntry(
            $"OPC UA application state loaded from storage provider \"{storageProvider}\" file name \"{fileName}\". The application state contains {applicationIdCount} application Id(s) and {certificateSubjectNameMappingCount} certificate subject name mapping(s).",
            LogEntryType.Information, 2105);
    }

    /// <summary>
    /// lastModified is interpolated with the current culture's default DateTimeOffset format.
    /// </summary>
    internal void ApplicationStateLoading([NotNull] string storageProvider, [NotNull] string fileName, DateTimeOffset lastModified)
    {
        RaiseLogEntry(
            $"OPC UA application state loading from storage provider \"{storageProvider}\" file name \"{fileName}\", last modified {lastModified}.",
            LogEntryType.Information, 2104);
    }

    /// <summary>
    /// Reported as Information rather than a Warning, so a missing state file is treated as an
    /// ordinary outcome.
    /// </summary>
    internal void ApplicationStateMissing([NotNull] string storageProvider, [NotNull] string fileName)
    {
        RaiseLogEntry(
            $"OPC UA application state missing from storage provider \"{storageProvider}\" file name \"{fileName}\".",
            LogEntryType.Information, 2103);
    }

    /// <summary>
    /// Manifest errors are logged as a Warning, while manifest warnings are logged only as
    /// Information. In both cases the caller's text follows a CRLF unquoted.
    /// </summary>
    internal void EngineApplicationManifestErrors([NotNull] string errors)
    {
        RaiseLogEntry(
            "The OPC-UA client-server engine will use an application manifest that has errors. The manifest errors are:\r\n" + errors,
            LogEntryType.Warning, 112);
    }

    internal void EngineApplicationManifestWarnings([NotNull] string warnings)
    {
        RaiseLogEntry(
            "The OPC-UA client-server engine will use an application manifest that has warnings. The manifest warnings are:\r\n" + warnings,
            LogEntryType.Information, 113);
    }

    /// <summary>
    /// One CRLF-separated line per application parameter, under a single header.
    /// </summary>
    internal void OwnInstanceCertificateApplication([NotNull] string applicationType, [NotNull] string applicationName, [NotNull] string applicationUri)
    {
        RaiseLogEntry(
            $"The OPC-UA engine uses following application parameters with its application instance certificates." +
                $"\r\nApplicationType: {applicationType}" +
                $"\r\nApplicationName: {applicationName}" +
                $"\r\nApplicationUri: {applicationUri}",
            LogEntryType.Information, 162);
    }

    /// <summary>
    /// Both the configured and the resolved store paths are quoted, so empty or whitespace paths
    /// remain visible.
    /// </summary>
    internal void OwnInstanceCertificateDirectoryResolved([NotNull] string directoryStorePath, [NotNull] string resolvedStorePath)
    {
        RaiseLogEntry(
            $"The OPC-UA engine will resolve own application instance certificate directory store path \"{directoryStorePath}\" to \"{resolvedStorePath}\".",
            LogEntryType.Information, 163);
    }

    /// <summary>
    /// The sub-id is quoted in the header line, and the remaining parameters follow on their own
    /// lines.
    /// </summary>
    internal void OwnInstanceCertificateParameters([NotNull] string certificateSubId, [NotNull] string certificateTypeName, [NotNull] string subjectName, [NotNull] string storePath)
    {
        RaiseLogEntry(
            $"The OPC-UA engine has determined new own application instance certificate sub-id \"{certificateSubId}\" parameters as listed below." +
                $"\r\nCertificateTypeName: {certificateTypeName}" +
                $"\r\nSubjectName: {subjectName}" +
                $"\r\nStorePath: {storePath}",
            LogEntryType.Information, 161);
    }

    /// <summary>
    /// AppConfigSdkConfigurationProvider.GetConfiguration calls this before acting on fileExists,
    /// so the path is logged even when the file is absent. With false, that provider then returns
    /// null without loading anything.
    /// </summary>
    internal void SdkConfigurationAppConfigFile([NotNull] string filePath, bool fileExists)
    {
        RaiseLogEntry(
            $"OPC UA SDK application configuration file path is \"{filePath}\", file exists: {fileExists}.",
            LogEntryType.Information, 133);
    }

    /// <summary>
    /// Forms a failure/success pair with SdkConfigurationProviderSuccess, keyed by the provider
    /// string. The message follows a CRLF so multi-line exception text stays readable.
    /// </summary>
    internal void SdkConfigurationProviderFailure([NotNull] string provider, [NotNull] string message)
    {
        RaiseLogEntry(
            "OPC-UA engine SDK configuration provider \"" + provider + "\" failed.\r\n" + message,
            LogEntryType.Warning, 131);
    }

    internal void SdkConfigurationProviderSuccess([NotNull] string provider)
    {
        RaiseLogEntry(
            "OPC-UA engine SDK configuration successfully provided by \"" + provider + "\".",
            LogEntryType.Information, 132);
    }

    /// <summary>
    /// The fallback outcome decides the severity. Accepted is logged as SuccessAudit, rejected as
    /// FailureAudit, and inconclusive as plain Information.
    /// </summary>
    internal void ServerHttpsCertificateFallbackAccepted([NotNull] string endpoint, [NotNull] string certificate)
    {
        RaiseLogEntry(
            $"The server HTTPS certificate has been accepted for the (OPC-UA) client session to endpoint URL \"{endpoint}\" by a fallback method. Certificate information:\r\n{certificate}",
            LogEntryType.SuccessAudit, 153);
    }

    /// <summary>
    /// Inconclusive results are not audited, unlike the accepted and rejected outcomes.
    /// </summary>
    internal void ServerHttpsCertificateFallbackInconclusive(
        [NotNull] string endpoint, [NotNull] string certificate)
    {
        RaiseLogEntry(
            $"The server HTTPS certificate validation by a fallback method for the (OPC-UA) client session to endpoint URL \"{endpoint}\" gave inconclusive result. Certificate information:\r\n{certificate}",
            LogEntryType.Information, 154);
    }

    internal void ServerHttpsCertificateFallbackRejected([NotNull] string endpoint, [NotNull] string certificate)
    {
        RaiseLogEntry(
            $"The server HTTPS certificate has been rejected for the (OPC-UA) client session to endpoint URL \"{endpoint}\" by a fallback method. Certificate information:\r\n{certificate}",
            LogEntryType.FailureAudit, 152);
    }

    /// <summary>
    /// Logged as a Warning. The error text comes first, then the SSL policy errors, then the
    /// certificate information, each on its own CRLF-separated part.
    /// </summary>
    internal void ServerHttpsCertificateValidationError([NotNull] string endpoint, [NotNull] string certificate, [NotNull] string sslPolicyErrors, [NotNull] string error)
    {
        RaiseLogEntry(
            $"The server HTTPS certificate failed validation while establishing (OPC-UA) client session to endpoint URL \"{endpoint}\".\r\n{error}\r\nSSL policy errors: {sslPolicyErrors}\r\nCertificate information:\r\n{certificate}",
            LogEntryType.Warning, 151);
    }
}
