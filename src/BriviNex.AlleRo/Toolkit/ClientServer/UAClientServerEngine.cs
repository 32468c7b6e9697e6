using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua.Configuration;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

// ReSharper disable EnforceSubtypeAccessSpecifier

/// <summary>
/// This class should not be used. It is intended for internal, technical purposes.
/// It will probably be removed in a future release without a notice.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public abstract class UAClientServerEngine : UAClientServerEngineBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UAClientServerEngine"/> class.
    /// </summary>
    /// <param name="serviceProvider">A service provider.</param>
    protected UAClientServerEngine([NotNull] IServiceProvider serviceProvider)
        : base(Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
    {
    }

    /// <summary>
    /// Converts a value from one data type to another. </summary>
    /// <param name="value">The value to convert.</param>
    /// <param name="targetType">The requested type of the value.</param>
    /// <param name="convertedValue">Converted value.</param>
    /// <returns>
    /// If successful, then <c>null</c> is returned.
    /// If not successful, then the exception describing the problem that occurred is returned.
    /// </returns>
    [CanBeNull]
    public static Exception ConvertValue([CanBeNull] object value, [NotNull] Type targetType, [CanBeNull] out object convertedValue)
    {
        Always.RequiresNotNull(targetType, nameof(targetType));

        // Strings become localized text directly; any other source value for this target falls
        // through to the general conversion.
        if (targetType == typeof(UALocalizedText))
        {
            if (value is string valueAsString)
            {
                convertedValue = new UALocalizedText(valueAsString);
                return null;
            }
        }

        // Returns the conversion failure as an exception instead of throwing, matching this
        // method's null-on-success contract.
        return ObjectUtilities.TryChangeType(value, targetType, out convertedValue);
    }


    /// <summary>
    /// Initializes new instance of the <see cref="UAClientServerEngine"/> class.
    /// </summary>
    protected UAClientServerEngine()
        : this(NullServiceProvider.Instance)
    {
    }


    /// <summary>
    /// Installs the client SDK application instance (from the configuration).
    /// It will create the instance certificate pack if it does not exist yet.
    /// </summary>
    /// <AppliesTo>Administration</AppliesTo>
    /// <returns>If successful, then <c>null</c> is returned. If not successful, then the exception describing the
    /// problem that occurred is returned.</returns>
    [CanBeNull]
    public Exception InstallApplication()
    {
        // Holding the engine lock keeps instance creation and certificate validation from
        // interleaving with another install call.
        lock (Serialize)
        {
            // Make the application instance.
            var exception = MakeSdkApplicationInstance(out var sdkApplicationInstance);
            // The certificate step is skipped when the instance could not be made, and the first
            // error is returned.
            if (exception is not null)
                return exception;

            // Get the certificate pack. Create the instance certificate pack if it does not exist.
            exception = ValidateOrCreateInstanceCertificatePack(sdkApplicationInstance, "");
            if (exception is not null)
                return exception;

            return null;
        }
    }


    /// <summary>
    /// Uninstalls the client SDK application instance (from the configuration).
    /// </summary>
    /// <AppliesTo>Administration</AppliesTo>
    public void UninstallApplication()
    {
    }
}
