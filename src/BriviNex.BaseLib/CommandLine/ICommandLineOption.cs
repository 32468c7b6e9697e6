using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.CommandLine;

/// <summary>
/// A command line option.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public interface ICommandLineOption
{
	/// <summary>
	/// The description of the option, for the help text.
	/// </summary>
	[NotNull]
	string Description { get; }

	/// <summary>
	/// The long name of the option (given after "--").
	/// </summary>
	[NotNull]
	string LongName { get; }

	/// <summary>
	/// The short name of the option (given after "-").
	/// </summary>
	[NotNull]
	string ShortName { get; }

	/// <summary>
	/// Creates an option like this one, with its names and description prefixed.
	/// </summary>
	/// <param name="longPrefix">The prefix of the long name.</param>
	/// <param name="shortPrefix">The prefix of the short name.</param>
	/// <param name="descriptionPrefix">The prefix of the description.</param>
	/// <returns>The new option.</returns>
	[NotNull]
	[MustUseReturnValue]
	ICommandLineOption PrefixWith([NotNull] string longPrefix, [NotNull] string shortPrefix, [NotNull] string descriptionPrefix);
}
