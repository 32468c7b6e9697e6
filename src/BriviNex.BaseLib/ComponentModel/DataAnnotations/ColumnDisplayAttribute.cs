using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.GuardedBy;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.DataAnnotations;

/// <summary>
/// Provides display-related information for a field that is a part of a user interface
/// presenting a list of records, typically obtained from a DataGridView.
/// </summary>
/// <seealso cref="IColumnDisplay"/>
/// <seealso cref="DataGridViewColumnFactoryHelper"/>
/// <seealso cref="ColumnDisplayTextAttribute"/>
/// <seealso cref="UnitOfMeasureAttribute"/>
/// <seealso cref="System.ComponentModel.CategoryAttribute"/>
/// <seealso cref="System.ComponentModel.DescriptionAttribute"/>
/// <seealso cref="System.ComponentModel.DisplayNameAttribute"/>
/// <seealso cref="System.Windows.Forms.DataGridViewColumn"/>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class ColumnDisplayAttribute : Attribute
{
    /// <summary>
    /// The number of pixels that will be assumed per one character, when an attribute is initialized
    /// using <see cref="GetMaximumWidthInCharacters"/> or <see cref="GetMinimumWidthInCharacters"/>,
    /// and the corresponding specification is obtained using <see cref="GetMaximumWidthInPixels"/> or
    /// <see cref="GetMinimumWidthInPixels"/>.
    /// </summary>
    public const int PixelsPerCharacter = 7;

    /// <summary>
    /// Null means no maximum width was given; the getter throws and the Get...Width methods return
    /// null in that case.
    /// </summary>
    [GuardedBy("this")]
    private int? _maximumWidth;

    /// <summary>
    /// Null means no minimum width was given; handled the same way as the maximum width.
    /// </summary>
    [GuardedBy("this")]
    private int? _minimumWidth;

    /// <summary>
    /// Kept non-negative by the SubRowOrder setter.
    /// </summary>
    [GuardedBy("this")]
    private int _subRowOrder;

    /// <summary>
    /// Kept non-negative by the SubRowSpan setter.
    /// </summary>
    [GuardedBy("this")]
    private int _subRowSpan;

    #region Operators

    /// <summary>
    /// Determines whether the specified objects are equal.
    /// </summary>
    /// <remarks>If both objects are <see langword="null"/>, the operator returns <c>true</c>.</remarks>
    public static bool operator ==([CanBeNull] ColumnDisplayAttribute left, [CanBeNull] ColumnDisplayAttribute right)
    {
        // Static object.Equals treats two nulls as equal and otherwise calls the virtual Equals
        // override, so a null left operand does not throw.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether the specified objects are not equal.
    /// </summary>
    /// <remarks>If both objects are <see langword="null"/>, the operator returns <c>false</c>.</remarks>
    public static bool operator !=([CanBeNull] ColumnDisplayAttribute left, [CanBeNull] ColumnDisplayAttribute right)
    {
        return !Equals(left, right);
    }

    #endregion

    /// <summary>
    /// Obtains or sets a value indicating whether the field is suitable for presentation in a category
    /// ("facet") view.
    /// </summary>
    /// <seealso cref="Console.FacetingDataGridView"/>
    public bool Categorized { get; set; }

    /// <summary>
    /// Obtains or sets the maximum width of a user-interface element (such as a column)
    /// representing the field.
    /// </summary>
    /// <value>Width in characters when non-negative, or negated width in pixels.</value>
    /// <remarks>If not specified, the maximum length of a string that can be represented is determined
    /// by the visual style.</remarks>
    /// <exception cref="InvalidOperationException">
    /// The maximum width has not been specified before by setting this property,
    /// or by calling the legacy <see cref="SetMaximumWidth"/> method.</exception>
    public int MaximumWidth
    {
        get
        {
            if (!_maximumWidth.HasValue)
            {
                // The legacy GetMaximumWidth returns null here instead of throwing; use it or a
                // Get...Width method to test whether a value was set.
                throw new InvalidOperationException().SetErrorId("BriviNex.{D738A1E1}");
            }
            return _maximumWidth.Value;
        }
        set
        {
            // Any sign is accepted: zero or positive means characters, negative means pixels.
            // There is no range check.
            _maximumWidth = value;
        }
    }

    /// <summary>
    /// Obtains or sets the minimum width of a user-interface element (such as a column)
    /// representing the field.
    /// </summary>
    /// <value>Width in characters when non-negative, or negated width in pixels.</value>
    /// <exception cref="InvalidOperationException">
    /// The minimum width has not been specified before by setting this property,
    /// or by calling the legacy <see cref="SetMinimumWidth"/> method.</exception>
    public int MinimumWidth
    {
        get
        {
            if (!_minimumWidth.HasValue)
            {
                throw new InvalidOperationException().SetErrorId("BriviNex.{4503C248}");
            }
            return _minimumWidth.Value;
        }
        set
        {
            _minimumWidth = value;
        }
    }

    /// <summary>
    /// Obtains or sets the ordering ("rank") of the column in the user interface for refining a set of records,
    /// typically obtained from <see cref="System.Windows.Forms.DataGridView"/>.
    /// </summary>
    /// <seealso cref="Console.FacetingDataGridView"/>
    public int RefinementRank { get; set; }

    /// <summary>
    /// Obtains or sets the ordering in the sub-row of a data-bound grid view.
    /// </summary>
    /// <seealso cref="BaseLib.Console.FacetingDataGridView"/>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="value"/> is less than zero.</exception>
    public int SubRowOrder
    {
        get
        {
            return _subRowOrder;
        }
        set
        {
            // Throws ArgumentOutOfRangeException for negative values; zero is allowed.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _subRowOrder = value;
        }
    }

    /// <summary>
    /// Obtains or sets the number of columns that the column will span in the sub-row of a data-bound grid view.
    /// </summary>
    /// <seealso cref="BaseLib.Console.FacetingDataGridView"/>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="value"/> is less than zero.</exception>
    public int SubRowSpan
    {
        get
        {
            return _subRowSpan;
        }
        set
        {
            // Zero is accepted as a span.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _subRowSpan = value;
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
        // The class is sealed, so a successful 'as' cast means the types match exactly.
        var other = obj as ColumnDisplayAttribute;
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
            // base.GetHashCode is Attribute's hash, which is computed from the instance's fields.
            int result = base.GetHashCode();
            // Only the minimum width is mixed in here. Instances that are equal still hash alike,
            // because all of this state also feeds the base hash. For a null width the nullable
            // hash is 0.
            result = (result * 397) ^ _minimumWidth.GetHashCode();
            // XOR with 0 leaves the value unchanged.
            result = result ^ 0;
            return result;
        }
    }

    /// <summary>
    /// Gets the maximum visible length of a string that can be represented by the data field,
    /// as specified.
    /// </summary>
    /// <seealso cref="GetMaximumWidthInPixels"/>
    [Obsolete("In most cases, you want to use GetMaximumWidthInCharacters or GetMaximumWidthInPixels instead.")]
    public int? GetMaximumWidth()
    {
        return _maximumWidth;
    }

    /// <summary>
    /// Gets the maximum visible length of a string that can be represented by the data field,
    /// in pixels.
    /// </summary>
    /// <seealso cref="MaximumWidth"/>
    /// <seealso cref="GetMaximumWidthInCharacters"/>
    /// <seealso cref="PixelsPerCharacter"/>
    /// <remarks>If the maximum width was not specified, the method returns <see langword="null"/>.</remarks>
    public int? GetMaximumWidthInPixels()
    {
        if (!_maximumWidth.HasValue)
        {
            return null;
        }
        int maximumWidth = _maximumWidth.Value;
        // For example, 10 gives 70 pixels (10 * 7), and -85 gives 85 pixels. There is no overflow
        // check, so huge character counts can wrap.
        return (maximumWidth >= 0) ? maximumWidth*PixelsPerCharacter : -maximumWidth;
    }

    /// <summary>
    /// Gets the maximum visible length of a string that can be represented by the data field,
    /// in characters.
    /// </summary>
    /// <seealso cref="MaximumWidth"/>
    /// <seealso cref="GetMaximumWidthInPixels"/>
    /// <seealso cref="PixelsPerCharacter"/>
    public int? GetMaximumWidthInCharacters()
    {
        if (!_maximumWidth.HasValue)
        {
            return null;
        }
        int maximumWidth = _maximumWidth.Value;
        // The pixel form is truncated toward zero: -85 gives 12 characters (85 / 7), and -6 gives
        // 0.
        return (maximumWidth >= 0) ? maximumWidth : -maximumWidth/PixelsPerCharacter;
    }

    /// <summary>
    /// Gets the minimum visible length of a column
    /// that can be represented by the data field,
    /// as specified.
    /// </summary>
    /// <seealso cref="GetMinimumWidthInPixels"/>
    [Obsolete("In most cases, you want to use GetMinimumWidthInCharacters or GetMinimumWidthInPixels instead.")]
    public int? GetMinimumWidth()
    {
        return _minimumWidth;
    }

    /// <summary>
    /// Gets the minimum visible length of a column
    /// in characters,
    /// that can be represented by the data field,
    /// </summary>
    /// <seealso cref="GetMinimumWidthInCharacters"/>
    /// <seealso cref="GetMinimumWidthInPixels"/>
    /// <seealso cref="PixelsPerCharacter"/>
    public int? GetMinimumWidthInCharacters()
    {
        if (!_minimumWidth.HasValue)
        {
            return null;
        }
        int minimumWidth = _minimumWidth.Value;
        // Truncates the same way as the maximum width: -20 gives 2 characters.
        return (minimumWidth >= 0) ? minimumWidth : -minimumWidth/PixelsPerCharacter;
    }

    /// <summary>
    /// Gets the minimum visible length of a column
    /// in pixels,
    /// that can be represented by the data field,
    /// </summary>
    /// <returns>Minimum width in pixels, or <see langword="null"/> if not specified.</returns>
    /// <seealso cref="GetMinimumWidthInCharacters"/>
    /// <seealso cref="GetMinimumWidthInPixels"/>
    /// <seealso cref="PixelsPerCharacter"/>
    public int? GetMinimumWidthInPixels()
    {
        if (!_minimumWidth.HasValue)
        {
            return null;
        }
        int minimumWidth = _minimumWidth.Value;
        // For example, 4 gives 28 pixels, and -30 gives 30 pixels.
        return (minimumWidth >= 0) ? minimumWidth*PixelsPerCharacter : -minimumWidth;
    }

    /// <summary>
    /// base.Equals is Attribute's field-wise comparison, which runs before the explicit field
    /// checks.
    /// </summary>
    private bool Equals([NotNull] ColumnDisplayAttribute other)
    {
        // Nullable comparison: two unset widths count as equal, but an unset width never equals a
        // set one, including 0.
        return base.Equals(other) && Categorized == other.Categorized && _maximumWidth == other._maximumWidth &&
            _minimumWidth == other._minimumWidth && RefinementRank == other.RefinementRank &&
            _subRowOrder == other._subRowOrder && _subRowSpan == other._subRowSpan;
    }

}
