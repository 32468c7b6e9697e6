using System;
using Opc.Ua;
using Opc.Ua.Configuration;

using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Follows the error-return pattern: null means the out configuration was produced; otherwise
    /// the exception describes why it could not be.
    /// </summary>
    internal interface ISdkConfigurationProvider
    {
        /// <summary>
        /// Provides a configuration that corresponds to the provided settings.
        /// </summary>
        /// <returns>An exception if the configuration cannot be provided, or null if no such error has occurred.</returns>
        [CanBeNull]
        Exception GetConfiguration(
            [NotNull] UAClientEngineBase clientEngine,
            [NotNull] ApplicationInstance sdkApplicationInstance,
            [CanBeNull] out ApplicationConfiguration sdkApplicationConfiguration);
    }
}
