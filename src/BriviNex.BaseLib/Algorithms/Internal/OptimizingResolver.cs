using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Algorithms.Internal;

/// <summary>
/// A resolver that shares one resolving by the inner resolver among all requests for equal values (see
/// <see cref="OptimizingResolverCore{TValue}"/>).
/// </summary>
/// <typeparam name="TValue">The type of the values resolved.</typeparam>
[CLSCompliant(true)]
[ComVisible(false)]
public class OptimizingResolver<TValue> : OptimizingResolverCore<TValue>, IResolver<TValue>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="OptimizingResolver{TValue}"/> class.
	/// </summary>
	/// <param name="innerResolver">The resolver that does the resolving.</param>
	/// <param name="valueEqualityComparer">Determines which values are the same for the purpose of sharing.</param>
	public OptimizingResolver([NotNull] IResolver<TValue> innerResolver, [NotNull] IEqualityComparer<TValue> valueEqualityComparer)
		: base(valueEqualityComparer)
	{
		Always.RequiresNotNull(innerResolver, nameof(innerResolver));
		_innerResolver = innerResolver;
	}

	/// <summary>
	/// Occurs when the inner resolver accesses the resource (this is the event of the inner resolver).
	/// </summary>
	public event ExceptionEventHandler Access
	{
		add => _innerResolver.Access += value;
		remove => _innerResolver.Access -= value;
	}

	/// <inheritdoc />
	protected override object InnerBeginResolving(TValue value, Action<ValueResult<TValue>> resolvedAction) =>
		_innerResolver.BeginResolving(value, resolvedAction);

	/// <inheritdoc />
	protected override void InnerEndResolving(object handle) => _innerResolver.EndResolving(handle);

	[NotNull]
	private readonly IResolver<TValue> _innerResolver;
}
