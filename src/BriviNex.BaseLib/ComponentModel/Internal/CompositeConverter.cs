using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
/// <summary>
/// Represents a type converter that tries converting using multiple type converters.
/// </summary>
/// <remarks>
/// <para>
/// The main purpose of this type converter is establishing additional conversions from string,
/// without losing the original possibilities provided by the main converter used. The conversion
/// from string is needed e.g. for serialization.
/// </para>
/// </remarks>
[ComVisibleAttribute(false)]
public class CompositeConverter : TypeConverter
{
    /// <summary>
    /// These are tried in enumeration order for conversions from a value. The sequence is
    /// enumerated again on every call, so a lazy sequence is re-evaluated each time.
    /// </summary>
    [NotNull]
    private readonly IEnumerable<TypeConverter> _converters;

    /// <summary>
    /// Handles every conversion to another type, and conversions from a value that no other converter handles.
    /// </summary>
    [NotNull]
    private readonly TypeConverter _innerConverter;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerConverter"></param>
    /// <param name="converters"></param>
    public CompositeConverter([NotNull] TypeConverter innerConverter, [NotNull] IEnumerable<TypeConverter> converters)
    {
        Always.RequiresNotNull(innerConverter, nameof(innerConverter));
        Always.RequiresNotNull(converters, nameof(converters));

        this._innerConverter = innerConverter;
        this._converters = converters;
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

        return this._innerConverter.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>
    /// Determines whether this converter can convert an object to the given destination type, using the specified context.
    /// </summary>
    /// <param name="context">An System.ComponentModel.ITypeDescriptorContext that provides a format context.</param>
    /// <param name="destinationType">A System.Type that represents the type you want to convert to.</param>
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        Always.RequiresNotNull(destinationType, nameof(destinationType));

        return this._innerConverter.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Gets a value indicating whether this converter can convert from the specified source type.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="sourceType"></param>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
        Always.RequiresNotNull(sourceType, nameof(sourceType));

        // Returns true as soon as any extra converter accepts the source. Otherwise the inner
        // converter is asked.
        foreach (TypeConverter converter in this._converters)
            if (converter.CanConvertFrom(context, sourceType))
                return true;

        return this._innerConverter.CanConvertFrom(context, sourceType);
    }

    /// <summary>
    /// Converts the given object to the type of this converter, using the specified context and culture information.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="culture"></param>
    /// <param name="value"></param>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // The first converter that returns without throwing wins, even if its result is null. Any
        // exception just moves on to the next converter.
        foreach (TypeConverter converter in this._converters)
        {
            // The converter may fail for values it is not responsible for.

            object resultingValue = null;
            bool hasException = false;
            try
            {
                resultingValue = converter.ConvertFrom(context, culture, value);
            }
            catch (Exception)
            {
                hasException = true;
            }
            if (!hasException)
                return resultingValue;
        }

        // Reached when the list is empty or every converter threw. The inner converter handles
        // the value then.
        return this._innerConverter.ConvertFrom(context, culture, value);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
}
