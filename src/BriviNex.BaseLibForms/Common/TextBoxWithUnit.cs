/*
 * Connects a Windows Forms text box to the shared unit logic of ControlWithUnit, converting its
 * text to a number in the control's time unit and back. Writes go through the ValueInControlUnit
 * setter, which formats the number with DecimalPlaces, remembers that string and clears any error.
 * ValueChanged compares the box's current text with that remembered string, so an edit by the user
 * is reported once and then becomes the new baseline.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Time;

namespace BriviNex.BaseLib.Forms.Common
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable, DisplayName("Text Box With Unit")]
    internal class TextBoxWithUnit : ControlWithUnit
    {
        [NotNull]
        private readonly TextBox _textBox;

        /// <summary>
        /// Memorized last value shown in the text box as a string.
        /// If a value is different than this memorized value, it means that it has changed.
        /// </summary>
        [CanBeNull]
        private string _lastValue;

        public TextBoxWithUnit([NotNull] TextBox textBox, TimeUnits timeUnit, [CanBeNull] Label label, [CanBeNull] Label label2,
            [CanBeNull] Control parent, [CanBeNull] ErrorProvider errorProvider,
            double lowestUnitsNumber, int decimalPlaces, bool isLabelHighlighted, bool isValueHighlighted)
            : base(Check.PassThroughNonNull(textBox, nameof(textBox)), timeUnit, label, label2,
                textBox, parent, errorProvider,
                lowestUnitsNumber, decimalPlaces, isLabelHighlighted, isValueHighlighted)
        {
            _textBox = textBox;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [MustUseReturnValue]
        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture,
                Active ? Resource1.TextBoxWithUnit_ActiveToString_TextFormat : Resource1.TextBoxWithUnit_InactiveToString_TextFormat,
                TimeUnit, DecimalPlaces);
        }

        /// <summary>
        /// Values pass through unchanged, with no rounding or clamping here.
        /// </summary>
        protected override double TrimValue(double value)
        {
            return value;
        }

        protected override double ValueInControlUnit
        {
            get
            {
                // Null or empty text reads as zero instead of failing to parse, but other
                // non-numeric text still makes double.Parse throw.
                if (String.IsNullOrEmpty(_textBox.Text))
                    return 0;
                return double.Parse(_textBox.Text, CultureInfo.CurrentCulture);
            }
            set
            {
                string textValue = value.ToString(TimeUnitFormatConverter.GetFormat(DecimalPlaces, '#', '0'), CultureInfo.CurrentCulture);
                // This is stored before CanSetTextValue is checked. If the write is refused, the
                // box keeps its old text, and the next ValueChanged call sees a difference and
                // reports a change.
                _lastValue = textValue;
                if (CanSetTextValue(textValue))
                    _textBox.Text = textValue;
                // Setting a value in code always clears any error shown for this control.
                SetError(null);
            }
        }

        internal override bool ValueChanged()
        {
            if (!Active)
                return false;
            if (!ValueEnabled)
                return false;
            // This is a plain string comparison, so "1.0" against a remembered "1" counts as a
            // change.
            if (_lastValue == _textBox.Text)
                return false;
            _lastValue = _textBox.Text;
            return true;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
