using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.CommandLine;

/// <summary>
/// A command line option that takes a single value, which is given to a delegate.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public class SingleValueCommandLineOption : CommandLineOption, ISingleValueCommandLineOption
{
	/// <summary>
	/// Initializes a new instance of the <see cref="SingleValueCommandLineOption"/> class.
	/// </summary>
	/// <param name="longName">The long name of the option.</param>
	/// <param name="shortName">The short name of the option.</param>
	/// <param name="description">The description of the option.</param>
	/// <param name="parameterName">The name of the parameter that the value of the option is.</param>
	/// <param name="evaluateAction">The delegate that evaluates the value.</param>
	public SingleValueCommandLineOption([NotNull] string longName, [NotNull] string shortName,
		[NotNull] string description, [NotNull] string parameterName,
		[NotNull] Action<string> evaluateAction)
		: base(longName, shortName, description)
	{
		Always.RequiresNotNull(parameterName, nameof(parameterName));
		Always.RequiresNotNull(evaluateAction, nameof(evaluateAction));

		_evaluateAction = evaluateAction;
		ParameterName = parameterName;
	}

	#region ISingleValueCommandLineOption implementation

	/// <inheritdoc />
	public void Evaluate(string value)
	{
		Always.RequiresNotNull(value, nameof(value));
		_evaluateAction(value);
	}

	/// <inheritdoc />
	public string ParameterName { get; }

	#endregion

	/// <inheritdoc />
	[MustUseReturnValue]
	public override ICommandLineOption PrefixWith(string longPrefix, string shortPrefix, string descriptionPrefix)
	{
		Always.RequiresNotNull(longPrefix, nameof(longPrefix));
		Always.RequiresNotNull(shortPrefix, nameof(shortPrefix));
		Always.RequiresNotNull(descriptionPrefix, nameof(descriptionPrefix));

		return new SingleValueCommandLineOption(longPrefix + LongName, shortPrefix + ShortName,
			descriptionPrefix + Description, ParameterName, _evaluateAction);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Action<string> _evaluateAction;
}
