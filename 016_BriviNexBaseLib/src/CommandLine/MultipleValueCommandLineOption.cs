using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.CommandLine
{

#region MultipleValueCommandLineOption class

/// <preliminary/>
/// <summary>
/// Multiple value command-line option.
/// </summary>
[ComVisible(false)]
public class MultipleValueCommandLineOption :
	CommandLineOption, IMultipleValueCommandLineOption
{
	#region Private fields

	/// <summary>
	/// This action is shared with options made by PrefixWith, so one action handles the values for
	/// every prefixed copy.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Action<IEnumerable<string>> _evaluateAction;

	#endregion // Private fields

	#region IMultipleValueCommandLineOption interface members

	/// <summary>
	/// Evaluates the data obtained from the command-line handler.
	/// </summary>
	/// <param name="values">The values to evaluate.</param>
	public void Evaluate(IEnumerable<string> values)
	{
		Always.RequiresNotNull(values, nameof(values));
		// All values are passed to the action at once. An empty sequence is allowed, and the
		// action decides what it means.
		_evaluateAction(values);
	}

	/// <summary>
	/// The name of a command-line option parameter.
	/// </summary>
	public string ParameterName { get; }

	#endregion // IMultipleValueCommandLineOption interface members

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="longName">A long name.</param>
	/// <param name="shortName">A short name.</param>
	/// <param name="description">A description.</param>
	/// <param name="parameterName">The name of the command-line parameter.</param>
	/// <param name="evaluateAction">An action evaluating obtained command-line values.</param>
	public MultipleValueCommandLineOption([NotNull] string longName, [NotNull] string shortName, [NotNull] string description,
		[NotNull] string parameterName, [NotNull] Action<IEnumerable<string>> evaluateAction) :
		base(Always.PassThroughNonNull(longName, nameof(longName)), Always.PassThroughNonNull(shortName, nameof(shortName)),
			Always.PassThroughNonNull(description, nameof(description)))
	{
		Always.RequiresNotNull(parameterName, nameof(parameterName));
		Always.RequiresNotNull(evaluateAction, nameof(evaluateAction));

		_evaluateAction = evaluateAction;
		ParameterName = parameterName;
	}

	/// <summary>
	/// Prepares the command-line option.
	/// </summary>
	/// <param name="longPrefix">A command-line option long name prefix.</param>
	/// <param name="shortPrefix">A command-line option short name prefix.</param>
	/// <param name="descriptionPrefix">A command-line option description prefix.</param>
	/// <returns>A new command-line option.</returns>
	public override ICommandLineOption PrefixWith(string longPrefix, string shortPrefix, string descriptionPrefix)
	{
		// Prefixes go in front of the long name, the short name and the description. For example,
		// the prefix "in-" on "file" gives "in-file". The parameter name and action are shared,
		// and a null prefix throws.
		return new MultipleValueCommandLineOption(
			Always.PassThroughNonNull(longPrefix, nameof(longPrefix)) + LongName, Always.PassThroughNonNull(shortPrefix, nameof(shortPrefix)) + ShortName,
			Always.PassThroughNonNull(descriptionPrefix, nameof(descriptionPrefix)) + Description, ParameterName, _evaluateAction);
	}
}

#endregion // MultipleValueCommandLineOption class

} // namespace BriviNex.BaseLib.CommandLine
