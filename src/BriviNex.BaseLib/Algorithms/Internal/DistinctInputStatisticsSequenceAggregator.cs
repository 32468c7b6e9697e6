namespace BriviNex.BaseLib.Algorithms.Internal;

/// <summary>
/// A sequence aggregator that keeps <see cref="TemporalSequenceStatisticsEntry"/> statistics for each distinct input.
/// </summary>
/// <remarks>
/// The argument of <see cref="ISequenceAggregator{TInput,TGetParameters,TAggregate}.GetAggregate"/> is the minimum
/// share (0 to 1) of all inputs that a distinct input must make to be included; 0 includes all. The aggregate holds
/// copies of the entries, so later inputs do not change it. Inputs are compared by their own equality.
/// </remarks>
/// <typeparam name="TInput">The type of the inputs.</typeparam>
[CLSCompliant(true)]
[ComVisible(false)]
public class DistinctInputStatisticsSequenceAggregator<TInput> :
	ISequenceAggregator<TInput, float, IReadOnlyDictionary<TInput, TemporalSequenceStatisticsEntry>>
{
	/// <inheritdoc />
	public bool HasAggregate
	{
		get
		{
			lock (_entries)
				return _entries.Count != 0;
		}
	}

	/// <inheritdoc />
	public void OnNext(TInput value) => DistinctInputStatistics.Add(_entries, value, ref _totalCount);

	/// <inheritdoc />
	public IReadOnlyDictionary<TInput, TemporalSequenceStatisticsEntry> GetAggregate(float parameters)
	{
		var result = new Dictionary<TInput, TemporalSequenceStatisticsEntry>();
		DistinctInputStatistics.Copy(_entries, ref _totalCount, parameters, result);
		return result;
	}

	[NotNull]
	private readonly Dictionary<TInput, TemporalSequenceStatisticsEntry> _entries = new();

	private long _totalCount;
}

/// <summary>
/// A sequence aggregator that keeps <see cref="TemporalSequenceStatisticsEntry"/> statistics for each distinct input,
/// and gives them ordered by the inputs' own comparison.
/// </summary>
/// <remarks>
/// The argument of <see cref="ISequenceAggregator{TInput,TGetParameters,TAggregate}.GetAggregate"/> is the minimum
/// share (0 to 1) of all inputs that a distinct input must make to be included; 0 includes all. The aggregate holds
/// copies of the entries, so later inputs do not change it.
/// </remarks>
/// <typeparam name="TInput">The type of the inputs.</typeparam>
[CLSCompliant(true)]
[ComVisible(false)]
public class OrderedDistinctInputStatisticsSequenceAggregator<TInput> :
	ISequenceAggregator<TInput, float, SortedDictionary<TInput, TemporalSequenceStatisticsEntry>>
{
	/// <inheritdoc />
	public bool HasAggregate
	{
		get
		{
			lock (_entries)
				return _entries.Count != 0;
		}
	}

	/// <inheritdoc />
	public void OnNext(TInput value) => DistinctInputStatistics.Add(_entries, value, ref _totalCount);

	/// <inheritdoc />
	public SortedDictionary<TInput, TemporalSequenceStatisticsEntry> GetAggregate(float parameters)
	{
		var result = new SortedDictionary<TInput, TemporalSequenceStatisticsEntry>();
		DistinctInputStatistics.Copy(_entries, ref _totalCount, parameters, result);
		return result;
	}

	[NotNull]
	private readonly SortedDictionary<TInput, TemporalSequenceStatisticsEntry> _entries = new();

	private long _totalCount;
}

/// <summary>
/// What the distinct input statistics aggregators share.
/// </summary>
internal static class DistinctInputStatistics
{
	public static void Add<TInput>([NotNull] IDictionary<TInput, TemporalSequenceStatisticsEntry> entries,
		TInput value, ref long totalCount)
	{
		DateTime now = DateTime.UtcNow;
		lock (entries)
		{
			if (!entries.TryGetValue(value, out TemporalSequenceStatisticsEntry entry))
				entries.Add(value, entry = new TemporalSequenceStatisticsEntry());
			entry.Add(now);
			totalCount++;
		}
	}

	public static void Copy<TInput>([NotNull] IDictionary<TInput, TemporalSequenceStatisticsEntry> entries,
		ref long totalCount, float minimumShare, [NotNull] IDictionary<TInput, TemporalSequenceStatisticsEntry> result)
	{
		lock (entries)
		{
			Always.RequiresState(entries.Count != 0);
			foreach (KeyValuePair<TInput, TemporalSequenceStatisticsEntry> pair in entries)
			{
				float share = (float)pair.Value.Count / totalCount;
				if (share < minimumShare)
					continue;
				result.Add(pair.Key, new TemporalSequenceStatisticsEntry(pair.Value) { Share = share });
			}
		}
	}
}
