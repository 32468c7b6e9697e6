using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.GuardedBy;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.DataAnnotations;

/// <summary>
/// Provides information about unit with which a property's value is expressed.
/// </summary>
/// <seealso cref="UnitOfMeasureAttribute"/>
/// <seealso cref="ColumnDisplayAttribute"/>
/// <seealso cref="System.Windows.Forms.DataGridViewColumn"/>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class UnitAttribute : Attribute
{
    /// <summary>
    /// Set only through the constructor or the Unit setter. Both reject null, so the value is never
    /// null.
    /// </summary>
    [GuardedBy("this")]
    [NotNull]
    private string _unit;

    /// <summary>
    /// Initializes a new instance of the <see cref="UnitAttribute"/> class.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="unit"/> is <see langword="null"/>.</exception>
    public UnitAttribute([LocalizationRequired(false), NotNull] string unit)
    {
        // The check runs before the assignment, so a null unit never reaches the field.
        Always.RequiresNotNull(unit, nameof(unit));

        _unit = unit;
    }

    #region Operators

    /// <summary>
    /// Determines whether the specified objects are equal.
    /// </summary>
    /// <remarks>If both objects are <see langword="null"/>, the operator returns <c>true</c>.</remarks>
    public static bool operator ==([CanBeNull] UnitAttribute left, [CanBeNull] UnitAttribute right)
    {
        // Two nulls compare equal; a single null compares unequal without calling a member on it.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether the specified objects are not equal.
    /// </summary>
    /// <remarks>If both objects are <see langword="null"/>, the operator returns <c>false</c>.</remarks>
    public static bool operator !=([CanBeNull] UnitAttribute left, [CanBeNull] UnitAttribute right)
    {
        return !Equals(left, right);
    }

    #endregion

    /// <summary>
    /// Gets or sets the unit name with which a property's value is expressed.
    /// </summary>
    /// <value>Unit.</value>
    /// <exception cref="ArgumentNullException"><paramref name="value"/> is <see langword="null"/>.</exception>
    [LocalizationRequired(false)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string Unit
    {
        get
        {
            return _unit;
        }
        set
        {
            // Rejects null with ArgumentNullException. An empty string is stored as it is.
            _unit = Always.PassThroughNonNull(value, nameof(value));
        }
    }

    /// <summary>
    /// Indicates whether this instance and a specified object are equal, by value comparison.
    /// </summary>
    /// <param name="obj">The object to compare with this instance.</param>
    /// <returns><c>true</c> if this instance and <paramref name="obj"/> are equal;
    /// otherwise, <c>false</c>.</returns>
    [MustUseReturnValue]
    public override bool Equals([CanBeNull] object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // The class is sealed, so this cast only succeeds for an instance of exactly this type.
        var other = obj as UnitAttribute;
        if (other == null)
        {
            return false;
        }
        return Equals(other);
    }

    /// <summary>
    /// Returns a hash code for this object.
    /// </summary>
    /// <seealso href='http://msdn.microsoft.com/en-us/library/system.object.gethashcode.aspx'>Object.GetHashCode</seealso>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        unchecked
        {
            int result = base.GetHashCode();
            // _unit is never null, so this call cannot throw. String hashing is ordinal, which
            // matches the == comparison used in Equals.
            result = (result*397) ^ _unit.GetHashCode();
            // XOR with 0 leaves the hash unchanged.
            result = result ^ 0;
            return result;
        }
    }

    private bool Equals([NotNull] UnitAttribute other)
    {
        // The unit comparison is ordinal and case-sensitive: "ms" and "MS" are not equal.
        return base.Equals(other) && (_unit == other._unit);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
