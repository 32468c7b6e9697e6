namespace BriviNex.BaseLib.Identification;

/// <summary>
/// Represents an object ID made of a lineage of a specified type and a 64-bit uniquifier.
/// </summary>
/// <typeparam name="TLineage">The type of the lineage.</typeparam>
/// <remarks>
/// The lineage tells where the identifiers come from (e.g. a <see cref="Luid"/> of a tracing source), and the
/// uniquifier tells them apart within the lineage. <see cref="LongObjectCounter{TLineage}"/> hands them out.
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
[Serializable]
public readonly struct LongObjectId<TLineage> : IEquatable<LongObjectId<TLineage>>, ICloneable
	where TLineage : struct, IFormattable
{
	/// <summary>
	/// Initializes a new instance of the <see cref="LongObjectId{TLineage}"/> structure.
	/// </summary>
	/// <param name="lineage">The lineage of the identifier.</param>
	/// <param name="uniquifier">The uniquifier within the lineage.</param>
	public LongObjectId(TLineage lineage, long uniquifier)
	{
		Lineage = lineage;
		Uniquifier = uniquifier;
	}

	/// <summary>
	/// Creates a new instance with the specified <see cref="Lineage"/> and a zero uniquifier.
	/// </summary>
	/// <param name="lineage">The lineage of the identifier.</param>
	public static LongObjectId<TLineage> CreateNew(TLineage lineage) => new(lineage, 0);

	/// <summary>
	/// Compares two instances for equality.
	/// </summary>
	public static bool operator ==(LongObjectId<TLineage> left, LongObjectId<TLineage> right) => left.Equals(right);

	/// <summary>
	/// Compares two instances for inequality.
	/// </summary>
	public static bool operator !=(LongObjectId<TLineage> left, LongObjectId<TLineage> right) => !left.Equals(right);

	/// <summary>
	/// Gets the lineage component of this instance.
	/// </summary>
	public TLineage Lineage { get; }

	/// <summary>
	/// Gets the uniquifier component of this instance.
	/// </summary>
	public long Uniquifier { get; }

	/// <summary>
	/// Gets the instance with the uniquifier incremented (it wraps around after <see cref="long.MaxValue"/>).
	/// </summary>
	public LongObjectId<TLineage> Successor() => new(Lineage, unchecked(Uniquifier + 1));

	/// <summary>
	/// Returns a value indicating whether this instance is equal to a specified other value.
	/// </summary>
	public bool Equals(LongObjectId<TLineage> other) =>
		EqualityComparer<TLineage>.Default.Equals(Lineage, other.Lineage) && (Uniquifier == other.Uniquifier);

	/// <inheritdoc />
	public override bool Equals([CanBeNull] object obj) => obj is LongObjectId<TLineage> other && Equals(other);

	/// <inheritdoc />
	public override int GetHashCode()
	{
		unchecked
		{
			return (EqualityComparer<TLineage>.Default.GetHashCode(Lineage) * 397) ^ Uniquifier.GetHashCode();
		}
	}

	/// <summary>
	/// Returns the lineage in its "B" format, a backslash and the uniquifier, using the invariant culture.
	/// </summary>
	[NotNull]
	public override string ToString() =>
		Lineage.ToString("B", CultureInfo.InvariantCulture) + "\\" + Uniquifier.ToString(CultureInfo.InvariantCulture);

	/// <summary>
	/// Returns a copy of the current instance.
	/// </summary>
	[NotNull]
	public object Clone() => new LongObjectId<TLineage>(Lineage, Uniquifier);
}
