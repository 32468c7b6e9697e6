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
/// Enables dependency injection of date-time conversion.
/// </summary>
[ComVisibleAttribute(false)]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class CommonDateTimeConverter : DateTimeConverter
{
    /// <summary>
    /// Converts the given object to the type of this converter, using the specified context and culture information.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="culture"></param>
    /// <param name="value"></param>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // Both are required here, although the base DateTimeConverter accepts null for either.
        Always.RequiresNotNull(context, nameof(context));
        Always.RequiresNotNull(culture, nameof(culture));

        // Strings go through the virtual hook so derived converters can change parsing; any other
        // source uses the base conversion.
        string stringValue = value as string;
        if (stringValue != null)
            return ConvertDateTimeFromString(context, culture, stringValue);

        return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// Converts the given value to the specified type, using the specified context and culture information.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="culture"></param>
    /// <param name="value"></param>
    /// <param name="destinationType"></param>
    public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
        [CanBeNull] object value, Type destinationType)
    {
        Always.RequiresNotNull(destinationType, nameof(destinationType));

        // Only a boxed DateTime going to string uses the overridable hook; every other pair uses
        // the base conversion.
        if (destinationType == typeof(string) && value is DateTime)
        {
            DateTime dateTime = (DateTime)value;
            return ConvertDateTimeToString(context, culture, dateTime);
        }
        return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>
    /// Converts the given object to <see cref="DateTime"/>, using the specified context and culture information.
    /// </summary>
    /// <param name="typeDescriptorContext"></param>
    /// <param name="cultureInfo"></param>
    /// <param name="stringValue"></param>
    protected virtual DateTime ConvertDateTimeFromString([NotNull] ITypeDescriptorContext typeDescriptorContext,
        [NotNull] CultureInfo cultureInfo, [NotNull] string stringValue)
    {
        Always.RequiresNotNull(typeDescriptorContext, nameof(typeDescriptorContext));
        Always.RequiresNotNull(cultureInfo, nameof(cultureInfo));
        Always.RequiresNotNull(stringValue, nameof(stringValue));

        // The base parser returns DateTime.MinValue for an empty or whitespace string, so empty
        // text becomes MinValue rather than an error.
        return (DateTime)base.ConvertFrom(typeDescriptorContext, cultureInfo, stringValue);
    }

    /// <summary>
    /// Converts given <see cref="DateTime"/> value to <see cref="String"/>, using the specified context and culture information.
    /// </summary>
    /// <param name="typeDescriptorContext"></param>
    /// <param name="cultureInfo"></param>
    /// <param name="dateTime"></param>
    [NotNull]
    protected virtual string ConvertDateTimeToString([CanBeNull] ITypeDescriptorContext typeDescriptorContext,
        [CanBeNull] CultureInfo cultureInfo, DateTime dateTime)
    {
        // The base formatter returns an empty string for DateTime.MinValue, which the parser turns
        // back into MinValue.
        return (string)base.ConvertTo(typeDescriptorContext, cultureInfo, dateTime, typeof(string));
    }
}
}
