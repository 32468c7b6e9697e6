using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.CommandLine;

/// <summary>
/// A part of an application that declares its own command line options.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public interface ICommandLineParticipant
{
	/// <summary>
	/// The description of the participant.
	/// </summary>
	[NotNull]
	string Description { get; }

	/// <summary>
	/// The long name of the participant.
	/// </summary>
	[NotNull]
	string LongName { get; }

	/// <summary>
	/// The short name of the participant.
	/// </summary>
	[NotNull]
	string ShortName { get; }

	/// <summary>
	/// Adds the options and parameters of the participant.
	/// </summary>
	/// <param name="configureCommandLineOptions">The object collecting the options and parameters.</param>
	void ConfigureOptions([NotNull] IConfigureCommandLineOptions configureCommandLineOptions);
}
