using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Interaction;

namespace BriviNex.BaseLib.Runtime.InteropServices.Internal;

/// <summary>
/// Provides extension methods for the <see cref="ComManagement"/> class.
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation]
[ExceptionContractVerification]
[SupportedOSPlatform("windows")]
public static class ComManagementExtension
{
    #region Configuration

    /// <summary>
    /// Loads the default COM configuration file, and initializes its active configuration from it,
    /// based on a <see cref="IGenericInteraction"/> object.
    /// </summary>
    /// <param name="comManagement">
    /// <para>The <see cref="ComManagement"/> object (representing a global or app-local COM configuration).</para>
    /// </param>
    /// <param name="genericInteraction">Generic interaction object.</param>
    /// <param name="serviceProvider">Service provider.</param>
    /// <returns>Whether succeeded.</returns>
    [Throws(typeof(ArgumentNullException))]
    public static bool UILoadDefaultConfigurationIfExists([NotNull] this ComManagement comManagement,
        [NotNull] IGenericInteraction genericInteraction, [NotNull] IServiceProvider serviceProvider)
    {
        // The three checks run before any user interaction, so a null argument throws
        // ArgumentNullException instead of producing a fault message.
        Always.RequiresNotNull(comManagement);
        Always.RequiresNotNull(genericInteraction);
        Always.RequiresNotNull(serviceProvider);

        // A null result means the fault has already been reported to the user, so this method only
        // returns false and adds no message of its own.
        var fileInfo = comManagement.UIGetDefaultValidConfigurationFileInfoOrNull(genericInteraction, serviceProvider);
        if (fileInfo is null)
            return false;

        // A missing file counts as success with nothing loaded, so a first run without a saved
        // configuration is not a failure. Only an existing file reaches UILoadConfiguration, which
        // on this platform always reports a fault and returns false.
        return !fileInfo.Exists || comManagement.UILoadConfiguration(genericInteraction, serviceProvider, fileInfo);
    }

    /// <summary>
    /// Writes the default COM configuration file from the active configuration,
    /// based on a <see cref="IGenericInteraction"/> object.
    /// </summary>
    /// <param name="comManagement">
    /// <para>The <see cref="ComManagement"/> object (representing a global or app-local COM configuration).</para>
    /// </param>
    /// <param name="genericInteraction">Generic interaction object.</param>
    /// <param name="serviceProvider">Service provider.</param>
    /// <returns>Whether succeeded.</returns>
    [Throws(typeof(ArgumentNullException))]
    public static bool UISaveDefaultConfiguration([NotNull] this ComManagement comManagement,
        [NotNull] IGenericInteraction genericInteraction, [NotNull] IServiceProvider serviceProvider)
    {
        Always.RequiresNotNull(comManagement);
        Always.RequiresNotNull(genericInteraction);
        Always.RequiresNotNull(serviceProvider);

        // Unlike loading, saving has no existence check: the writable file info is passed on
        // whether or not the file exists yet.
        var writableFileInfo =
            comManagement.UIGetDefaultValidConfigurationWritableFileInfoOrNull(genericInteraction, serviceProvider);
        if (writableFileInfo is null)
            return false;

        // On this platform this always reports a fault and returns false, so a successful save is
        // never returned here.
        return comManagement.UISaveConfiguration(genericInteraction, serviceProvider, writableFileInfo);
    }

    [CanBeNull]
    [ThrowsNothing]
    private static IFileInfo UIGetDefaultValidConfigurationFileInfoOrNull([NotNull] this ComManagement comManagement,
        [NotNull] IGenericInteraction genericInteraction, [NotNull] IServiceProvider serviceProvider)
    {
        var fileInfo = comManagement.DefaultConfigurationFileInfo;
        if (fileInfo is null)
        {
            // The message is reported through the interaction object rather than thrown, which
            // keeps this helper free of exceptions as its annotation states.
            genericInteraction.Fault(serviceProvider,
                "Could not determine default COM configuration file info.", null);
            return null;
        }

        return fileInfo;
    }

    [CanBeNull]
    [ThrowsNothing]
    private static IWritableFileInfo UIGetDefaultValidConfigurationWritableFileInfoOrNull(
        [NotNull] this ComManagement comManagement, [NotNull] IGenericInteraction genericInteraction,
        [NotNull] IServiceProvider serviceProvider)
    {
        var writableFileInfo = comManagement.DefaultConfigurationWritableFileInfo;
        if (writableFileInfo is null)
        {
            genericInteraction.Fault(serviceProvider,
                "Could not determine default COM configuration writable file info.", null);
            return null;
        }

        return writableFileInfo;
    }

    [ThrowsNothing]
    private static bool UILoadConfiguration([NotNull] this ComManagement comManagement,
        [NotNull] IGenericInteraction genericInteraction, [NotNull] IServiceProvider serviceProvider,
        [NotNull] IFileInfo fileInfo)
    {
        // Every parameter is ignored; the user sees this fault whenever an existing default file
        // would be loaded.
        genericInteraction.Fault(serviceProvider,
            "Loading COM Configuration is only available in .NET Framework.", null);
        return false;
    }

    [ThrowsNothing]
    private static bool UISaveConfiguration([NotNull] this ComManagement comManagement,
        [NotNull] IGenericInteraction genericInteraction, [NotNull] IServiceProvider serviceProvider,
        [NotNull] IWritableFileInfo writableFileInfo)
    {
        genericInteraction.Fault(serviceProvider,
            "Saving COM Configuration is only available in .NET Framework.", null);
        return false;
    }

    #endregion
}
