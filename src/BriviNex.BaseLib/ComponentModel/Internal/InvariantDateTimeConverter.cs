using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
/// <summary>
/// Enables dependency injection of date-time conversion, using invariant culture.
/// </summary>
[ComVisibleAttribute(false)]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class InvariantDateTimeConverter : CommonDateTimeConverter
{
    /// <summary>
    /// Converts the given object to the type of this converter, using the specified context and culture information.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="culture"></param>
    /// <param name="value"></param>
    /// <remarks>
    /// <para>
    /// The invariant culture is always used, regardless of the culture passed.
    /// </para>
    /// </remarks>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // The culture argument is ignored, so the same text parses to the same DateTime on every
        // machine. The inherited checks still require a non-null context.
        return base.ConvertFrom(context, CultureInfo.InvariantCulture, value);
    }

    /// <summary>
    /// Converts the given value to the specified type, using the specified context and culture information.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="culture"></param>
    /// <param name="value"></param>
    /// <param name="destinationType"></param>
    /// <remarks>
    /// <para>
    /// The invariant culture is always used.
    /// </para>
    /// </remarks>
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, [CanBeNull] object value, Type destinationType)
    {
        Always.RequiresNotNull(destinationType, nameof(destinationType));

        // Formatting also ignores the passed culture. A DateTime going to string reaches
        // ConvertDateTimeToString with the invariant culture.
        return base.ConvertTo(context, CultureInfo.InvariantCulture, value, destinationType);
    }
}
}
