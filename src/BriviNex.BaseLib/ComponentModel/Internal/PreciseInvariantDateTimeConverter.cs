using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
/// <summary>
/// Enables dependency injection of date-time conversion, using invariant culture.
/// </summary>
/// <remarks>
/// <para>
/// This converter converts the date-time to a string with millisecond precision. It derives from InvariantDateTimeConverter,
/// and only overrides ConvertDateTimeToString.
/// </para>
/// </remarks>
[ComVisibleAttribute(false)]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class PreciseInvariantDateTimeConverter : InvariantDateTimeConverter
{
    /// <summary>
    /// The passed culture is ignored. The pattern is fixed, 24-hour, with three fractional digits,
    /// so ticks below a millisecond and the DateTimeKind are not kept. Parsing stays with the
    /// inherited invariant converter.
    /// </summary>
    protected override string ConvertDateTimeToString(ITypeDescriptorContext typeDescriptorContext, CultureInfo cultureInfo, DateTime dateTime)
    {
        // MinValue gives an empty string, which the inherited parser reads back as MinValue, so it
        // round-trips.
        if (dateTime == DateTime.MinValue)
        {
            return string.Empty;
        }
        else
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
    }
}
}
