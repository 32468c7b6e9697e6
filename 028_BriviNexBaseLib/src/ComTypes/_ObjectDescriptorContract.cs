/*
 * Declares the contract for _ObjectDescriptor via ContractClassFor. Clone and the getters of
 * ClsidString, Location, MachineName, ObjectId, ProgId and ServerClass promise non-null results.
 * Their setters are empty, so they place no precondition on assigned values. The URL-style
 * members, NetworkSecurity and Clsid stay abstract and state no condition.
 */
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Security;

namespace BriviNex.BaseLib.ComTypes;

[ContractClassFor(typeof(_ObjectDescriptor))]
abstract class _ObjectDescriptorContract : _ObjectDescriptor
{
	/// <inheritdoc/>
	public abstract string Authority { get; set; }

	/// <inheritdoc/>
	public abstract string PathAndQuery { get; set; }

	/// <inheritdoc/>
	public abstract string SchemeAndAuthority { get; set; }

	/// <inheritdoc/>
	public abstract string UserInfo { get; set; }

	/// <inheritdoc/>
	public abstract string UrlString { get; set; }

	/// <inheritdoc/>
	public abstract string Fragment { get; set; }

	/// <inheritdoc/>
	public abstract string Host { get; set; }

	/// <inheritdoc/>
	public abstract bool IsNull { get; }

	/// <inheritdoc/>
	public abstract string Password { get; set; }

	/// <inheritdoc/>
	public abstract string Path { get; set; }

	/// <inheritdoc/>
	public abstract int Port { get; set; }

	/// <inheritdoc/>
	public abstract string Prefix { get; }

	/// <inheritdoc/>
	public abstract string Query { get; set; }

	/// <inheritdoc/>
	public abstract string Scheme { get; set; }

	/// <inheritdoc/>
	public abstract string UserName { get; set; }

	/// <inheritdoc/>
	public abstract NetworkSecurity NetworkSecurity { get; set; }

	/// <inheritdoc/>
	public abstract string DisplayString { get; }

	/// <inheritdoc/>
	public object Clone()
	{
		ContractUtils.EnsuresNotNullResult<object>();
		// Returning default! (null) only satisfies the compiler. The real result comes from
		// implementations, which must meet the non-null postcondition.
		return default!;
	}

	/// <inheritdoc/>
	public abstract Guid Clsid { get; set; }

	/// <inheritdoc/>
	public string ClsidString
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default!;
		}
		// The setter is empty, so any value, including null, passes this contract. Only the
		// getter's non-null result is stated.
		set { }
	}

	/// <inheritdoc/>
	public string Location
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default!;
		}
		set { }
	}

	/// <inheritdoc/>
	public string MachineName
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default!;
		}
		set { }
	}

	/// <inheritdoc/>
	public string ObjectId
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default!;
		}
		set { }
	}

	/// <inheritdoc/>
	public string ProgId
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default!;
		}
		set { }
	}

	/// <inheritdoc/>
	public string ServerClass
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default!;
		}
		set { }
	}

	/// <summary>
	/// This is an explicit implementation, so the unqualified call binds to Object.GetType and
	/// returns the runtime type.
	/// </summary>
	Type _ObjectDescriptor.GetType()
	{
		return GetType();
	}
}
