using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.CommandLine;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.BaseLib.Extensions.Configuration;

/// <summary>
/// Provides extension methods to <see cref="IConfigurationBuilder"/>.
/// </summary>
[ComVisible(false)]
public static class IConfigurationBuilderExtension
{
    /// <summary>
    /// Removes Command Line configuration source.
    /// </summary>
    /// <param name="configurationBuilder">The configuration builder to remove the source from.</param>
    /// <returns>Configuration builder (which was received as argument).</returns>
    [NotNull]
    public static IConfigurationBuilder RemoveCommandLine([NotNull] this IConfigurationBuilder configurationBuilder)
    {
        Always.RequiresNotNull(configurationBuilder);
        // Only sources whose exact runtime type is CommandLineConfigurationSource are removed.
        // Subclasses stay.
        RemoveType(configurationBuilder, typeof(CommandLineConfigurationSource));
        return configurationBuilder;
    }

    /// <summary>
    /// Removes all sources of a certain type.
    /// </summary>
    /// <param name="configurationBuilder">The configuration builder to remove the sources from.</param>
    /// <param name="sourceType">The type of the configuration sources in question.</param>
    /// <returns>Configuration builder (which was received as argument).</returns>
    [NotNull]
    public static IConfigurationBuilder RemoveType([NotNull] this IConfigurationBuilder configurationBuilder, [NotNull] Type sourceType)
    {
        Always.RequiresNotNull(configurationBuilder);
        Always.RequiresNotNull(sourceType);
        // Matching is by exact type equality, so derived source types are kept. Builder order
        // among the remaining sources is preserved.
        configurationBuilder.Sources.RemoveAll(source => source.GetType() == sourceType);
        return configurationBuilder;
    }

    /// <summary>
    /// Attempts to build the configuration from configuration builder without throwing.
    /// </summary>
    /// <param name="configurationBuilder">The configuration builder to build the configuration from.</param>
    /// <param name="configurationRoot">
    /// When this method succeeds, contains <see cref="IConfigurationRoot"/>;
    /// otherwise, it is undetermined.
    /// </param>
    /// <returns>
    /// Exception that was caught; null if the method succeeded.
    /// </returns>
    [CanBeNull]
    public static Exception TryBuild([NotNull] this IConfigurationBuilder configurationBuilder, [CanBeNull] out IConfigurationRoot configurationRoot)
    {
        Always.RequiresNotNull(configurationBuilder);

        // This is assigned before the try so the out parameter is definitely null when Build
        // throws.
        configurationRoot = null;
        try
        {
            configurationRoot = configurationBuilder.Build();
        }
        catch (Exception exception)
        {
            // Every exception type is caught and returned, including provider I/O and parse
            // errors, so callers must inspect the return value.
            return exception;
        }

        return null;
    }
}
