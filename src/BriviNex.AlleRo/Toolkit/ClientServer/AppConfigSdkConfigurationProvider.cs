using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Opc.Ua;
using BriviNex.BaseLib.Configuration;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer.Diagnostics;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using JetBrains.Annotations;
using System.IO;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// Implementation of the <see cref="ISdkConfigurationProvider"/> based on application configuration file.
/// </summary>
internal class AppConfigSdkConfigurationProvider : ISdkConfigurationProvider
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="configSectionName">
    /// The configuration section name. This value may also be written to the
    /// <see cref="Opc.Ua.Configuration.ApplicationInstance.ConfigSectionName" /> property of the application instance
    /// object.
    /// </param>
    /// <param name="engineEventSource">
    /// The event source to record any events to, or <c>null</c> if there should be no event recordings.
    /// </param>
    public AppConfigSdkConfigurationProvider([NotNull] string configSectionName,
        [CanBeNull] UAClientServerEngineEventSource engineEventSource)
    {
        ConfigSectionName = configSectionName;
        EngineEventSource = engineEventSource;
    }

    /// <summary>
    /// The configuration section name.
    /// </summary>
    [NotNull]
    public string ConfigSectionName { get; }

    /// <summary>
    /// Returns the failure instead of throwing; filePath is null whenever an exception is returned,
    /// and the path found is passed out only on success.
    /// </summary>
    [CanBeNull]
    private static Exception DetermineFilePath([NotNull] UAClientServerEngineBase clientServerEngine,
        [CanBeNull] string sectionName, [CanBeNull] out string filePath)
    {
        // Captured by the action and by the diagnostics callback that reports the result, so it
        // must be a local and not the out parameter, which lambdas cannot capture.
        string tempFilePath = null;
        Exception exception = clientServerEngine.PerformSdkAction(UASdkCallType.Environment,
            "ApplicationInstance.GetFilePathFromAppConfig*",
            diagnostics =>
                {
                    diagnostics.Details = FormattableString.Invariant($"{nameof(sectionName)} = {sectionName}");
                },
            diagnostics =>
                {
                    diagnostics.Details = FormattableString.Invariant($"@ = {tempFilePath}");
                },
                () =>
                {
                    tempFilePath = GetFilePathFromAppConfigReplacement(sectionName);
                });
        if (exception != null)
        {
            // Adds context so the caller can tell this failure came from reading the path out of
            // the app config file.
            exception.AddDetail("The error occurred while reading the file path from the (client) application configuration file.");
            filePath = null;
            return exception;
        }
        filePath = tempFilePath;
        return null;
    }

    /// <summary>
    /// Builds the path of the SDK configuration XML from the app config file, falling back to
    /// "&lt;exe dir&gt;&lt;separator&gt;&lt;exe name&gt;.Config.xml" built from the first
    /// command-line argument.
    /// </summary>
    [NotNull]
    [Throws(typeof(SystemException))]
    public static string GetFilePathFromAppConfigReplacement([CanBeNull] string sectionName)
    {
        // Result
        string filePath = null;

        // Load the EXE configuration file.
        XDocument document = null;
        System.Configuration.Configuration exeConfiguration =
            ConfigurationManagerUtilities.OpenExeConfiguration2(System.Configuration.ConfigurationUserLevel.None);
        // Without an exe configuration there is no file path to try, so this is reported as an
        // error rather than falling back to the default.
        if (exeConfiguration is null)
            throw new SystemException("Could not open application or Web-application configuration file.").SetErrorId(
                "BriviNex.{20F385FD}");
        // A null FilePath becomes "", and XDocument.Load then fails with an exception other than
        // FileNotFoundException, which is wrapped below.
        string editedFilePath = exeConfiguration.FilePath ?? "";
        try
        {
            // Only FileNotFoundException is swallowed; every other load failure is rethrown as
            // SystemException, so a corrupt config file is not masked by the default path.
            document = XDocument.Load(editedFilePath);
        }
        catch (FileNotFoundException)
        {
            // The call succeeded, and confirmed that the file DOES NOT exist.
            // We will not try to load the file name from the file, and will use the default continued below.
        }
        catch (Exception exception)
        {
            throw new SystemException("Error loading XML document from an EXE configuration file.", exception).SetErrorId(
                "BriviNex.{D3518EC3}");
        }

        if (document != null)
        {
            XmlNamespaceManager manager = new XmlNamespaceManager(new NameTable());
            // The "c" prefix must map to the SDK configuration namespace, otherwise the
            // ConfigurationLocation and FilePath steps below match nothing.
            manager.AddNamespace("c", "http://opcfoundation.org/UA/SDK/Configuration.xsd");
            // The section name goes into the XPath as is, so a null or empty name yields
            // "//configuration//", which the XPath engine rejects as invalid and which is wrapped
            // in no try here.
            XElement sectionElement =
                document.XPathSelectElement(FormattableString.Invariant($"//configuration//{sectionName}"), manager);
            if (sectionElement != null)
            {
                // The "//" at the start searches the whole document, not just under
                // sectionElement, so the first FilePath anywhere in the file wins.
                XElement configLocationElement =
                    sectionElement.XPathSelectElement(FormattableString.Invariant($"//c:ConfigurationLocation//c:FilePath"),
                        manager);
                if (configLocationElement != null)
                {
                    filePath = configLocationElement.Value;
                }
            }
        }

        // Default based on the name of the first command line argument.
        if (string.IsNullOrEmpty(filePath))
        {
            // For example, an argument of "C:\App\Tool.exe" gives "C:\App\Tool.Config.xml". If no
            // FileInfo can be made, the result is the empty string, not null.
            var executableFileInfo = FileInfoUtilities.SafeNew(System.Environment.GetCommandLineArgs()[0] ?? "");
            if (executableFileInfo is null)
            {
                filePath = string.Empty;
            }
            else
            {
                string dir = executableFileInfo.DirectoryName;
                char separator = System.IO.Path.DirectorySeparatorChar;
                string fileNameWithoutExtension = PathUtilities.SafeGetFileNameWithoutExtension(executableFileInfo.Name);
                filePath = Utils.Format("{0}{1}{2}.Config.xml", dir, separator, fileNameWithoutExtension);
            }
            // The default path is returned without the absolute-path step below.
            return filePath;
        }

        // Make absolute file path
        try
        {
            // If resolving the path fails for any reason, the configured path is returned
            // unchanged rather than failing the whole lookup.
            return Utils.GetAbsoluteFilePath(filePath, true, false, false);
        }
        catch (System.Exception)
        {
            return filePath;
        }
    }

    /// <summary>
    /// Reads the SDK configuration file named by the app config section without validating it; on
    /// failure the out value stays null.
    /// </summary>
    [CanBeNull]
    private static Exception LoadSdkApplicationConfiguration([NotNull] UAClientServerEngineBase clientServerEngine,
        [NotNull] Opc.Ua.Configuration.ApplicationInstance sdkApplicationInstance,
        [CanBeNull] Opc.Ua.ITelemetryContext sdkTelemetryContext,
        [CanBeNull] out ApplicationConfiguration sdkApplicationConfiguration)
    {
        sdkApplicationConfiguration = null;

        // Get the config section
        string sectionName = sdkApplicationInstance.ConfigSectionName;

        // Get the file path from application configuration
        string filePath;
        Exception exception = DetermineFilePath(clientServerEngine, sectionName, out filePath);
        if (exception != null)
            return exception;

        // Create a FileInfo for the path
        FileInfo fileInfo;
        // The path is checked by building a FileInfo first, so a malformed path is returned as an
        // exception before the SDK is called.
        exception = FileInfoUtilities.TryNew(filePath, out fileInfo);
        if (exception != null)
            return exception;

        // Load the configuration
        Type systemType = typeof(ApplicationConfiguration);
        ApplicationConfiguration sdkTempConfiguration = null;
        exception = clientServerEngine.PerformSdkAction(UASdkCallType.Environment,
            FormattableString.Invariant($"{nameof(ApplicationConfiguration)}.{nameof(ApplicationConfiguration.LoadWithNoValidation)}"),
            diagnostics =>
            {
                diagnostics.Details = FormattableString.Invariant($"{nameof(fileInfo)} = {fileInfo}, {nameof(systemType)} = {systemType}");
            },
            diagnostics =>
            {
                diagnostics.Details = FormattableString.Invariant($"@ = {sdkTempConfiguration}");
            },
            () =>
            {
#pragma warning disable CS0618 // Type or member is obsolete
                // LoadWithNoValidation is used so that a configuration with problems still loads,
                // and the obsolete warning is suppressed only around this call.
                sdkTempConfiguration = ApplicationConfiguration.LoadWithNoValidation(fileInfo, systemType, sdkTelemetryContext);
#pragma warning restore CS0618 // Type or member is obsolete
            });
        if (exception != null)
        {
            // Adds context so the failure can be told apart from failures in the file-path lookup.
            exception.AddDetail("The error occurred while loading the (client) application configuration from a configuration section without validation.");
            return exception;
        }
        sdkApplicationConfiguration = sdkTempConfiguration;
        return null;
    }

    /// <summary>
    /// Gets the configuration.
    /// </summary>
    /// <param name="clientServerEngine"></param>
    /// <param name="sdkApplicationInstance">SDK application instance.</param>
    /// <param name="sdkTelemetryContext"></param>
    /// <param name="sdkApplicationConfiguration"></param>
    /// <returns>
    /// An exception object if the operation has failed, <see langword="null"/> on success.
    /// </returns>
    [CanBeNull]
    public Exception GetConfiguration(UAClientServerEngineBase clientServerEngine,
        Opc.Ua.Configuration.ApplicationInstance sdkApplicationInstance,
        Opc.Ua.ITelemetryContext sdkTelemetryContext,
        out ApplicationConfiguration sdkApplicationConfiguration)
    {
        sdkApplicationConfiguration = null;

        // Set the configuration section name
        sdkApplicationInstance.ConfigSectionName = this.ConfigSectionName;

        // Get file path
        string filePath;
        try
        {
            // Only SystemException is turned into a returned failure; any other exception from the
            // lookup propagates to the caller.
            filePath = GetFilePathFromAppConfigReplacement(sdkApplicationInstance.ConfigSectionName);
        }
        catch (SystemException exception)
        {
            return exception;
        }
        // A missing file is not a failure: success is returned with a null configuration, so the
        // caller can go on to another provider.
        bool fileExists = System.IO.File.Exists(filePath);

        // Info log
        EngineEventSource?.SdkConfigurationAppConfigFile(filePath, fileExists);

        if (!fileExists)
            return null;

        // Load the SDK application configuration
        Exception exception2 = LoadSdkApplicationConfiguration(clientServerEngine, sdkApplicationInstance, sdkTelemetryContext, out sdkApplicationConfiguration);
        if (exception2 != null)
            return exception2;

        return null;
    }

    /// <summary>
    /// The event source to record any events to.
    /// </summary>
    [CanBeNull]
    protected UAClientServerEngineEventSource EngineEventSource { get; }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    [MustUseReturnValue]
    public override string ToString()
    {
        // For example, a section named "MyApp" gives "AppConfigSdkConfigurationProvider("MyApp")",
        // which is the name used in the provider success and failure log entries.
        return GetType().Name + "(\"" + ConfigSectionName + "\")";
    }
}
