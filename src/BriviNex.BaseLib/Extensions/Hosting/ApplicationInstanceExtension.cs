using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using Microsoft.Extensions.Configuration;
using ConfigurationBuilder = Microsoft.Extensions.Configuration.ConfigurationBuilder;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Persistence.Storage;

namespace BriviNex.BaseLib.Extensions.Hosting;

/// <summary>
/// Extension methods for <see cref="ApplicationInstance"/>.
/// </summary>
[ComVisible(false)]
public static class ApplicationInstanceExtension
{
    #region Private constants

    /// <summary>
    /// This name is used both for listing the standard configurations and for building their paths,
    /// so changing it moves both together.
    /// </summary>
    private const string StandardConfigurationsDirectoryName = @"StandardConfigurations";

    #endregion

    #region ApplicationInstance

    /// <summary>
    /// Determines whether an app configuration is present.
    /// </summary>
    /// <param name="applicationInstance">Application instance (self).</param>
    public static bool AppConfigurationPresent([NotNull] this ApplicationInstance applicationInstance)
    {
        Always.RequiresNotNull(applicationInstance, nameof(applicationInstance));

        // The null and empty checks come first so GetFileInfo is never called without a provider
        // or with an empty path; a missing provider reports false instead of throwing.
        return applicationInstance.RoamingUserStoreFileProvider != null &&
            !string.IsNullOrEmpty(applicationInstance.AppConfigurationPath) &&
            applicationInstance.RoamingUserStoreFileProvider.GetFileInfo(applicationInstance.AppConfigurationPath).Exists;
    }

    /// <summary>
    /// Returns a write or read stream for the application configuration.
    /// </summary>
    /// <returns>The resulting stream.</returns>
    /// <exception cref="IOException">A general error condition occurred, for example, a disk I/O error.</exception>
    /// <exception cref="UnauthorizedAccessException">
    /// Caller does not have the required permissions to create the file.
    /// -or-
    /// Caller does have the required permission, but the directory is read-only. -or-
    /// File writing access is not supported on the underlying file system.
    /// </exception>
    /// <exception cref="DirectoryNotFoundException">
    /// The path specified in access information was invalid (for example, it was on an unmapped drive).
    /// </exception>
    /// <exception cref="FileNotFoundException">
    /// The file specified in access information could not be found.
    /// </exception>
    /// <exception cref="PathTooLongException">Path and/or file name specified in access information is too long.</exception>
    /// <exception cref="System.ArgumentNullException"><paramref name="applicationInstance"/> is <b>null</b>.</exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    [NotNull]
    public static Stream CreateAppConfigurationStream([NotNull] this ApplicationInstance applicationInstance, bool forWriting)
    {
        Always.RequiresNotNull(applicationInstance, nameof(applicationInstance));

        // Writing goes through the writable provider and reading through the read-only one; each
        // is checked separately, so one can be available while the other is not. The caller owns
        // the returned stream and must dispose it.
        if (forWriting)
        {
            // Open / create file for writing

            // ReSharper disable once ConvertIfStatementToNullCoalescingExpression
            if (applicationInstance.RoamingUserStoreWritableFileProvider == null)
            {
                // Each throw site uses its own error id, so a reported error can be traced to the
                // branch that raised it.
                throw ExceptionExtension.SetErrorId<IOException>(new IOException(
                    "Writable file provider for roaming user store is not available."), "BriviNex.{BA7D1458}");
            }

            return applicationInstance.RoamingUserStoreWritableFileProvider.GetWritableFileInfo(
                applicationInstance.AppConfigurationPath).CreateWriteStream();
        }

        // Open file for reading

        // ReSharper disable once ConvertIfStatementToNullCoalescingExpression
        if (applicationInstance.RoamingUserStoreFileProvider == null)
        {
            throw ExceptionExtension.SetErrorId<IOException>(new IOException(
                "File provider for roaming user store is not available."), "BriviNex.{B8C4A58D}");
        }

        // Notice that attempting to open for reading may throw a FileNotFoundException
        return applicationInstance.RoamingUserStoreFileProvider.GetFileInfo(
            applicationInstance.AppConfigurationPath).CreateReadStream();
    }

