namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// Implementation of the <see cref="ISdkConfigurationProvider"/> providing an empty configuration.
/// </summary>
internal class EmptySdkConfigurationProvider : ISdkConfigurationProvider
{
    /// <summary>
    /// Gets the configuration.
    /// </summary>
    /// <param name="clientServerEngine"></param>
    /// <returns>
    /// An exception object if the operation has failed, <see langword="null"/> on success.
    /// </returns>
    public System.Exception GetConfiguration(UAClientServerEngineBase clientServerEngine,
        Opc.Ua.Configuration.ApplicationInstance sdkApplicationInstance,
        Opc.Ua.ITelemetryContext? sdkTelemetryContext,
        out Opc.Ua.ApplicationConfiguration? sdkApplicationConfiguration)
    {
        // Always reports success; if the action fails, the out value stays null and null is still
        // returned.
        Opc.Ua.ApplicationConfiguration? sdkTempConfiguration = null;
        // The constructor runs through PerformSdkAction so that the call gets SDK-call diagnostics
        // like every other SDK call in the providers.
        clientServerEngine.PerformSdkAction(
            UASdkCallType.Object,
            FormattableString.Invariant($"{nameof(Opc.Ua.ApplicationConfiguration)}..ctor"),
            () =>
            {
                // Create an EMPTY configuration.
                sdkTempConfiguration = new Opc.Ua.ApplicationConfiguration(sdkTelemetryContext);
            });
        // Assigned after the action, because an out parameter cannot be captured by the lambda.
        sdkApplicationConfiguration = sdkTempConfiguration;
        return null;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    [JetBrains.Annotations.MustUseReturnValue]
    public override string ToString()
    {
        // Only the type name is given, since this provider holds no settings.
        return GetType().Name;
    }
}
