using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using System.Text.RegularExpressions;

namespace BriviNex.EasyOpc.UA.Internal
{
    /// <summary>
    /// Conversion utilities for the <see cref="UAIndexRangeList" /> type.
    /// </summary>
    [ComVisible(false), Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UAIndexRangeListConverter: ExpandableObjectConverter
    {
        /// <summary>
        /// Determines whether an object of a specified type can be converted to <see cref="UAIndexRangeList" />.
        /// </summary>
        /// <param name="context">The descriptor context.</param>
        /// <param name="sourceType">The source type.</param>
        /// <returns>True if an object of a specified type can be converted to <see cref="UAIndexRangeList" />;
        /// otherwise, false.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            sourceType.RequiresNotNull(nameof(sourceType));

            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts an object to <see cref="UAIndexRangeList" />.
        /// </summary>
        /// <param name="context">The descriptor context.</param>
        /// <param name="culture">The culture info.</param>
        /// <param name="value">The value to be converted.</param>
        /// <returns>A <see cref="UAIndexRangeList" /> object.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string valueString)
            {
                // All whitespace is removed before parsing, so " [1, 2:3] " becomes "[1,2:3]".
                valueString = Regex.Replace(valueString, @"\s+", "");
                if (valueString.StartsWith("[", StringComparison.Ordinal) &&
                    valueString.EndsWith("]", StringComparison.Ordinal))
                {
                    // The brackets are stripped only when both are present, so "[1,2:3]" is parsed
                    // as "1,2:3"; a string with just one bracket keeps it.
                    valueString = valueString.Mid(1, valueString.Length - 2);
                }

                return UAIndexRangeList.Parse(valueString);
            }

            // Non-string input falls back to the base converter, which may throw if it cannot
            // convert the value.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