    /// <summary>
    /// Deletes the application configuration.
    /// </summary>
    /// <exception cref="IOException">A general error condition occurred, for example, a disk I/O error.</exception>
    /// <exception cref="System.ArgumentNullException"><paramref name="applicationInstance"/> is <b>null</b>.</exception>
    /// <exception cref="UnauthorizedAccessException">
    /// Caller does not have the required permissions to delete the file.
    /// -or-
    /// Caller does have the required permission, but the directory is read-only. -or-
    /// File writing access is not supported on the underlying file system.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public static void DeleteAppConfiguration([NotNull] this ApplicationInstance applicationInstance)
    {
        Always.RequiresNotNull(applicationInstance, nameof(applicationInstance));

        // ReSharper disable once ConvertIfStatementToNullCoalescingExpression
        if (applicationInstance.RoamingUserStoreWritableFileProvider == null)
        {
            throw ExceptionExtension.SetErrorId<IOException>(new IOException(
                "Writable file provider for roaming user store is not available."), "BriviNex.{810D78F9}");
        }

        applicationInstance.RoamingUserStoreWritableFileProvider.GetWritableFileInfo(applicationInstance.AppConfigurationPath).Delete();
    }

    /// <summary>
    /// Returns a new storage provider that reads/writes from/to the common data folder for the application.
    /// </summary>
    /// <returns>
    /// The new storage provider, or <b>null</b> if <see cref="ApplicationInstance.CommonStoreFileProvider"/>
    /// and/or <see cref="ApplicationInstance.CommonStoreWritableFileProvider"/> are not available.
    /// </returns>
    [CanBeNull]
    public static IStorageProvider GetCommonStorageProvider([NotNull] this ApplicationInstance applicationInstance)
    {
        Always.RequiresNotNull(applicationInstance, nameof(applicationInstance));

        var fileProvider = applicationInstance.CommonStoreFileProvider;
        var writableFileProvider = applicationInstance.CommonStoreWritableFileProvider;
        // Both providers are required; if either one is missing, null is returned rather than a
        // provider that can only read or only write.
        if (fileProvider is null || writableFileProvider is null)
        {
            return null;
        }

        return new DirectoryStorageProvider(fileProvider, writableFileProvider);
    }

    /// <summary>
    /// Returns a new storage provider that reads/writes from/to the common data folder and the specified subdirectory
    /// for the application.
    /// </summary>
    /// <param name="applicationInstance">Application instance (self).</param>
    /// <param name="key">The first subdirectory name. Must not be <b>null</b> or an empty string.</param>
    /// <param name="subkeys">
    /// Optional additional consecutive subdirectory names. If any is <b>null</b> or an empty string, it is ignored.
    /// </param>
    /// <returns>
    /// The new storage provider, or <b>null</b> if <see cref="ApplicationInstance.CommonStoreFileProvider"/>
    /// and/or <see cref="ApplicationInstance.CommonStoreWritableFileProvider"/> are not available.
    /// </returns>
    [CanBeNull]
    public static IStorageProvider GetCommonStorageProvider(
        [NotNull] this ApplicationInstance applicationInstance,
        [NotNull] string key, [ItemCanBeNull][NotNull] params string[] subkeys)
    {
        Always.RequiresNotNull(applicationInstance, nameof(applicationInstance));
        Always.RequiresNotNull(key, nameof(key));
        Always.RequiresNotNull(subkeys, nameof(subkeys));

        var storageProvider = GetCommonStorageProvider(applicationInstance);
        if (storageProvider is null)
        {
            return null;
        }

        // Only null is checked for key, and it is always applied as the first level, whereas empty
        // subkeys are skipped below. For example, key "a" with subkeys { null, "b", "" } gives the
        // storage a/b.
        storageProvider = storageProvider.SubStorage(key);

        foreach (var subkey in subkeys)
        {
            if (!string.IsNullOrEmpty(subkey))
            {
                storageProvider = storageProvider.SubStorage(subkey);
            }
        }

        return storageProvider;
    }

