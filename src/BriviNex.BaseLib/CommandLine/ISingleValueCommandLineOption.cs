using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.CommandLine;

/// <summary>
/// A command line option that takes a single value.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public interface ISingleValueCommandLineOption : ICommandLineOption
{
	/// <summary>
	/// The name of the parameter that the value of the option is.
	/// </summary>
	[NotNull]
	string ParameterName { get; }

	/// <summary>
	/// Evaluates the value given to the option.
	/// </summary>
	/// <param name="value">The value given on the command line.</param>
	void Evaluate([NotNull] string value);
}
