using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Contracts;

namespace LINQPad;

/// <summary>
/// Code Contracts applies these conditions to every <see cref="ICustomMemberProvider"/> implementer: none of the
/// member enumerations is ever <c>null</c>.
/// </summary>
[ContractClassFor(typeof(ICustomMemberProvider))]
abstract class CustomMemberProviderContract : ICustomMemberProvider
{
	/// <inheritdoc/>
	public IEnumerable<string> GetNames()
	{
		ContractUtils.EnsuresNotNullResult<IEnumerable<string>>();
		return default!;
	}

	/// <inheritdoc/>
	public IEnumerable<Type> GetTypes()
	{
		ContractUtils.EnsuresNotNullResult<IEnumerable<Type>>();
		return default!;
	}

	/// <inheritdoc/>
	public IEnumerable<object> GetValues()
	{
		ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();
		return default!;
	}
}