    /// <summary>
    /// Gets a list of <b>name</b>s of the standard configurations available.
    /// </summary>
    /// <remarks>
    /// Standard configurations are configurations that are provided along with the application when it is installed.
    /// Their locations are in subdirectory <i>StandardConfigurations</i> of the executable store, with file
    /// extension <i>.appsettings.json</i>.
    /// </remarks>
    /// <param name="applicationInstance">Application instance (self).</param>
    /// <returns>List of standard configuration names.</returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="applicationInstance"/> is <b>null</b>.</exception>
    /// <exception cref="IOException">A general error condition occurred, for example, a disk I/O error.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    [ItemNotNull]
    [NotNull]
    public static IReadOnlyList<string> GetStandardConfigurationNameList([NotNull] this ApplicationInstance applicationInstance)
    {
        Always.RequiresNotNull(applicationInstance, nameof(applicationInstance));

        var executableStoreFileProvider = applicationInstance.ExecutableStoreFileProvider;
        if (executableStoreFileProvider is null)
        {
            throw ExceptionExtension.SetErrorId<IOException>(new IOException("Executable store file provider is not available."), "BriviNex.{A1F2E4D2}");
        }

        var directoryContents = executableStoreFileProvider.GetDirectoryContents(StandardConfigurationsDirectoryName);
        // Applying the same suffix to "*" keeps the listing pattern in step with the file names
        // built for a path: "*" becomes "*.appsettings.json".
        string fileNamePattern = GetStandardConfigurationFileName("*");
        // ToList enumerates the directory right away, so I/O errors surface inside this call,
        // where TryGetStandardConfigurationNameList can catch them, and not later in the caller's
        // enumeration.
        return directoryContents.Where(info => info.Name.MatchPattern(fileNamePattern))
            .Select(info => PathUtilities.SafeGetFileNameWithoutAnyExtension(info.Name) ?? "").ToList();
    }

