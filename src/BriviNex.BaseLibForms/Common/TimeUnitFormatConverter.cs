using System;
using System.ComponentModel;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Time;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Time unit format converter.
    /// </summary>
    [Designable]
    [DisplayName("Time Unit Format Converter")]
    internal class TimeUnitFormatConverter : IFormatValueConverter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TimeUnitFormatConverter(TimeUnits timeUnit, [NotNull][Localizable(true)]string name, int ratio, int decimalPlaces)
        {
            // Values are stored without checks. Ratio is later used as a divisor, so a zero Ratio
            // turns every displayed value into infinity or NaN.
            this.TimeUnit = timeUnit;
            this.Name = name;
            this.Ratio = ratio;
            this.DecimalPlaces = decimalPlaces;
        }

        /// <summary>
        /// Creates a value format usable by the <see cref="double.ToString(string)"/> method.
        /// </summary>
        /// <param name="decimalPlaces">Number of decimal places to display.</param>
        /// <param name="invalidDigit">Character used to display decimal places which is out of the value precision.</param>
        /// <param name="validDigit">Character used to display decimal places which is inside the value precision.</param>
        /// <returns>Value format.</returns>
        [NotNull]
        public static string GetFormat(int decimalPlaces, char invalidDigit, char validDigit)
        {
            // An empty format makes double.ToString fall back to general formatting, so a negative
            // count shows every significant digit.
            if (decimalPlaces < 0)
                return "";

            // GetFormat(2, '#', '0') gives "0.##": at least one integer digit and at most two
            // decimals, with trailing zeros dropped. 1.256 shows "1.26" and 3 shows "3". With zero
            // places the result is "0", which rounds to a whole number.
            return validDigit + (decimalPlaces <= 0 ? "" : "." + new string(invalidDigit, decimalPlaces));
        }

        /// <summary>
        /// Specifies number of decimal places to display.
        /// </summary>
        [DisplayName("Decimal Places")]
        [Description("Specifies number of decimal places to display.")]
        [DefaultValue(0)]
        public int DecimalPlaces { get; }

        /// <summary>
        /// Specifies name to display.
        /// </summary>
        [NotNull]
        [DisplayName("Name")]
        [Description("Specifies name to display.")]
        [DefaultValue("")]
        [Localizable(true)]
        public string Name { get; }

        /// <summary>
        /// Specifies ration.
        /// </summary>
        [DisplayName("Ratio")]
        [Description("Specifies ration.")]
        [DefaultValue(1)]
        public int Ratio { get; }

        /// <summary>
        /// Specifies time unit for this converter.
        /// </summary>
        [DisplayName("Time Unit")]
        [Description("Specifies time unit for this converter.")]
        [DefaultValue(TimeUnits.None)]
        public TimeUnits TimeUnit { get; }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// True if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        [MustUseReturnValue]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a base instance.
            if (GetType() != obj.GetType())
                return false;

            var other = (TimeUnitFormatConverter) obj;
            // Resolves to the private typed overload below, which compares the fields.
            return Equals(other);
        }

        /// <summary>
        /// Serves as the default hash function.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyMemberInGetHashCode
            return (Name.GetHashCode()*397 ^ TimeUnit.GetHashCode())*397 ^ Ratio.GetHashCode();
            // ReSharper restore NonReadonlyMemberInGetHashCode
        }

        /// <summary>
        /// Returns the textual representation of the object.
        /// </summary>
        [MustUseReturnValue]
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Attempts to convert a text to a typed value.
        /// </summary>
        public Exception TryConvertFromText(string text, CultureInfo culture, out object value)
        {
            // Parses with the current culture; the culture argument plays no part.
            var e = ConvertUtilities.TryToDouble(text, CultureInfo.CurrentCulture, out var doubleValue);
            if (e != null)
            {
                value = null;
                return e;
            }
            // The text is in this converter's unit, and multiplying by Ratio gives the stored
            // value: with Ratio 60, "2" becomes 120.0. This is the inverse of the division in
            // TryConvertToText.
            value = doubleValue*this.Ratio;
            return null;
        }

        /// <summary>
        /// Attempts to typed value to a text.
        /// </summary>
        public Exception TryConvertToText(object value, CultureInfo culture, out string text)
        {
            // Only a boxed double is accepted. An int or float fails with InvalidCastException.
            if (value is double)
            {
                var doubleValue = (double) value;
                // With value 90, Ratio 60 and DecimalPlaces 1, this gives 1.5 formatted as "0.#",
                // which is "1.5".
                text = (doubleValue/this.Ratio).ToString(GetFormat(this.DecimalPlaces, '#', '0'), CultureInfo.CurrentCulture);
                return null;
            }
            else
            {
                text = null;
                return new InvalidCastException();
            }
        }

        // ReSharper disable SuggestBaseTypeForParameter
        private bool Equals([NotNull] TimeUnitFormatConverter other)
        {
            // DecimalPlaces is left out here, as in GetHashCode, so converters that differ only in
            // decimal places are equal. Name is compared ordinally.
            return string.Equals(this.Name, other.Name) && Equals(this.TimeUnit, other.TimeUnit) && Equals(this.Ratio, other.Ratio);
        }
        // ReSharper restore SuggestBaseTypeForParameter
    }
}
