using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// Interface to interaction between <see cref="UAClientServerEngineBase"/> and the SDK configuration provider.
    /// Intended for internal use only. Its declaration is public because there's a possibility of an
    /// application developer providing a custom implementation if needed.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public interface ISdkConfigurationProvider
    {
        /// <summary>
        /// Provides SDK application configuration for given <see cref="UAClientServerEngineBase"/>.
        /// </summary>
        /// <param name="clientServerEngine">The client-server engine.</param>
        /// <param name="sdkApplicationInstance">SDK application instance.</param>
        /// <param name="sdkTelemetryContext">SDK telemetry context.</param>
        /// <param name="sdkApplicationConfiguration">SDK application configuration.</param>
        /// <returns>Null on success, otherwise exception object.</returns>
        [CanBeNull]
        Exception GetConfiguration([NotNull] UAClientServerEngineBase clientServerEngine,
            [NotNull] Opc.Ua.Configuration.ApplicationInstance sdkApplicationInstance,
            [CanBeNull] Opc.Ua.ITelemetryContext sdkTelemetryContext,
            [CanBeNull] out Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration);
    }
}
