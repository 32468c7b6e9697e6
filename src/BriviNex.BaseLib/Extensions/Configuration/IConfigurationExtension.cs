using Microsoft.Extensions.Configuration;
namespace BriviNex.BaseLib.Extensions.Configuration;

/// <summary>
/// Provides extension methods to <see cref="IConfiguration"/>.
/// </summary>
[ComVisible(false)]
public static class IConfigurationExtension
{
    /// <summary>
    /// Retrieves a configuration sub-section with the specified key.
    /// </summary>
    /// <param name="configuration"></param>
    /// <param name="key">The key of the configuration section.</param>
    /// <returns>The <see cref="IConfigurationSection"/>.</returns>
    [NotNull]
    public static IConfigurationSection GetSectionNonNull([NotNull] this IConfiguration configuration, [NotNull] string key)
    {
        Always.RequiresNotNull(configuration, nameof(configuration));
        Always.RequiresNotNull(key, nameof(key));

        // GetSection never returns null. For a missing key it yields an empty section.
        return configuration.GetSection(key);
    }

    /// <summary>
    /// Binds the configuration to an instance; does not throw.
    /// </summary>
    /// <param name="configuration"></param>
    /// <param name="instance">The instance.</param>
    /// <returns>True if the binding succeeded without an exception.</returns>
    public static bool SafeBind([NotNull] this IConfiguration configuration, [NotNull] object instance)
    {
        Always.RequiresNotNull(configuration, nameof(configuration));
        Always.RequiresNotNull(instance, nameof(instance));

        // The exception is discarded, leaving only success or failure. Properties bound before the
        // failure stay set on the instance.
        return TryBind(configuration, instance) is null;
    }


    /// <summary>
    /// Binds the configuration to an instance; does not throw.
    /// </summary>
    /// <param name="configuration"></param>
    /// <param name="key">The key of the configuration section.</param>
    /// <param name="instance">The instance.</param>
    /// <returns>True if the binding succeeded without an exception.</returns>
    public static bool SafeBind([NotNull] this IConfiguration configuration, [NotNull] string key, [NotNull] object instance)
    {
        Always.RequiresNotNull(configuration, nameof(configuration));
        Always.RequiresNotNull(key, nameof(key));
        Always.RequiresNotNull(instance, nameof(instance));

        return TryBind(configuration, key, instance) is null;
    }

    /// <summary>
    /// Attempts to bind the configuration to an instance without throwing.
    /// </summary>
    /// <param name="configuration"></param>
    /// <param name="instance">The instance.</param>
    /// <returns>Exception that was caught; null if the method succeeded.</returns>
    [CanBeNull]
    public static Exception TryBind([NotNull] this IConfiguration configuration, [NotNull] object instance)
    {
        Always.RequiresNotNull(configuration, nameof(configuration));
        Always.RequiresNotNull(instance, nameof(instance));

        try
        {
            // The binder sets properties one by one. When it throws partway, the instance is left
            // partly updated.
            ConfigurationBinder.Bind(configuration, instance);
        }
        catch (Exception exception)
        {
            return exception;
        }

        return null;
    }

    /// <summary>
    /// Attempts to bind the configuration to an instance without throwing.
    /// </summary>
    /// <param name="configuration"></param>
    /// <param name="key">The key of the configuration section.</param>
    /// <param name="instance">The instance.</param>
    /// <returns>Exception that was caught; null if the method succeeded.</returns>
    [CanBeNull]
    public static Exception TryBind([NotNull] this IConfiguration configuration, [NotNull] string key, [NotNull] object instance)
    {
        Always.RequiresNotNull(configuration, nameof(configuration));
        Always.RequiresNotNull(key, nameof(key));
        Always.RequiresNotNull(instance, nameof(instance));

        try
        {
            // Binds the section found under key. A missing section binds nothing and still counts
            // as success.
            ConfigurationBinder.Bind(configuration, key, instance);
        }
        catch (Exception exception)
        {
            return exception;
        }

        return null;
    }
}
