namespace BriviNex.BaseLib.Algorithms.Internal;

/// <summary>
/// Statistics of the occurrences of one distinct input in a temporal sequence: how many times it came, when it came
/// first and last, and which share of all inputs of the sequence it makes.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[DisplayName("Temporal Sequence Statistics Entry")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class TemporalSequenceStatisticsEntry : Info
{
	/// <summary>
	/// Initializes a new instance with no occurrences.
	/// </summary>
	public TemporalSequenceStatisticsEntry()
	{
	}

	/// <summary>
	/// Initializes a new instance with values copied from another instance.
	/// </summary>
	/// <param name="temporalSequenceStatisticsEntry">The instance to copy from.</param>
	public TemporalSequenceStatisticsEntry([NotNull] TemporalSequenceStatisticsEntry temporalSequenceStatisticsEntry)
	{
		Always.RequiresNotNull(temporalSequenceStatisticsEntry, nameof(temporalSequenceStatisticsEntry));
		Count = temporalSequenceStatisticsEntry.Count;
		FirstTime = temporalSequenceStatisticsEntry.FirstTime;
		LastTime = temporalSequenceStatisticsEntry.LastTime;
		Share = temporalSequenceStatisticsEntry.Share;
	}

	private TemporalSequenceStatisticsEntry([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		Count = info.GetInt64(nameof(Count));
		FirstTime = info.GetDateTime(nameof(FirstTime));
		LastTime = info.GetDateTime(nameof(LastTime));
		Share = info.GetSingle(nameof(Share));
	}

	/// <summary>
	/// The number of occurrences.
	/// </summary>
	[DisplayName("Count")]
	[Description("The number of occurrences.")]
	public long Count { get; private set; }

	/// <summary>
	/// The time (UTC) of the first occurrence; <see cref="DateTime.MinValue"/> when there was none.
	/// </summary>
	[DisplayName("First Time")]
	[Description("The time (UTC) of the first occurrence.")]
	public DateTime FirstTime { get; private set; }

	/// <summary>
	/// The time (UTC) of the last occurrence; <see cref="DateTime.MinValue"/> when there was none.
	/// </summary>
	[DisplayName("Last Time")]
	[Description("The time (UTC) of the last occurrence.")]
	public DateTime LastTime { get; private set; }

	/// <summary>
	/// The average number of occurrences per second between the first and the last one; zero with fewer than two
	/// occurrences or when they came at the same time.
	/// </summary>
	[DisplayName("Rate")]
	[Description("The average number of occurrences per second between the first and the last one.")]
	public double Rate
	{
		get
		{
			double seconds = (LastTime - FirstTime).TotalSeconds;
			return (Count < 2 || seconds <= 0) ? 0 : (Count - 1) / seconds;
		}
	}

	/// <summary>
	/// The share (0 to 1) that the occurrences make of all inputs of the sequence, when the statistics were taken.
	/// </summary>
	[DisplayName("Share")]
	[Description("The share (0 to 1) that the occurrences make of all inputs of the sequence.")]
	public float Share { get; internal set; }

	/// <inheritdoc />
	public override bool Equals(object obj) =>
		obj is TemporalSequenceStatisticsEntry other && base.Equals(other) && Count == other.Count &&
		FirstTime == other.FirstTime && LastTime == other.LastTime && Share.Equals(other.Share);

	/// <inheritdoc />
	public override int GetHashCode() => HashCode.Combine(Count, FirstTime, LastTime);

	/// <inheritdoc />
	public override string ToString() =>
		string.Format(CultureInfo.CurrentCulture, "{0} ({1:P1}), {2:0.###}/s", Count, Share, Rate);

	/// <inheritdoc />
	public override object Clone() => new TemporalSequenceStatisticsEntry(this);

	/// <inheritdoc />
	public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);
		info.AddValue(nameof(Count), Count);
		info.AddValue(nameof(FirstTime), FirstTime);
		info.AddValue(nameof(LastTime), LastTime);
		info.AddValue(nameof(Share), Share);
	}

	/// <summary>
	/// Records an occurrence at the given time (UTC).
	/// </summary>
	internal void Add(DateTime time)
	{
		if (Count == 0)
			FirstTime = time;
		LastTime = time;
		Count++;
	}
}
