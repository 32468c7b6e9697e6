/*
 * Wraps a plain TextBox as one unit field. The text is parsed and written as a double in the
 * current culture, and the base class's converted value is shown without any trimming or wrapping.
 * Text written by code becomes the change baseline, so only later edits count as changes.
 */
namespace BriviNex.BaseLib.Forms.Common
{
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;


[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
class TextBoxWithUnit : ControlWithUnit
{
    [NotNull]
    private readonly TextBox _textBox;


    /// <summary>
    /// The last text written by code or already reported by ValueChanged.
    /// </summary>
    [CanBeNull]
    private string _lastValue;


    public TextBoxWithUnit([NotNull] TextBox textBox, TimeUnits timeUnit, [CanBeNull] Label label,
        [CanBeNull] Control parent, [CanBeNull] ErrorProvider errorProvider, double lowestUnitsNumber, int decimalPlaces,
        bool isLabelHighlighted, bool isValueHighlighted)
        : base(
            textBox, timeUnit, label, textBox, parent, errorProvider, lowestUnitsNumber, decimalPlaces,
            isLabelHighlighted,
            isValueHighlighted)
    {
        ContractUtils.RequiresNotNull(textBox, nameof(textBox));
        _textBox = textBox;
    }


    public override string ToString()
    {
        return string.Format(CultureInfo.CurrentCulture,
            Active ? Resource1.TextBoxWithUnit_ActiveToString_TextFormat : Resource1.TextBoxWithUnit_InactiveToString_TextFormat,
            TimeUnit, DecimalPlaces);
    }

    protected override double TrimValue(double value)
    {
        // Values pass through unchanged, so fractions and values larger than any higher unit are
        // shown as computed.
        return value;
    }

    protected override double ValueInControlUnit
    {
        get
        {
            double parsedValue;
            // Text that cannot be parsed, including empty text, reads as 0.
            return double.TryParse(_textBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out parsedValue)
                ? parsedValue
                : 0;
        }
        set
        {
            string convertedValue = value.ToString(GetFormat('#', '0'), CultureInfo.CurrentCulture);


            // The written text becomes the change baseline, so ValueChanged does not report this
            // assignment.
            _lastValue = convertedValue;
            _textBox.Text = convertedValue;
            SetError(null);
        }
    }

    internal override bool ValueChanged()
    {
        if (!Active)
        {
            return false;
        }

        if (!ValueEnabled)
        {
            return false;
        }
        // The comparison is on the exact text, so a reformatted number that has the same value
        // still counts as a change.
        if (_lastValue == _textBox.Text)
        {
            return false;
        }
        _lastValue = _textBox.Text;
        return true;
    }


    [NotNull]
    private string GetFormat(char invalidDigit, char validDigit)
    {
        ContractUtils.EnsuresNotNullResult<string>();


        string format = string.Empty;
        // Adds one '#' fewer than LowestUnitsNumber. For example, a factor of 3 gives "##", and 1
        // gives none. A decimal part follows only when DecimalPlaces is above 0.
        for (int number = 0; number < LowestUnitsNumber - 1; number++)
        {
            format += invalidDigit;
        }
        if (DecimalPlaces > 0)
        {
            format += '.';
            for (int number = 0; number < DecimalPlaces - 1; number++)
            {
                format += '0';
            }
            format += validDigit;
        }
        return format;
    }


    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_textBox != null);
    }
}
}
