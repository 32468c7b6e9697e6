using System;
using System.Globalization;
using System.Text.RegularExpressions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Implementation;

// ReSharper disable PartialTypeWithSinglePart

namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// Type converter that parses index range list text, optionally wrapped in square brackets,
    /// into a UAIndexRangeList.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class UAIndexRangeListConverter : System.ComponentModel.ExpandableObjectConverter
    {
        #region Overrides of TypeConverter

        /// <summary>
        /// Overrides the CanConvertFrom method of TypeConverter.
        /// The ITypeDescriptorContext interface provides the context for the
        /// conversion. Typically, this interface is used at design time to
        /// provide information about the design-time container.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="sourceType">Source type.</param>
        /// <returns>
        /// True if the converter can convert from the source to the specified destination type.
        /// False otherwise.
        /// </returns>
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext? context, Type sourceType)
        {
            // Strings are accepted whatever the base converter says, so property editors allow
            // typing a range list.
            if (sourceType == typeof(string)) return true;
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Overrides the ConvertFrom method of TypeConverter.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="culture"><see cref="CultureInfo"/> in case culture related conversions are needed.</param>
        /// <param name="value">Object to convert.</param>
        /// <returns>Converted object.</returns>
        public override object? ConvertFrom(System.ComponentModel.ITypeDescriptorContext? context, CultureInfo? culture, object? value)
        {
            // Whitespace is stripped before the bracket test, so " [1:2, 3] " becomes "1:2,3" and
            // is parsed unbracketed.
            var stringValue = value as string;
            if (stringValue != null)
            {
                // Remove any white spaces.
                stringValue = Regex.Replace(stringValue, @"\s+", "");

                // Probably we still need to remove the brackets.
                if (stringValue.StartsWith("[", StringComparison.Ordinal) &&
                    stringValue.EndsWith("]", StringComparison.Ordinal)) stringValue = stringValue.Mid(1, stringValue.Length - 2);

                // Bracket removal needs both ends; "[1:2" keeps its bracket and is passed to Parse
                // unchanged.
                return UAIndexRangeList.Parse(stringValue);
            }

            return base.ConvertFrom(context, culture, value);
        }

        #endregion
    }
}
