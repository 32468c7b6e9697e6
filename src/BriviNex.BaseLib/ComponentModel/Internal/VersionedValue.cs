using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

#region Class VersionedValue

/// <summary>
/// The versioned value class.
/// </summary>
[Designable(false)]
internal class VersionedValue : Object2
{

#region Construction

/// <summary>
/// Initializes a new instance.
/// </summary>
/// <param name="value"> The value. </param>
public VersionedValue([CanBeNull] object value)
{
    // Each instance gets a fresh version, so two instances made from the same value are never
    // equal to each other.
    Version = Guid.NewGuid();
    Value = value;
}

#endregion // Construction

/// <summary>
/// Gets the value.
/// </summary>
[CanBeNull]
public object? Value { get; }

/// <summary>
/// Gets the version.
/// </summary>
public Guid Version { get; }

/// <summary>
/// Determines whether the specified <see cref="object"/> instances are considered equal.
/// </summary>
/// <param name="obj"> The <see cref="Object"/> to compare to the current <b>Object</b>. </param>
public override bool Equals(object? obj)
{
    if (ReferenceEquals(null, obj))
    {
        return false;
    }

    if (ReferenceEquals(this, obj))
    {
        return true;
    }

    // The runtime types must match exactly, so a derived instance never equals a base instance
    // even with the same version.
    if (obj.GetType() != GetType())
    {
        return false;
    }

    return Equals((VersionedValue)obj);
}

/// <summary>
/// Serves as a hash function for a particular type.
/// </summary>
/// <returns> A hash code for the current Object. </returns>
public override int GetHashCode()
{
    // Hashes only the version. This stays consistent with Equals, which also requires equal
    // versions.
    return Version.GetHashCode();
}

/// <summary>
/// Determines whether the specified <see cref="VersionedValue"/> instances are equal.
/// </summary>
/// <param name="other"> The other ObjectVersion. </param>
protected bool Equals([NotNull] VersionedValue other)
{
    // Both parts must match. The static object.Equals treats two null values as equal.
    return Guid.Equals(Version, other.Version) && Equals(Value, other.Value);
}

} // internal class VersionedValue

#endregion // internal class VersionedValue

} // namespace BriviNex.BaseLib.ComponentModel.Internal
