/*
 * Contract class for _ResultException, attached through ContractClassFor. ParamName is the only
 * member stating a condition, which is a non-null result. The remaining exception members stay
 * abstract.
 */
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.Serialization;

namespace BriviNex.BaseLib.ComTypes;

[ContractClassFor(typeof(_ResultException))]
abstract class ResultExceptionContract : _ResultException
{
	/// <inheritdoc/>
	public abstract string DisplayString { get; }

	/// <inheritdoc/>
	public abstract MethodBase Method { get; }

	/// <inheritdoc/>
	public string ParamName { get { ContractUtils.EnsuresNotNullResult<string>(); return default!; } }

	/// <inheritdoc/>
	public abstract string Message { get; }

	/// <inheritdoc/>
	public abstract string StackTrace { get; }

	/// <inheritdoc/>
	public abstract string HelpLink { get; set; }

	/// <inheritdoc/>
	public abstract string Source { get; set; }

	/// <inheritdoc/>
	public abstract Exception InnerException { get; }

	/// <inheritdoc/>
	public abstract MethodBase TargetSite { get; }

	/// <inheritdoc/>
	public abstract Exception GetBaseException();

	/// <inheritdoc/>
	public abstract void GetObjectData(SerializationInfo info, StreamingContext context);

	/// <summary>
	/// This is an explicit implementation, so the bare GetType call inside binds to Object.GetType
	/// and yields the runtime type instead of calling itself.
	/// </summary>
	Type _ResultException.GetType()
	{
		return GetType();
	}
}
