using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.CommandLine.Extensions;

/// <summary>
/// Extension methods for <see cref="IConfigureCommandLineOptions"/>.
/// </summary>
[ComVisible(false)]
public static class IConfigureCommandLineOptionsExtension
{
	/// <summary>
	/// Adds a command line option that can be given several times, each time with a value.
	/// </summary>
	/// <param name="configureCommandLineOptions">The object collecting the options (self).</param>
	/// <param name="longName">The long name of the option.</param>
	/// <param name="shortName">The short name of the option.</param>
	/// <param name="description">The description of the option.</param>
	/// <param name="parameterName">The name of the parameter that the values of the option are.</param>
	/// <param name="evaluateAction">The delegate that evaluates the values.</param>
	public static void AddMultipleValueOption([NotNull] this IConfigureCommandLineOptions configureCommandLineOptions,
		[NotNull] string longName, [NotNull] string shortName, [NotNull] string description,
		[NotNull] string parameterName, [NotNull] Action<IEnumerable<string>> evaluateAction)
	{
		Always.RequiresNotNull(configureCommandLineOptions, nameof(configureCommandLineOptions));

		configureCommandLineOptions.AddOption(
			new MultipleValueCommandLineOption(longName, shortName, description, parameterName, evaluateAction));
	}

	/// <summary>
	/// Adds a command line parameter.
	/// </summary>
	/// <param name="configureCommandLineOptions">The object collecting the parameters (self).</param>
	/// <param name="name">The name of the parameter.</param>
	/// <param name="description">The description of the parameter.</param>
	public static void AddParameter([NotNull] this IConfigureCommandLineOptions configureCommandLineOptions,
		[NotNull] string name, [NotNull] string description)
	{
		Always.RequiresNotNull(configureCommandLineOptions, nameof(configureCommandLineOptions));

		configureCommandLineOptions.AddParameter(new CommandLineParameter(name, description));
	}

	/// <summary>
	/// Adds a command line option that takes a single value.
	/// </summary>
	/// <param name="configureCommandLineOptions">The object collecting the options (self).</param>
	/// <param name="longName">The long name of the option.</param>
	/// <param name="shortName">The short name of the option.</param>
	/// <param name="description">The description of the option.</param>
	/// <param name="parameterName">The name of the parameter that the value of the option is.</param>
	/// <param name="evaluateAction">The delegate that evaluates the value.</param>
	public static void AddSingleValueOption([NotNull] this IConfigureCommandLineOptions configureCommandLineOptions,
		[NotNull] string longName, [NotNull] string shortName, [NotNull] string description,
		[NotNull] string parameterName, [NotNull] Action<string> evaluateAction)
	{
		Always.RequiresNotNull(configureCommandLineOptions, nameof(configureCommandLineOptions));

		configureCommandLineOptions.AddOption(
			new SingleValueCommandLineOption(longName, shortName, description, parameterName, evaluateAction));
	}
}
