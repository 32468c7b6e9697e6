using JetBrains.Annotations;







namespace BriviNex.BaseLib.Forms.Common
{
/// <summary>
/// Method method parameters and return values.
/// </summary>
internal class MethodParametersAndReturnedValue
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="parametersCount">Number of parameters.
	/// </param>
	public MethodParametersAndReturnedValue(int parametersCount)
	{
		// One slot per parameter, in declaration order, ready to pass as the argument array of a
		// reflection call; a count of zero gives an empty array, and a negative count throws.
		Parameters = new object[parametersCount];
	}

	/// <summary>
	/// Parameters.
	/// </summary>
	[NotNull, ItemCanBeNull]
	public object[] Parameters { get; }

	/// <summary>
	/// Returned value.
	/// </summary>
	[CanBeNull]
	public object ReturnedValue { get; set; }

	/// <summary>
	/// This method is a container for invariant validation code.
	/// </summary>
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}
}
}
