namespace BriviNex.BaseLib.Abstract;

/// <summary>
/// Wraps a value that is never <see langword="null"/>; two wrappers of the same type are equal when their wrapped values
/// are (a base of nodes that wrap configuration elements, such as the OPC UA PubSub browse nodes).
/// </summary>
/// <typeparam name="T">The type of the wrapped value.</typeparam>
[CLSCompliant(true)]
[ComVisible(false)]
public class WrapperNonNull<T> : ICloneable
{
	public WrapperNonNull([NotNull] T wrapped)
	{
		Always.RequiresNotNull(wrapped, nameof(wrapped));
		Wrapped = wrapped;
	}

	/// <summary>
	/// Copy constructor: the copy wraps the same value.
	/// </summary>
	protected WrapperNonNull([NotNull] WrapperNonNull<T> wrapper)
		: this(Always.PassThroughNonNull(wrapper, nameof(wrapper)).Wrapped)
	{
	}

	/// <summary>The wrapped value.</summary>
	[NotNull]
	public T Wrapped { get; }

	public virtual object Clone() => MemberwiseClone();

	public override bool Equals([CanBeNull] object obj) =>
		obj is WrapperNonNull<T> other && obj.GetType() == GetType() && Equals(Wrapped, other.Wrapped);

	public override int GetHashCode() => Wrapped.GetHashCode();

	public override string ToString() => Wrapped.ToString();
}