    /// <summary>
    /// Returns a new storage provider that reads/writes from/to the <i>.telemetry</i> subdirectory of the user data
    /// folder for the application.
    /// </summary>
    /// <param name="applicationInstance">Application instance (self).</param>
    /// <param name="subkeys">
    /// Optional additional consecutive subdirectory names. If any is <b>null</b> or an empty string, it is ignored.
    /// </param>
    /// <returns>
    /// The new storage provider, or <b>null</b> if <see cref="ApplicationInstance.UserStoreFileProvider"/>
    /// and/or <see cref="ApplicationInstance.UserStoreWritableFileProvider"/> are not available.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static IStorageProvider GetTelemetryStorageProvider([NotNull] this ApplicationInstance applicationInstance,
        [ItemCanBeNull] [NotNull] params string[] subkeys)
    {
        // ".telemetry" is passed as the first-level key; null subkeys are rejected here, while
        // null or empty entries inside the array are skipped.
        return GetUserStorageProvider(Always.PassThroughNonNull(applicationInstance, nameof(applicationInstance)),
            ".telemetry", Always.PassThroughNonNull(subkeys, nameof(subkeys)));
    }

    /// <summary>
    /// Returns a new storage provider that reads/writes from/to the <i>.cache</i> subdirectory of the user data
    /// folder for the application.
    /// </summary>
    /// <param name="applicationInstance">Application instance (self).</param>
    /// <param name="subkeys">
    /// Optional additional consecutive subdirectory names. If any is <b>null</b> or an empty string, it is ignored.
    /// </param>
    /// <returns>
    /// The new storage provider, or <b>null</b> if <see cref="ApplicationInstance.UserStoreFileProvider"/>
    /// and/or <see cref="ApplicationInstance.UserStoreWritableFileProvider"/> are not available.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static IStorageProvider GetUserCacheStorageProvider([NotNull] this ApplicationInstance applicationInstance,
        [ItemCanBeNull] [NotNull] params string[] subkeys)
    {
        // ".cache" is passed as the first-level key; null subkeys are rejected here, while null or
        // empty entries inside the array are skipped.
        return GetUserStorageProvider(Always.PassThroughNonNull(applicationInstance, nameof(applicationInstance)),
            ".cache", Always.PassThroughNonNull(subkeys, nameof(subkeys)));
    }

    /// <summary>
    /// Returns a new storage provider that reads/writes with user data folder.
    /// </summary>
    /// <param name="applicationInstance">Application instance (self).</param>
    /// <returns>
    /// The new storage provider, or <b>null</b> if <see cref="ApplicationInstance.UserStoreFileProvider"/>
    /// and/or <see cref="ApplicationInstance.UserStoreWritableFileProvider"/> are not available.
    /// </returns>
    [CanBeNull]
    public static IStorageProvider GetUserStorageProvider([NotNull] this ApplicationInstance applicationInstance)
    {
        Always.RequiresNotNull(applicationInstance, nameof(applicationInstance));

        var fileProvider = applicationInstance.UserStoreFileProvider;
        var writableFileProvider = applicationInstance.UserStoreWritableFileProvider;
        // Both providers are required; if either one is missing, null is returned rather than a
        // storage provider that can only read or only write.
        if (fileProvider is null || writableFileProvider is null)
        {
            return null;
        }

        return new DirectoryStorageProvider(fileProvider, writableFileProvider);
    }

    /// <summary>
    /// Returns a new storage provider that reads/writes with user data folder and the specified subdirectory.
    /// </summary>
    /// <param name="applicationInstance">Application instance (self).</param>
    /// <param name="key">The first subdirectory name. Must not be <b>null</b> or an empty string.</param>
    /// <param name="subkeys">
    /// Optional additional consecutive subdirectory names. If any is <b>null</b> or an empty string, it is ignored.
    /// </param>
    /// <returns>
    /// The new storage provider, or <b>null</b> if <see cref="ApplicationInstance.UserStoreFileProvider"/>
    /// and/or <see cref="ApplicationInstance.UserStoreWritableFileProvider"/> are not available.
    /// </returns>
    [CanBeNull]
    public static IStorageProvider GetUserStorageProvider(
        [NotNull] this ApplicationInstance applicationInstance,
        [NotNull] string key, [ItemCanBeNull][NotNull] params string[] subkeys)
    {
        Always.RequiresNotNull(applicationInstance, nameof(applicationInstance));
        Always.RequiresNotNull(key, nameof(key));
        Always.RequiresNotNull(subkeys, nameof(subkeys));

        var storageProvider = GetUserStorageProvider(applicationInstance);
        if (storageProvider is null)
        {
            return null;
        }

        // Only null is checked for key, and it is always the first level; null or empty subkeys
        // are skipped below, so key "a" with subkeys { "", "b" } gives a/b.
        storageProvider = storageProvider.SubStorage(key);

        foreach (var subkey in subkeys)
        {
            if (!string.IsNullOrEmpty(subkey))
            {
                storageProvider = storageProvider.SubStorage(subkey);
            }
        }

        return storageProvider;
    }

    /// <summary>
    /// Creates a write or read stream for the application configuration.
    /// </summary>
    /// <returns>
    /// Object representing an exception, or <b>null</b> if the operation was performed successfully, in which case
    /// the stream is returned in the <paramref name="appConfigurationStream"/> parameter.
    /// </returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="applicationInstance"/> is <b>null</b>.</exception>
    [Throws(typeof(ArgumentNullException))]
    [CanBeNull]
    public static Exception TryCreateAppConfigurationStream([NotNull] this ApplicationInstance applicationInstance,
        bool forWriting, [CanBeNull] out Stream appConfigurationStream)
    {
        Always.RequiresNotNull(applicationInstance, nameof(applicationInstance));

        // Set before the try so the out value is null whenever an exception is returned.
        appConfigurationStream = null;
        try
        {
            appConfigurationStream = CreateAppConfigurationStream(applicationInstance, forWriting);
        }
        catch (Exception exception)
        {
            // Every exception is caught, including the IOException raised when a file provider is
            // missing; only the ArgumentNullException from the precondition above escapes, because
            // it is checked outside the try.
            return exception;
        }

        return null;
    }

    /// <summary>
    /// Deletes the application configuration.
    /// </summary>
    /// <returns>
    /// Object representing an exception, or <b>null</b> if the operation was performed successfully.
    /// </returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="applicationInstance"/> is <b>null</b>.</exception>
    [Throws(typeof(ArgumentNullException))]
    [CanBeNull]
    public static Exception TryDeleteAppConfiguration([NotNull] this ApplicationInstance applicationInstance)
    {
        Always.RequiresNotNull(applicationInstance, nameof(applicationInstance));

        try
        {
            DeleteAppConfiguration(applicationInstance);
        }
        catch (Exception exception)
        {
            return exception;
        }

        return null;
    }

    /// <summary>
    /// Returns the standard configuration metadata.
    /// </summary>
    /// <param name="applicationInstance">Application instance (self).</param>
    /// <param name="standardConfigurationName">Name of standard configuration to get.</param>
    /// <param name="configurationMetadata">The resulting standard configuration metadata.</param>
    /// <returns>
    /// Object representing an exception, or <b>null</b> if the operation was performed successfully.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="applicationInstance"/> is <b>null</b> -or-
    /// <paramref name="standardConfigurationName"/> is <b>null</b>.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [CanBeNull]
    public static Exception TryGetStandardConfigurationMetadata([NotNull] this ApplicationInstance applicationInstance,
        [NotNull] string standardConfigurationName, [CanBeNull] out ElementMetadata configurationMetadata)
    {
        Always.RequiresNotNull(applicationInstance, nameof(applicationInstance));
        Always.RequiresNotNull(standardConfigurationName, nameof(standardConfigurationName));

        configurationMetadata = null;
        // The path is relative to the executable store; for example, "Default" becomes
        // "StandardConfigurations/Default.appsettings.json", with the platform's directory
        // separator.
        string standardConfigurationPath = GetStandardConfigurationPath(standardConfigurationName);

        // Read from the file, parse JSON
        var tryResult = new ConfigurationBuilder()
            .AddJsonFile(applicationInstance.ExecutableStoreFileProvider, standardConfigurationPath, false, false)
            .TryBuild(out var configuration);
        if (tryResult != null)
        {
            return tryResult;
        }

        // Deserialize
        var metadataSection = configuration.GetSectionNonNull(".metadata");
        var result = new ElementMetadata();
        tryResult = metadataSection.TryBind(result);
        if (tryResult != null)
        {
            return tryResult;
        }

        // All OK
        configurationMetadata = result;
        return null;
    }

    /// <summary>
    /// Returns dictionary of metadata of all standard configurations.
    /// </summary>
    /// <param name="applicationInstance">Application instance (self).</param>
    /// <param name="configurationMetadataResultDictionary">
    /// The resulting dictionary with key <i>standardConfigurationName</i> and value <i>configurationMetadataResult
    /// </i>.
    /// </param>
    /// <returns>
    /// Object representing an exception, or <b>null</b> if the operation was performed successfully.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [CanBeNull]
    public static Exception TryGetStandardConfigurationMetadataDictionary(
        [NotNull] this ApplicationInstance applicationInstance,
        [CanBeNull][ElementsNotNull] out IReadOnlyDictionary<string, ValueResult<ElementMetadata>> configurationMetadataResultDictionary)
    {
        Always.RequiresNotNull(applicationInstance, nameof(applicationInstance));

        // Set before any work so the out value is null whenever an exception is returned.
        configurationMetadataResultDictionary = null;

        // Get configuration list
        var exception = TryGetStandardConfigurationNameList(applicationInstance, out var standardConfigurationNameList);
        if (exception != null)
        {
            return exception;
        }

        // Get per-item result
        var resultDictionary = new Dictionary<string, ValueResult<ElementMetadata>>();
        // A failure for one configuration is stored as a Failure entry and the loop goes on; the
        // method returns null even when every entry failed, and only a failure to list the names
        // is returned as the exception.
        foreach (string standardConfigurationName in standardConfigurationNameList)
        {
            exception = TryGetStandardConfigurationMetadata(applicationInstance, standardConfigurationName, out var configurationMetadata);
            var result = (exception == null) ? ValueResult.Success(configurationMetadata) : ValueResult.Failure<ElementMetadata>(exception);
            resultDictionary.AddNew(standardConfigurationName, result);
        }

        configurationMetadataResultDictionary = resultDictionary;

        // All OK
        return null;
    }

    /// <summary>
    /// Gets a list of <b>name</b>s of the standard configurations available.
    /// </summary>
    /// <remarks>
    /// Standard configurations are configurations that are provided along with the application when it is installed.
    /// Their locations are in subdirectory <i>StandardConfigurations</i> of the executable store, with file
    /// extension <i>.appsettings.json</i>.
    /// </remarks>
    /// <param name="applicationInstance">Application instance (self).</param>
    /// <param name="standardConfigurationNameList">The resulting list of standard configuration names.</param>
    /// <returns>
    /// Object representing an exception, or <b>null</b> if the operation was performed successfully.
    /// </returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="applicationInstance"/> is <b>null</b>.</exception>
    [Throws(typeof(ArgumentNullException))]
    [CanBeNull]
    public static Exception TryGetStandardConfigurationNameList([NotNull] this ApplicationInstance applicationInstance,
        [CanBeNull][ItemNotNull] out IReadOnlyList<string> standardConfigurationNameList)
    {
        Always.RequiresNotNull(applicationInstance, nameof(applicationInstance));

        IReadOnlyList<string> tempStandardConfigurationNameList = null;
        // The list is assigned inside the action, so if GetStandardConfigurationNameList throws,
        // the out value stays null.
        var exception = IOUtilities.TryIOAction(() =>
        {
            tempStandardConfigurationNameList = GetStandardConfigurationNameList(applicationInstance);
        });
        standardConfigurationNameList = tempStandardConfigurationNameList;
        return exception;
    }

    /// <summary>
    /// Sets application configuration.
    /// </summary>
    /// <returns>
    /// Object representing an exception, or <b>null</b> if the operation was performed successfully.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="applicationInstance"/> is <b>null</b> -or-
    /// <paramref name="configurationStream"/> is <b>null</b>.
    /// </exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TrySetConfiguration([NotNull] this ApplicationInstance applicationInstance,
        [NotNull] Stream configurationStream,
        [CanBeNull] IProgress<string> stringProgress,
        [CanBeNull] IProgress<string[]> stringArrayProgress)
    {
        Always.RequiresNotNull(applicationInstance, nameof(applicationInstance));
        Always.RequiresNotNull(configurationStream, nameof(configurationStream));

        // Declared outside the try so that the finally block can dispose the stream however far
        // the method got.
        Stream appConfigurationStream = null;
        try
        {
            stringProgress?.Report("Creating application configuration stream for writing...");
            var exception = TryCreateAppConfigurationStream(applicationInstance, true, out appConfigurationStream);
            if (exception != null)
            {
                return exception;
            }

            stringProgress?.Report("Copying configuration stream...");
            exception = configurationStream.TryCopyTo(appConfigurationStream);
            if (exception != null)
            {
                return exception;
            }
        }
        finally
        {
            // The destination stream is disposed on every path, including success, so the written
            // configuration is closed before the method returns; configurationStream itself is
            // never disposed here and stays owned by the caller.
            appConfigurationStream?.Dispose();
        }

        // All OK
        return null;
    }

    /// <summary>
    /// Sets standard configuration as the application configuration.
    /// </summary>
    /// <param name="applicationInstance">Application instance (self).</param>
    /// <param name="standardConfigurationName">
    /// Name of standard configuration. An empty string deletes the application configuration.
    /// </param>
    /// <param name="stringProgress">Progress reporter for string.</param>
    /// <param name="stringArrayProgress">Progress reporter for string array.</param>
    /// <returns>
    /// Object representing an exception, or <b>null</b> if the operation was performed successfully.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="applicationInstance"/> is <b>null</b> -or-
    /// <paramref name="standardConfigurationName"/> is <b>null</b>.
    /// </exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TrySetStandardConfiguration([NotNull] this ApplicationInstance applicationInstance,
        [NotNull] string standardConfigurationName,
        [CanBeNull] IProgress<string> stringProgress,
        [CanBeNull] IProgress<string[]> stringArrayProgress)
    {
        Always.RequiresNotNull(applicationInstance, nameof(applicationInstance));
        Always.RequiresNotNull(standardConfigurationName, nameof(standardConfigurationName));

        // Special case when delete
        if (string.IsNullOrEmpty(standardConfigurationName))
        {
            stringProgress?.Report("Deleting application configuration...");
            var deleteAppConfigurationException = TryDeleteAppConfiguration(applicationInstance);
            if (deleteAppConfigurationException != null)
            {
                return deleteAppConfigurationException;
            }

            stringProgress?.Report("Application configuration deleted successfully.");
        }
        else
        {
            string standardConfigurationPath = GetStandardConfigurationPath(standardConfigurationName);

            stringProgress?.Report("Getting executable store file provider...");
            var executableStoreFileProvider = applicationInstance.ExecutableStoreFileProvider;
            if (executableStoreFileProvider is null)
            {
                // Returned rather than thrown, so that callers of this Try method receive every
                // failure after the argument checks as a return value.
                return ExceptionExtension.SetErrorId<IOException>(new IOException("Executable store file provider is not available."), "BriviNex.{12CF1503}");
            }

            Stream standardConfigurationStream = null;
            try
            {
                stringArrayProgress?.Report(new[] { "Getting file info for \"", standardConfigurationPath, "\"..." });
                var fileInfo = executableStoreFileProvider.GetFileInfo(standardConfigurationPath);

                stringProgress?.Report("Creating standard configuration stream...");
                var exception = fileInfo.TryCreateReadStream(out standardConfigurationStream);
                if (exception != null)
                {
                    return exception;
                }

                // The user configuration is opened for writing only after the standard
                // configuration's read stream was obtained, so a missing or unreadable standard
                // configuration leaves the existing user configuration untouched.
                exception = applicationInstance.TrySetConfiguration(standardConfigurationStream,
                    stringProgress, stringArrayProgress);
                if (exception != null)
                {
                    return exception;
                }

                stringArrayProgress?.Report(new[] { "Standard configuration '", standardConfigurationName, "' set successfully." });
            }
            finally
            {
                // TrySetConfiguration does not dispose its source stream, so the standard
                // configuration stream is released here, also when opening or copying fails.
                standardConfigurationStream?.Dispose();
            }
        }

        // All OK
        return null;
    }

    #endregion

    #region Private methods

    [NotNull]
    private static string GetStandardConfigurationFileName([NotNull] string standardConfigurationName)
    {
        // For example, "Default" becomes "Default.appsettings.json"; the name is used as given, so
        // it may contain a wildcard, as the listing pattern does.
        return Check.PassThroughNonNull(standardConfigurationName, nameof(standardConfigurationName)) +
            ".appsettings.json";
    }

    [NotNull]
    private static string GetStandardConfigurationPath([NotNull] string standardConfigurationName) =>
        $@"{StandardConfigurationsDirectoryName}{Path.DirectorySeparatorChar}{GetStandardConfigurationFileName(Check.PassThroughNonNull(standardConfigurationName, nameof(standardConfigurationName)))}";

    #endregion
}
