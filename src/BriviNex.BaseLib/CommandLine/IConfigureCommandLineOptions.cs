using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.CommandLine;

/// <summary>
/// Collects the command line options and parameters that the parts of an application declare.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public interface IConfigureCommandLineOptions
{
	/// <summary>
	/// Adds the specified command line option.
	/// </summary>
	/// <param name="commandLineOption">The command line option to add.</param>
	void AddOption([NotNull] ICommandLineOption commandLineOption);

	/// <summary>
	/// Adds the specified command line parameter.
	/// </summary>
	/// <param name="commandLineParameter">The command line parameter to add.</param>
	void AddParameter([NotNull] ICommandLineParameter commandLineParameter);
}
