using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;

// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Provides a type converter to convert AENodeDescriptor objects to and from various other representations.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class AENodeDescriptorConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Converts the given value to the type of the this converter, using the specified context and culture
        /// information.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"/> to use as the current culture.</param>
        /// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
        /// <returns>
        /// An <see cref="T:System.Object"/> that represents the converted value.
        /// </returns>
        /// <exception cref="T:System.NotSupportedException">
        /// Thrown when the
        /// <see cref="T:System.ComponentModel.TypeConverter"/> cannot perform the
        /// conversion.
        /// </exception>
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // The as-cast yields null for non-string values, and those fall through to the base
            // converter.
            string s = value as string;
            // An empty string produces a default AENodeDescriptor instead of failing in the base
            // converter.
            if (s != null && s.Length == 0)
                return new AENodeDescriptor();

            // Every other value, including null and non-empty strings, uses
            // ExpandableObjectConverter's handling, which may throw NotSupportedException.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
