using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
/// <summary>
/// Represents a type converter that converts any value to <see cref="string" /> using default method.
/// </summary>
/// <remarks>
/// <para>
/// When this converter is used to populate <see cref="PropertyGrid" /> control, using this type converter
/// screens <see cref="PropertyGrid" /> from the (sometimes erroneous) ability of the enumeration text convertor
/// to return '(none)', thus to return non-empty string always.
/// </para>
/// </remarks>
[ComVisibleAttribute(false)]
public class RevertToDefaultConvertToStringTypeConverter : ForwardingTypeConverter
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public RevertToDefaultConvertToStringTypeConverter([NotNull] TypeConverter innerTypeConverter)
        : base(Always.PassThroughNonNull(innerTypeConverter, nameof(innerTypeConverter)))
    {
    }

    /// <summary>
    /// Converts the given value object to the specified type, using the specified context and culture information.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="culture"></param>
    /// <param name="value"></param>
    /// <param name="destinationType"></param>
    public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
        [CanBeNull] object value, Type destinationType)
    {
        Always.RequiresNotNull(destinationType, nameof(destinationType));

        // Only string output is handled here; every other destination type goes to the inner
        // converter.
        if (destinationType == typeof(string))
        {
            if (value == null)
                return String.Empty; // Let the serializer write nothing
            // IFormattable is used only when the culture is the very same instance as the current
            // culture; an equal but separate instance does not match. In every other case,
            // including null, plain ToString runs, which formats IFormattable values with the
            // current culture.
            if (culture != null)
                if (ReferenceEquals(culture, CultureInfo.CurrentCulture))
                {
                    IFormattable formattableValue = value as IFormattable;
                    if (formattableValue != null)
                        return formattableValue.ToString(null, culture);
                }

            // The inner converter is bypassed for string output, so enum values show their
            // ToString text instead of the inner converter's '(none)'.
            return value.ToString();
        }
        return base.ConvertTo(context, culture, value, destinationType);
    }
}
}
