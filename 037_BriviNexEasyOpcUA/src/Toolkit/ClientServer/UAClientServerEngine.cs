using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// Provides the OPC-UA client-server functionality.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public abstract class UAClientServerEngine : UAClientServerEngineBase
{
    /// <summary>
    /// Converts a value to be suitable for a parameter of target type.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="targetType">Target type.</param>
    /// <param name="convertedValue">The converted value.</param>
    /// <returns>
    /// Exception that occurred during the conversion, or null if the conversion succeeded.
    /// </returns>
    [CanBeNull]
    public static Exception ConvertValue([CanBeNull] object value, [NotNull] Type targetType,
        [CanBeNull] out object convertedValue)
    {
        Always.RequiresNotNull(targetType, nameof(targetType));

        // A string headed for a UALocalizedText parameter is wrapped directly, because the general
        // type conversion below has no way to build localized text from plain text.
        if (targetType == typeof(UALocalizedText))
        {
            if (value is string s)
            {
                convertedValue = new UALocalizedText(s);
                return null;
            }
        }

        // Everything else, including null values and non-string values for UALocalizedText, goes
        // through the general conversion, whose returned exception is passed back unchanged to the
        // caller.
        return ObjectUtilities.TryChangeType(value, targetType, out convertedValue);
    }

    /// <summary>
    /// Creates a new instance of the <see cref="UAClientServerEngine"/> class.
    /// </summary>
    protected UAClientServerEngine()
        : this(NullServiceProvider.Instance)
    {
    }

    /// <summary>
    /// Creates a new instance of the <see cref="UAClientServerEngine"/> class.
    /// </summary>
    protected UAClientServerEngine([NotNull] IServiceProvider serviceProvider)
        : base(Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
    {
    }

    /// <summary>
    /// Installs the server application.
    /// </summary>
    /// <returns>
    /// Exception that occurred during the installation, or null if the installation succeeded.
    /// </returns>
    [CanBeNull]
    public Exception InstallApplication()
    {
        // Holding the Serialize lock keeps installation from overlapping other engine operations
        // that take the same lock.
        lock (Serialize)
        {
            var error = MakeSdkApplicationInstance(out var sdkApplicationInstance);
            if (error is not null)
            {
                return error;
            }

            // Certificates can only be checked once an application instance exists, so any error
            // from creating it returns first and this step never runs with an instance that
            // failed.
            error = ValidateOrCreateInstanceCertificatePack(sdkApplicationInstance, "");
            if (error is not null)
            {
                return error;
            }

            return null;
        }
    }

    /// <summary>
    /// Uninstalls the server application.
    /// </summary>
    public void UninstallApplication()
    {
    }
}
