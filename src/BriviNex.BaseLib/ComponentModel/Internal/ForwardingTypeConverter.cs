/*
 * Wraps another TypeConverter and hands each overridden call to it with the same arguments, so a
 * derived converter can override only the members it changes and inherit plain forwarding for the
 * rest. Arguments are checked inline through the Always.PassThrough helpers as they are passed on,
 * so the check and the call form one expression. The wrapped converter is fixed in the constructor
 * and is the class's only state, shared by all calls.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
/// <summary>
/// Represents a type converter that simply forwards its calls to the inner converter.
/// </summary>
[ComVisibleAttribute(false)]
public class ForwardingTypeConverter : TypeConverter
{
    /// <summary>
    /// Target of every forwarded call; readonly, so it cannot be replaced after construction.
    /// </summary>
    [NotNull]
    private readonly TypeConverter _innerTypeConverter;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerTypeConverter"></param>
    public ForwardingTypeConverter([NotNull] TypeConverter innerTypeConverter)
    {
        // Rejecting null here lets every forwarding member use the field without its own null
        // check.
        Always.RequiresNotNull(innerTypeConverter, nameof(innerTypeConverter));

        this._innerTypeConverter = innerTypeConverter;
    }

    public override bool CanConvertFrom([CanBeNull] ITypeDescriptorContext context, Type sourceType)
    {
        // Only sourceType is required; context may be null and is passed on as given.
        return this._innerTypeConverter.CanConvertFrom(context, Always.PassThroughNonNull(sourceType, nameof(sourceType)));
    }

    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        return this._innerTypeConverter.CanConvertTo(context, Always.PassThroughNonNull(destinationType, nameof(destinationType)));
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // Context and culture may be null here, as TypeConverter normally allows;
        // CreateInstance, the standard-value members and IsValid still require a non-null context.
        return this._innerTypeConverter.ConvertFrom(context,
            culture, value);
    }

    public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
        [CanBeNull] object value, Type destinationType)
    {
        return this._innerTypeConverter.ConvertTo(context, culture, value, Always.PassThroughNonNull(destinationType, nameof(destinationType)));
    }

    /// <summary>
    /// Both arguments are required, although the dictionary's entries may hold null values.
    /// </summary>
    public override object CreateInstance(ITypeDescriptorContext context, [ItemCanBeNull] IDictionary propertyValues)
    {
        return this._innerTypeConverter.CreateInstance(Always.PassThroughNonNull(context, nameof(context)),
            Always.PassThroughNonNull(propertyValues, nameof(propertyValues)));
    }

    public override bool GetCreateInstanceSupported([NotNull] ITypeDescriptorContext context)
    {
        return this._innerTypeConverter.GetCreateInstanceSupported(Always.PassThroughNonNull(context, nameof(context)));
    }

    /// <summary>
    /// The value is required, and the attributes array is checked with the helper also used for
    /// item checks, matching its ItemNotNull annotation.
    /// </summary>
    [ItemNotNull]
    public override PropertyDescriptorCollection GetProperties([CanBeNull] ITypeDescriptorContext context, object value, [ItemNotNull] Attribute[] attributes)
    {
        return this._innerTypeConverter.GetProperties(context, Always.PassThroughNonNull(value, nameof(value)),
            Always.PassThroughAllNonNull(attributes, nameof(attributes)));
    }

    /// <summary>
    /// Unlike the standard-value members below, this one passes a null context through unchecked.
    /// </summary>
    public override bool GetPropertiesSupported([CanBeNull] ITypeDescriptorContext context)
    {
        return this._innerTypeConverter.GetPropertiesSupported(context);
    }

    [ItemNotNull]
    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
        return this._innerTypeConverter.GetStandardValues(Always.PassThroughNonNull(context, nameof(context)));
    }

    public override bool GetStandardValuesExclusive([NotNull] ITypeDescriptorContext context)
    {
        return this._innerTypeConverter.GetStandardValuesExclusive(Always.PassThroughNonNull(context, nameof(context)));
    }

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
        return this._innerTypeConverter.GetStandardValuesSupported(Always.PassThroughNonNull(context, nameof(context)));
    }

    /// <summary>
    /// Both the context and the value must be non-null before the inner converter is asked.
    /// </summary>
    public override bool IsValid(ITypeDescriptorContext context, object value)
    {
        return this._innerTypeConverter.IsValid(Always.PassThroughNonNull(context, nameof(context)), Always.PassThroughNonNull(value, nameof(value)));
    }
}
}
