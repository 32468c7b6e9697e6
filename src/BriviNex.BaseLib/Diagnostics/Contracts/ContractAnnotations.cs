namespace BriviNex.BaseLib.Diagnostics.Contracts;

/// <summary>
/// Contains attributes that declare the contract of a member, for tools that read the contracts from metadata.
/// </summary>
[ComVisible(false)]
public static class ContractAnnotations
{
	/// <summary>
	/// Declares that the marked method or constructor requires the named parameter to be not null.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = true, Inherited = false)]
	[ComVisible(false)]
	public sealed class RequiresNotNullAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the attribute with the name of the parameter that must be not null.
		/// </summary>
		/// <param name="parameterName">The name of the parameter.</param>
		public RequiresNotNullAttribute([NotNull] string parameterName)
		{
			ParameterName = parameterName;
		}

		/// <summary>
		/// The name of the parameter that must be not null.
		/// </summary>
		[NotNull]
		public string ParameterName { get; }
	}
}
