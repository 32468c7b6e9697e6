namespace BriviNex.BaseLib.CommandLine;

/// <summary>
/// Collects the command line options of a nested part into another collector, with the names and descriptions of the
/// options prefixed (see <see cref="ICommandLineOption.PrefixWith"/>), so that they cannot clash with the options of
/// other parts. Parameters are passed on unchanged.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public class NestedConfigureCommandLineOptions : IConfigureCommandLineOptions
{
	/// <summary>
	/// Initializes a new instance that passes the options, prefixed, to the given collector.
	/// </summary>
	/// <param name="configureCommandLineOptions">The collector to pass the options and parameters to.</param>
	/// <param name="longPrefix">The prefix of the long names of the options.</param>
	/// <param name="shortPrefix">The prefix of the short names of the options.</param>
	/// <param name="descriptionPrefix">The prefix of the descriptions of the options.</param>
	public NestedConfigureCommandLineOptions([NotNull] IConfigureCommandLineOptions configureCommandLineOptions,
		[NotNull] string longPrefix, [NotNull] string shortPrefix, [NotNull] string descriptionPrefix)
	{
		Always.RequiresNotNull(configureCommandLineOptions, nameof(configureCommandLineOptions));
		Always.RequiresNotNull(longPrefix, nameof(longPrefix));
		Always.RequiresNotNull(shortPrefix, nameof(shortPrefix));
		Always.RequiresNotNull(descriptionPrefix, nameof(descriptionPrefix));

		_configureCommandLineOptions = configureCommandLineOptions;
		_longPrefix = longPrefix;
		_shortPrefix = shortPrefix;
		_descriptionPrefix = descriptionPrefix;
	}

	/// <summary>
	/// Adds the option, prefixed, to the outer collector.
	/// </summary>
	public void AddOption(ICommandLineOption commandLineOption)
	{
		Always.RequiresNotNull(commandLineOption, nameof(commandLineOption));

		_configureCommandLineOptions.AddOption(commandLineOption.PrefixWith(_longPrefix, _shortPrefix, _descriptionPrefix));
	}

	/// <summary>
	/// Adds the parameter to the outer collector.
	/// </summary>
	public void AddParameter(ICommandLineParameter commandLineParameter)
	{
		Always.RequiresNotNull(commandLineParameter, nameof(commandLineParameter));

		_configureCommandLineOptions.AddParameter(commandLineParameter);
	}

	[NotNull]
	private readonly IConfigureCommandLineOptions _configureCommandLineOptions;

	[NotNull]
	private readonly string _longPrefix;

	[NotNull]
	private readonly string _shortPrefix;

	[NotNull]
	private readonly string _descriptionPrefix;
}
