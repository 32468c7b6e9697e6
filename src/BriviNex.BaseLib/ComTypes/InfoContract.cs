/*
 * Contract for _Info. Clone must return a non-null object, and GetType forwards to Object.GetType.
 */
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Contracts;

namespace BriviNex.BaseLib.ComTypes;

[ContractClassFor(typeof(_Info))]
abstract class InfoContract : _Info
{
	/// <inheritdoc/>
	public abstract string DisplayString { get; }

	/// <inheritdoc/>
	public object Clone()
	{
		ContractUtils.EnsuresNotNullResult<object>();
		return default!;
	}

	Type _Info.GetType()
	{
		return GetType();
	}
}
