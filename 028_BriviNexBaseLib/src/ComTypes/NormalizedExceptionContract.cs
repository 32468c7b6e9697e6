/*
 * Supplies the Code Contracts conditions for the _NormalizedException interface. The
 * ContractClassFor attribute ties this abstract class to that interface. Members with nothing to
 * check stay abstract, and the only stated postcondition is that OriginalTypeName returns a
 * non-null value.
 */
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.Serialization;

namespace BriviNex.BaseLib.ComTypes;

[ContractClassFor(typeof(_NormalizedException))]
abstract class NormalizedExceptionContract : _NormalizedException
{
	/// <inheritdoc/>
	public abstract string DisplayString { get; }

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
	/// This is an explicit interface implementation. Because an explicit member cannot be reached
	/// by its bare name, the unqualified call below binds to Object.GetType and returns the runtime
	/// type instead of calling itself.
	/// </summary>
	Type _NormalizedException.GetType()
	{
		return GetType();
	}

	/// <inheritdoc/>
	public abstract NormalizedException NormalizedInnerException { get; }

	/// <inheritdoc/>
	public abstract Type OriginalType { get; }

	/// <inheritdoc/>
	public string OriginalTypeName
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default!;
		}
	}
}
