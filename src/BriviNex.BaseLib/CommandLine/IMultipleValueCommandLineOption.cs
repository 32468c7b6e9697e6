using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.CommandLine;

/// <summary>
/// A command line option that can be given several times, each time with a value.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public interface IMultipleValueCommandLineOption : ICommandLineOption
{
	/// <summary>
	/// The name of the parameter that the values of the option are.
	/// </summary>
	[NotNull]
	string ParameterName { get; }

	/// <summary>
	/// Evaluates the values given to the option.
	/// </summary>
	/// <param name="values">The values given on the command line.</param>
	void Evaluate([NotNull, ItemNotNull] IEnumerable<string> values);
}
