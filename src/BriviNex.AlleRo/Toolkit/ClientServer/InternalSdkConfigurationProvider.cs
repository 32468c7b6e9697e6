using System.Runtime.Serialization;
using System.Xml;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// Implementation of the <see cref="ISdkConfigurationProvider"/> based on an actual embedded resource assembly.
/// </summary>
internal class InternalSdkConfigurationProvider : ISdkConfigurationProvider
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="assembly">The assembly in which the embedded resource is located.</param>
    /// <param name="resourceName">Name of the embedded resource.</param>
    public InternalSdkConfigurationProvider([NotNull] System.Reflection.Assembly assembly, [NotNull] string resourceName)
    {
        Assembly = assembly;
        ResourceName = resourceName;
    }

    /// <summary>
    /// The assembly in which the embedded resource is located.
    /// </summary>
    [NotNull]
    public System.Reflection.Assembly Assembly { get; }

    /// <summary>
    /// Name of the embedded resource
    /// </summary>
    [NotNull]
    public string ResourceName { get; }

    /// <summary>
    /// Deserializes an ApplicationConfiguration from XML text and attaches the telemetry context;
    /// on failure the out value stays null.
    /// </summary>
    [CanBeNull]
    private static Exception LoadSdkApplicationConfiguration([NotNull] UAClientServerEngineBase clientServerEngine,
                                                             [CanBeNull] ITelemetryContext? sdkTelemetryContext,
                                                             [NotNull] System.IO.TextReader streamReader,
        [CanBeNull] out Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration)
    {
        // Set before any step that can return, so every failure path leaves the out value null.
        sdkApplicationConfiguration = null;

        // Create an XML reader
        XmlTextReader xmlReader = new XmlTextReader(streamReader);

        // Get the type that represents the root element.
        Type type = null;
        clientServerEngine.PerformSdkAction(UASdkCallType.Object,
            "typeof(ApplicationConfiguration)",
                () =>
                {
                    type = typeof(Opc.Ua.ApplicationConfiguration);
                });

        // Initialize the (XML) serializer.
        DataContractSerializer serializer = new DataContractSerializer(type);

        // Deserialize the object.
        object readObject = null;
        Exception exception;
        using (Call.Diagnostics(AreaSwitches.Configuration,
                FormattableString.Invariant($"DataContractSerializer.ReadObject, type:typeof({type})"),
                _ => { },
                diagnostics => diagnostics.Details = FormattableString.Invariant($"@ = {readObject}")))
        {
            // The failure is returned rather than thrown; readObject is also logged by the
            // diagnostics scope when it ends.
            exception = serializer.TryReadObject(xmlReader, false, out readObject);
        }
        if (exception != null)
            return exception;

        // A root element of another type deserializes without error but fails this cast, and is
        // reported as engine error 201.
        ApplicationConfiguration sdkTempApplicationConfiguration = readObject as ApplicationConfiguration;
        if (sdkTempApplicationConfiguration == null)
            return UAEngineException.Create(UAClientServerEngineErrorCodes.SdkApplicationConfigurationTypeMismatch);
        // DataContractSerializer does not run the constructor that takes a telemetry context, so
        // the context is set afterwards.
        sdkTempApplicationConfiguration.SetTelemetry(sdkTelemetryContext);
        sdkApplicationConfiguration = sdkTempApplicationConfiguration;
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
        // Set first, so every early return leaves the out value null.
        sdkApplicationConfiguration = null;

        // Obtain a stream of the resource
        Exception exception;
        System.IO.Stream stream;
        exception = Assembly.TryGetManifestResourceStream(ResourceName, out stream);
        if (exception != null)
            return exception;
        // A null stream means no resource of that name exists in the assembly. That is error 202
        // rather than an exception from the lookup.
        if (stream == null)
            return UAEngineException.Create(UAClientServerEngineErrorCodes.CouldNotRetrieveInternalApplicationConfigurationStream, null, ResourceName, Assembly);
        // The reader and stream are not disposed here and stay open after the configuration has
        // been read.
        System.IO.StreamReader streamReader = new System.IO.StreamReader(stream);

        // Load the SDK application configuration
        Opc.Ua.ApplicationConfiguration sdkTempApplicationConfiguration;
        exception = LoadSdkApplicationConfiguration(clientServerEngine, sdkTelemetryContext, streamReader, out sdkTempApplicationConfiguration);
        if (exception != null)
            return exception;

        sdkApplicationConfiguration = sdkTempApplicationConfiguration;
        return null;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    [MustUseReturnValue]
    public override string ToString()
    {
        // For example, resource "Config.xml" gives "InternalSdkConfigurationProvider("<assembly
        // full name>", "Config.xml")".
        return $"{GetType().Name}(\"{Assembly}\", \"{ResourceName}\")";
    }
}
