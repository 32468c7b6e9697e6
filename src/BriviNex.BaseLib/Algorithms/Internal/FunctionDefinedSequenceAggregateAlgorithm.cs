using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Algorithms.Internal;

/// <summary>
/// A sequence aggregate algorithm whose aggregators are created by a given function.
/// </summary>
/// <typeparam name="TInput">The type of the input values.</typeparam>
/// <typeparam name="TGetParameters">The type of the parameters for getting the aggregate.</typeparam>
/// <typeparam name="TAggregate">The type of the aggregate.</typeparam>
[CLSCompliant(true)]
[ComVisible(false)]
public class FunctionDefinedSequenceAggregateAlgorithm<TInput, TGetParameters, TAggregate> :
	ISequenceAggregateAlgorithm<TInput, TGetParameters, TAggregate>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="FunctionDefinedSequenceAggregateAlgorithm{TInput,TGetParameters,TAggregate}"/>
	/// class.
	/// </summary>
	/// <param name="createSequenceAggregatorFunction">The function that creates a new aggregator on each call.</param>
	public FunctionDefinedSequenceAggregateAlgorithm(
		[NotNull] Func<ISequenceAggregator<TInput, TGetParameters, TAggregate>> createSequenceAggregatorFunction)
	{
		Always.RequiresNotNull(createSequenceAggregatorFunction, nameof(createSequenceAggregatorFunction));
		_createSequenceAggregatorFunction = createSequenceAggregatorFunction;
	}

	/// <inheritdoc />
	public ISequenceAggregator<TInput, TGetParameters, TAggregate> CreateSequenceAggregator() =>
		_createSequenceAggregatorFunction();

	[NotNull]
	private readonly Func<ISequenceAggregator<TInput, TGetParameters, TAggregate>> _createSequenceAggregatorFunction;
}
