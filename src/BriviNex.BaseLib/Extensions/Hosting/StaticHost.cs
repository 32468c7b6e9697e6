using ConfigurationBuilder = Microsoft.Extensions.Configuration.ConfigurationBuilder;
using IConfiguration = Microsoft.Extensions.Configuration.IConfiguration;
using Microsoft.Extensions.Configuration;

namespace BriviNex.BaseLib.Extensions.Hosting;

/// <summary>
/// The process-wide host of the running application: its configuration, built once from the application
/// configuration file (appsettings.json) in the roaming user store of <see cref="ApplicationInstance.Running"/>.
/// </summary>
[ComVisible(false)]
public static class StaticHost
{
	/// <summary>
	/// Determines whether the host (and its configuration) has been built.
	/// </summary>
	public static bool IsHostBuilt => LazyConfiguration.IsValueCreated;

	/// <summary>
	/// Gets the configuration of the running application; builds the host on first use.
	/// </summary>
	[NotNull]
	public static IConfiguration GetConfiguration() => LazyConfiguration.Value;

	/// <summary>
	/// Gets a text to annotate an unexpected error with, telling where the configuration of the application comes from;
	/// an empty string when there is nothing to tell.
	/// </summary>
	[NotNull]
	public static string GetUnexpectedErrorAnnotation([CanBeNull] Exception exception)
	{
		if (exception == null || !IsHostBuilt)
			return string.Empty;
		var applicationInstance = ApplicationInstance.Running;
		return applicationInstance.AppConfigurationPresent()
			? string.Format(CultureInfo.InvariantCulture, "Application \"{0}\" {1} runs with configuration file \"{2}\".",
				applicationInstance.AppName, applicationInstance.AppVersion, applicationInstance.AppConfigurationPath)
			: string.Empty;
	}

	[NotNull]
	private static IConfiguration BuildConfiguration()
	{
		var builder = new ConfigurationBuilder();
		var applicationInstance = ApplicationInstance.Running;
		if (!string.IsNullOrEmpty(applicationInstance.AppConfigurationPath))
			builder.AddJsonFile(applicationInstance.RoamingUserStoreFileProvider, applicationInstance.AppConfigurationPath, true, false);
		return builder.Build();
	}

	[NotNull]
	private static readonly Lazy<IConfiguration> LazyConfiguration = new(BuildConfiguration);
}
