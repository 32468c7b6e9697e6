namespace BriviNex.BaseLib.MLA;

/// <summary>
/// Tells the code analysis tools that an argument is checked for <b>null</b> before it is used in an expression,
/// e.g. in the base constructor call of a constructor.
/// </summary>
[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
[ComVisible(false)]
public sealed class CheckNotNullArgumentAttribute : Attribute
{
	/// <summary>
	/// Initializes a new instance with the name of the parameter and the expression in which it is checked.
	/// </summary>
	/// <param name="parameterName">The name of the checked parameter.</param>
	/// <param name="expression">The expression that checks the argument and uses it.</param>
	public CheckNotNullArgumentAttribute([NotNull] string parameterName, [NotNull] string expression)
	{
		ParameterName = parameterName;
		Expression = expression;
	}

	/// <summary>
	/// The name of the checked parameter.
	/// </summary>
	[NotNull]
	public string ParameterName { get; }

	/// <summary>
	/// The expression that checks the argument and uses it.
	/// </summary>
	[NotNull]
	public string Expression { get; }
}
