using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.CommandLine;

/// <summary>
/// Describes a parameter (a kind of value) that command line options refer to, for the help text.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public interface ICommandLineParameter
{
	/// <summary>
	/// The description of the parameter.
	/// </summary>
	[NotNull]
	string Description { get; }

	/// <summary>
	/// The name of the parameter.
	/// </summary>
	[NotNull]
	string Name { get; }
}
