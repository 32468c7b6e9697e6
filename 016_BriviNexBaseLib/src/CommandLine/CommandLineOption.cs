using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.CommandLine
{

#region CommandLineOption abstract class

/// <preliminary/>
/// <summary>
/// Command-line option.
/// </summary>
[ComVisible(false)]
public abstract class CommandLineOption :
	ICommandLineOption
{
	/// <summary>
	/// Prepares the command-line option.
	/// </summary>
	/// <param name="longPrefix">A command-line option long name prefix.</param>
	/// <param name="shortPrefix">A command-line option short name prefix.</param>
	/// <param name="descriptionPrefix">A command-line option description prefix.</param>
	/// <returns>A command-line option.</returns>
	public abstract ICommandLineOption PrefixWith(string longPrefix, string shortPrefix, string descriptionPrefix);

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="longName">A long name of a command-line option.</param>
	/// <param name="shortName">A short name of a command-line option.</param>
	/// <param name="description">A description of a command-line option.</param>
	protected CommandLineOption([NotNull] string longName, [NotNull] string shortName, [NotNull] string description)
	{
		// All three values are required. An empty string still passes, so a blank short name is
		// allowed.
		Always.RequiresNotNull(longName, nameof(longName));
		Always.RequiresNotNull(shortName, nameof(shortName));
		Always.RequiresNotNull(description, nameof(description));

		// The values are stored as given. PrefixWith builds a new option rather than changing this
		// one.
		Description = description;
		LongName = longName;
		ShortName = shortName;
	}

	/// <summary>
	/// A description of a command-line option.
	/// </summary>
	public string Description { get; }

	/// <summary>
	/// A long name of a command-line option.
	/// </summary>
	public string LongName { get; }

	/// <summary>
	/// A short name of a command-line option.
	/// </summary>
	public string ShortName { get; }
}

#endregion // CommandLineOption abstract class

} // namespace BriviNex.BaseLib.CommandLine
