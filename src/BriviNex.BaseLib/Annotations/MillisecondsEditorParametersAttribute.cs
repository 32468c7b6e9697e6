using BriviNex.BaseLib.Time;

namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Specifies how a property that holds a number of milliseconds is presented in its editor: the time units that the
/// editor shows, the limits of the value, the decimal places of the last unit, and an optional value that stands for
/// "disabled" (such as an infinite timeout).
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
[ComVisible(false)]
public sealed class MillisecondsEditorParametersAttribute : Attribute
{
	/// <summary>
	/// Constructor, with no disabled value.
	/// </summary>
	/// <param name="upDownsToDisplay">The time units that have up-down controls.</param>
	/// <param name="textBoxesToDisplay">The time units that have text boxes.</param>
	/// <param name="minValue">The lowest value allowed, in milliseconds.</param>
	/// <param name="maxValue">The highest value allowed, in milliseconds.</param>
	/// <param name="lastUnitDecimalPlaces">The number of decimal places shown for the last unit.</param>
	public MillisecondsEditorParametersAttribute(TimeUnitsCombination upDownsToDisplay, TimeUnits textBoxesToDisplay,
		double minValue, double maxValue, int lastUnitDecimalPlaces)
	{
		UpDownsToDisplay = upDownsToDisplay;
		TextBoxesToDisplay = textBoxesToDisplay;
		MinValue = minValue;
		MaxValue = maxValue;
		LastUnitDecimalPlaces = lastUnitDecimalPlaces;
	}

	/// <summary>
	/// Constructor, with a value that stands for "disabled".
	/// </summary>
	/// <param name="upDownsToDisplay">The time units that have up-down controls.</param>
	/// <param name="textBoxesToDisplay">The time units that have text boxes.</param>
	/// <param name="minValue">The lowest value allowed, in milliseconds.</param>
	/// <param name="maxValue">The highest value allowed, in milliseconds.</param>
	/// <param name="lastUnitDecimalPlaces">The number of decimal places shown for the last unit.</param>
	/// <param name="disabledValue">The value that stands for "disabled".</param>
	public MillisecondsEditorParametersAttribute(TimeUnitsCombination upDownsToDisplay, TimeUnits textBoxesToDisplay,
		double minValue, double maxValue, int lastUnitDecimalPlaces, double disabledValue)
		: this(upDownsToDisplay, textBoxesToDisplay, minValue, maxValue, lastUnitDecimalPlaces)
	{
		AllowDisabling = true;
		DisabledValue = disabledValue;
	}

	/// <summary>
	/// The time units that have up-down controls.
	/// </summary>
	public TimeUnitsCombination UpDownsToDisplay { get; }

	/// <summary>
	/// The time units that have text boxes.
	/// </summary>
	public TimeUnits TextBoxesToDisplay { get; }

	/// <summary>
	/// The lowest value allowed, in milliseconds.
	/// </summary>
	public double MinValue { get; }

	/// <summary>
	/// The highest value allowed, in milliseconds.
	/// </summary>
	public double MaxValue { get; }

	/// <summary>
	/// The number of decimal places shown for the last unit.
	/// </summary>
	public int LastUnitDecimalPlaces { get; }

	/// <summary>
	/// Whether the value can be "disabled" (set to <see cref="DisabledValue"/>).
	/// </summary>
	public bool AllowDisabling { get; }

	/// <summary>
	/// The value that stands for "disabled"; meaningful only when <see cref="AllowDisabling"/> is true.
	/// </summary>
	public double DisabledValue { get; }

	/// <summary>
	/// Finds the attribute among the attributes of a property.
	/// </summary>
	/// <param name="propertyDescriptor">The property.</param>
	/// <returns>The attribute, or <c>null</c> when the property has none.</returns>
	[CanBeNull]
	public static MillisecondsEditorParametersAttribute FindMillisecondsEditorParametersAttribute(
		[NotNull] PropertyDescriptor propertyDescriptor)
	{
		Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));
		return propertyDescriptor.Attributes[typeof(MillisecondsEditorParametersAttribute)] as MillisecondsEditorParametersAttribute;
	}
}
