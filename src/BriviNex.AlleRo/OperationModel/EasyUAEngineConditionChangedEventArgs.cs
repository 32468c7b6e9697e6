using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.OperationModel
{

// EasyUAEngineConditionChangedEventArgs

/// <summary>
/// EasyUAEngine.EngineConditionChanged event arguments.
/// </summary>
[ComVisible(false)]
[DisplayName("AlleRo Engine Condition Changed Event Arguments")]
[TestOption("UnequalTest", false)]
internal sealed class EasyUAEngineConditionChangedEventArgs: ConnectedConditionChangedEventArgs
{
    // Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public EasyUAEngineConditionChangedEventArgs()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="engineConditionChangedEventArgs">The object from which to copy the data.</param>
    public EasyUAEngineConditionChangedEventArgs([NotNull] EasyUAEngineConditionChangedEventArgs engineConditionChangedEventArgs)
    : base(Check.PassThroughNonNull(engineConditionChangedEventArgs, nameof(engineConditionChangedEventArgs)))
    {
    }

    // Comparison and hashing

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified value.
    /// </summary>
    /// <param name="left">The first structure to compare.</param>
    /// <param name="right">The second structure to compare.</param>
    /// <returns>True, if the instances are equal, false otherwise.</returns>
    public static bool operator ==([CanBeNull] EasyUAEngineConditionChangedEventArgs left, [CanBeNull] EasyUAEngineConditionChangedEventArgs right)
    {
        // Resolves to the static object.Equals, so two nulls compare equal and a single null
        // compares unequal without throwing.
        return (Equals(left, right));
    }

    /// <summary>
    /// Returns a value indicating whether this instance is not equal to a specified value.
    /// </summary>
    /// <param name="left">The first structure to compare.</param>
    /// <param name="right">The second structure to compare.</param>
    /// <returns>True, if the instances are not equal, false otherwise.</returns>
    public static bool operator !=([CanBeNull] EasyUAEngineConditionChangedEventArgs left,
        [CanBeNull] EasyUAEngineConditionChangedEventArgs right)
    {
        return (!Equals(left, right));
    }

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified object.
    /// </summary>
    /// <param name="obj">The object to compare with this instance.</param>
    /// <returns>True, if the instances are equal, false otherwise.</returns>
    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        // ReSharper disable once PossibleUnintendedReferenceComparison
        if (ReferenceEquals(this, obj)) return true;
        // Requires the exact same runtime type, keeping equality symmetric with other condition
        // change arguments.
        if (obj.GetType() != GetType()) return false;
        return Equals((EasyUAEngineConditionChangedEventArgs) obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>Integer hash code value.</returns>
    public override int GetHashCode()
    {
        // This class adds no fields, so the base hash agrees with the equality defined by the
        // base.
        return base.GetHashCode();
    }

    // Conversion to string

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
        return (base.ToString());
    }

    // Implementation of ICloneable

    /// <summary>
    ///     Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    ///     A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        return DeepClone();
    }

    // Private methods

    /// <summary>
    /// Returns a deep copy of this instance.
    /// </summary>
    [NotNull]
    private EasyUAEngineConditionChangedEventArgs DeepClone()
    {
        // The copy constructor copies only the base state, as this class holds nothing of its own.
        return new EasyUAEngineConditionChangedEventArgs(this);
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>True if the current object is equal to the other parameter; otherwise, false.</returns>
    private bool Equals([NotNull] EasyUAEngineConditionChangedEventArgs other)
    {
        // Equality is decided entirely by the base state, since no fields are added here.
        return (base.Equals(other));
    }
}

}
