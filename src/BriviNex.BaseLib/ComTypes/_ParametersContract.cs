/*
 * Contract for _Parameters. Clone and the StandardName getter promise non-null results, while the
 * StandardName setter is empty and places no condition on values.
 */
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Contracts;

namespace BriviNex.BaseLib.ComTypes;

[ContractClassFor(typeof(_Parameters))]
abstract class _ParametersContract : _Parameters
{
	/// <inheritdoc/>
	public abstract string DisplayString { get; }

	/// <inheritdoc/>
	public object Clone()
	{
		ContractUtils.EnsuresNotNullResult<object>();
		return default!;
	}

	/// <inheritdoc/>
	public string StandardName
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default!;
		}
		set { }
	}

	Type _Parameters.GetType()
	{
		return GetType();
	}
}
