/*
 * Gives _MemberNotFoundException its contract through ContractClassFor. MemberName is the single
 * member with a condition: its result must not be null. The exception-style members stay abstract
 * and unchecked.
 */
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.Serialization;

namespace BriviNex.BaseLib.ComTypes;

[ContractClassFor(typeof(_MemberNotFoundException))]
abstract class _MemberNotFoundExceptionContract : _MemberNotFoundException
{
	/// <inheritdoc/>
	public abstract string DisplayString { get; }

	/// <inheritdoc/>
	public string MemberName { get { ContractUtils.EnsuresNotNullResult<string>(); return default!; } }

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
	/// This explicit interface implementation's unqualified GetType call binds to Object.GetType.
	/// It returns the runtime type rather than recursing.
	/// </summary>
	Type _MemberNotFoundException.GetType()
	{
		return GetType();
	}
}
