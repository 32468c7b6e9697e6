using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.GuardedBy;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.DataAnnotations;

/// <summary>
/// Provides information about unit of measure with which a property's value is expressed.
/// </summary>
/// <seealso cref="ColumnDisplayAttribute"/>
/// <seealso cref="UnitAttribute"/>
/// <seealso cref="System.ComponentModel.CategoryAttribute"/>
/// <seealso cref="System.ComponentModel.DescriptionAttribute"/>
/// <seealso cref="System.ComponentModel.DisplayNameAttribute"/>
/// <seealso cref="System.Windows.Forms.DataGridViewColumn"/>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class UnitOfMeasureAttribute : Attribute
{
    /// <summary>
    /// The never-null rule is enforced by the constructor and the Unit setter.
    /// </summary>
    [GuardedBy("this")]
    [NotNull]
    private string _unit;

    /// <summary>
    /// Initializes a new instance of the <see cref="UnitOfMeasureAttribute"/> class.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="unit"/> is <see langword="null"/>.</exception>
    public UnitOfMeasureAttribute([LocalizationRequired(false), NotNull] string unit)
    {
        // Validated before the assignment, so a null unit is never stored.
        Always.RequiresNotNull(unit, nameof(unit));

        _unit = unit;
    }

    #region Operators

    /// <summary>
    /// Determines whether the specified objects are equal.
    /// </summary>
    /// <remarks>If both objects are <see langword="null"/>, the operator returns <c>true</c>.</remarks>
    public static bool operator ==([CanBeNull] UnitOfMeasureAttribute left, [CanBeNull] UnitOfMeasureAttribute right)
    {
        // Two nulls give true. A single null gives false and is never dereferenced.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether the specified objects are not equal.
    /// </summary>
    /// <remarks>If both objects are <see langword="null"/>, the operator returns <c>false</c>.</remarks>
    public static bool operator !=([CanBeNull] UnitOfMeasureAttribute left, [CanBeNull] UnitOfMeasureAttribute right)
    {
        return !Equals(left, right);
    }

    #endregion

    /// <summary>
    /// Gets or sets the unit of measure with which a property's value is expressed.
    /// </summary>
    /// <value>Unit of measure.</value>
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
            // Null throws ArgumentNullException. Other strings, including empty ones, are kept as
            // given.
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
        // The class is sealed, so the cast matches only this exact type.
        var other = obj as UnitOfMeasureAttribute;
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
            // Uses the same string as Equals, so equal instances get equal hashes.
            result = (result*397) ^ _unit.GetHashCode();
            result = result ^ 0;
            return result;
        }
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private bool Equals([NotNull] UnitOfMeasureAttribute other)
    {
        // Ordinal comparison, so units that differ only in case are distinct.
        return base.Equals(other) && (_unit == other._unit);
    }
}
