/*
 * Holds the contract conditions for _EndpointDescriptor, linked through ContractClassFor. Clone
 * and the NetworkSecurity getter promise non-null results, and the NetworkSecurity setter rejects
 * null. Every other member stays abstract and states no condition.
 */
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Security;

namespace BriviNex.BaseLib.ComTypes;

[ContractClassFor(typeof(_EndpointDescriptor))]
abstract class _EndpointDescriptorContract : _EndpointDescriptor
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
	public abstract string DisplayString { get; }

	/// <inheritdoc/>
	public object Clone()
	{
		ContractUtils.EnsuresNotNullResult<object>();
		// default! only satisfies the compiler. An abstract class cannot be constructed, so this
		// body exists to carry the non-null postcondition on Clone.
		return default!;
	}

	/// <inheritdoc/>
	public NetworkSecurity NetworkSecurity
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<NetworkSecurity>();
			return default!;
		}
		// This setter only states a precondition and stores nothing, so a null assignment is the
		// case it rejects.
		set => ContractUtils.RequiresNotNull(value, nameof(value));
	}

	/// <summary>
	/// This is an explicit implementation, so the plain GetType call inside reaches Object.GetType
	/// and gives the runtime type.
	/// </summary>
	Type _EndpointDescriptor.GetType()
	{
		return GetType();
	}
}
