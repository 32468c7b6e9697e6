/*
 * Contract class for _ResourceDescriptor. Clone, UrlString and Prefix must return non-null values,
 * and Port may only be set within -1 through 65535. The remaining members stay abstract.
 */
namespace BriviNex.BaseLib.ComTypes;

[ContractClassFor(typeof(_ResourceDescriptor))]
abstract class _ResourceDescriptorContract : _ResourceDescriptor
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
	public abstract string Authority { get; set; }

	/// <inheritdoc/>
	public abstract string PathAndQuery { get; set; }

	/// <inheritdoc/>
	public abstract string SchemeAndAuthority { get; set; }

	/// <inheritdoc/>
	public abstract string UserInfo { get; set; }

	/// <inheritdoc/>
	public string UrlString
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default!;
		}
		// No precondition applies on assignment; only the getter's non-null result is stated.
		set { }
	}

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
	public int Port
	{
		// Bounds check on the new port. 0xFFFF is 65535, so values such as 8080 or -1 pass, while
		// -2 or 65536 fail with ArgumentOutOfRangeException.
		set => Contract.Requires<ArgumentOutOfRangeException>((-1 <= value) && (value <= 0xFFFF), nameof(value));
	}

	/// <inheritdoc/>
	public string Prefix
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default!;
		}
	}

	/// <inheritdoc/>
	public abstract string Query { get; set; }

	/// <inheritdoc/>
	public abstract string Scheme { get; set; }

	/// <inheritdoc/>
	public abstract string UserName { get; set; }

	/// <summary>
	/// The call resolves to Object.GetType, since the explicit member cannot be reached by its bare
	/// name.
	/// </summary>
	Type _ResourceDescriptor.GetType()
	{
		return GetType();
	}
}
