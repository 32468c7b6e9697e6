/*
 * Wraps another PropertyDescriptor bound to one fixed component and forwards most members to it.
 * It changes how the property reads its value and reports its type, read-only state, converter and
 * editor. Reads go through a private helper that catches any exception from the wrapped getter,
 * returns the exception text as the value and records the failure in a flag that later makes
 * IsReadOnly true. PropertyType reports the runtime type of the current value, and the Converter
 * getter uses it to choose between hex, composite, expandable and multiline converters.
 * Parameterless members act on the stored component, or on a new empty object when none was given.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using Contracts=System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;


namespace BriviNex.BaseLib.Forms.Common
{

[ComVisible(false)]
public class ReadOnlyPropertyDescriptor : PropertyDescriptor, IBasePropertyType
{

[NotNull] private readonly PropertyDescriptor _originalPropertyDescriptor;
/// <summary>
/// May be null; every member that needs a component then passes a new empty object instead.
/// </summary>
[CanBeNull] private readonly object _component;

private readonly bool _isReadOnly;
/// <summary>
/// Set on every read of the wrapped value, so it reflects only the most recent GetValue or
/// PropertyType call; IsReadOnly depends on it.
/// </summary>
private bool _wasGetValueError;

/// <summary>
/// When true, Converter replaces an exact Int32Converter with Int32HexConverter, including inside
/// the composite converters.
/// </summary>
private readonly bool _int32AsHex;

/// <summary>
/// Copies the wrapped descriptor's attributes into the base descriptor. isReadOnly can only add to
/// the wrapped descriptor's read-only state, never lift it.
/// </summary>
public ReadOnlyPropertyDescriptor([NotNull] PropertyDescriptor originalPropertyDescriptor, [CanBeNull] object component,
bool isReadOnly, bool int32AsHex)
:
base(originalPropertyDescriptor, originalPropertyDescriptor.GetAttributes())
{
    // Preconditions
    ContractUtils.RequiresNotNull(originalPropertyDescriptor, "originalPropertyDescriptor");

    _originalPropertyDescriptor = originalPropertyDescriptor;
    _component = component;
    _isReadOnly = isReadOnly;
    _int32AsHex = int32AsHex;
}

[CanBeNull]
public object PropertyValue
{
    get { return GetValue(_component ?? new object()); }
    set { SetValue(_component ?? new object(), value); }
}

public Type BasePropertyType
{
    get
    {
        // Follows a chain of wrapped descriptors to the innermost declared type; unlike
        // PropertyType, it never looks at the current value.
        IBasePropertyType basePropertyType = _originalPropertyDescriptor as IBasePropertyType;
        if (basePropertyType != null)
            return basePropertyType.BasePropertyType;
        return _originalPropertyDescriptor.PropertyType;
    }
}

public bool IsUIReadOnly
{
    // The multiline editor takes its ReadOnly setting from this even when IsReadOnly reports
    // false.
    get { return _isReadOnly || _originalPropertyDescriptor.IsReadOnly; }
}

/// <summary>
/// Reports whether a reset happened, checking CanResetValue first against the same component.
/// </summary>
public bool ResetValue()
{
    if (CanResetValue(_component ?? new object()))
    {
        ResetValue(_component ?? new object());
        return true;
    }
    return false;
}


[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
public override bool CanResetValue(object component)
{
    return _originalPropertyDescriptor.CanResetValue(component);
}

[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
public override object GetValue(object component)
{
    // Never throws for a failing getter: the exception text comes back as the value instead.
    return OriginalPropertyDescriptorGetValue(component);
}

[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
public override void ResetValue(object component)
{
    _originalPropertyDescriptor.ResetValue(component);
}

[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
[SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
public override void SetValue(object component, [CanBeNull] object value)
{
    _originalPropertyDescriptor.SetValue(component, value);
}

[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
[SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
public override bool ShouldSerializeValue(object component)
{
    return _originalPropertyDescriptor.ShouldSerializeValue(component);
}

[CanBeNull]
public override Type ComponentType
{
    get { return _originalPropertyDescriptor.ComponentType; }
}

public override bool IsReadOnly
{
    get
    {
        // A failed read makes the property read-only, so the exception text shown as its value
        // cannot be passed back through SetValue.
        if (_wasGetValueError)
            return true;
        // The stack-trace case reports false here, while the editor it gets is built with ReadOnly
        // taken from IsUIReadOnly.
        if (UseMultilineViewer())
            return false;
        return IsUIReadOnly;
    }
}

[CanBeNull]
public override Type PropertyType
{
    get
    {
        // Reads the value on every access, so a property declared as object that holds an int
        // reports Int32. Each read also refreshes _wasGetValueError. Only a null value falls back
        // to the declared type.
        object currentValue = OriginalPropertyDescriptorGetValue(_component ?? new object());
        if (currentValue != null)
            return currentValue.GetType();
        return _originalPropertyDescriptor.PropertyType;
    }
}

[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
public override void AddValueChanged(object component, EventHandler handler)
{
    _originalPropertyDescriptor.AddValueChanged(component, handler);
}

public override AttributeCollection Attributes
{
    get
    {
        ContractUtils.EnsuresNotNullResult<AttributeCollection>();
        return default(AttributeCollection);
    }
}

public override string Category
{
    get { return _originalPropertyDescriptor.Category; }
}

[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
public override TypeConverter Converter
{
    get
    {
        // The checks below run in order and the first match wins. All of them compare exact
        // converter types, so subclasses of these converters pass through unchanged.
        var originalConverter = base.Converter;

        // Perform "expandable substitution"
        if (originalConverter != null && originalConverter.GetType() == typeof(TypeConverter) &&
            PropertyType != null)
        {
            // Only a converter of exactly the base TypeConverter type is swapped here, and only
            // for struct values and Exception values.
            if (PropertyType.IsStruct())
                return new ExpandableStructConverter();

            if (typeof(Exception).IsAssignableFrom(PropertyType))
                return new ExpandableObjectConverter();
        }

        if (UseMultilineViewer())
            return new MultilineTextViewerConverter();

        // Special for Int32 as Hex indication
        if (_int32AsHex &&
            // We want to handle only special cases where the converter used is the generic int converter
            originalConverter != null && originalConverter.GetType() == typeof(Int32Converter))
        {
            return new Int32HexConverter();
        }


        // Adjust the converter in case the property is base typed (e.g. object).
        if (originalConverter != null && originalConverter.GetType() == typeof(TypeConverter) &&
            PropertyType == typeof(object))
        {
            return new CompositeConverter(
                originalConverter,
                new TypeConverter[]
                    {
                    new ByteConverter(), new Int16Converter(), _int32AsHex ? (TypeConverter) new Int32HexConverter() : new Int32Converter(),
                    new Int64Converter(), new DecimalConverter(), new SingleConverter(), new DoubleConverter(),
                    new BooleanConverter(), new StringConverter()
                    }
                );
        }


        // A class-typed value other than string or object that still received a StringConverter
        // gets the expandable instance converter instead.
        if (originalConverter != null && originalConverter.GetType() == typeof(StringConverter) &&
            PropertyType != null && !typeof(string).IsAssignableFrom(PropertyType) &&
            PropertyType != typeof(object) && PropertyType.IsClass)
        {
            return new ExpandableInstanceObjectConverter();
        }


        // Replace the default converter when the original is base typed
        if (originalConverter != null && _originalPropertyDescriptor.PropertyType == typeof(object))
        {
            // Here the wrapped property is declared as object while the converter matches a
            // concrete type, for example Int32Converter for a boxed int. The composite gets the
            // same list as above.
            Type originalConverterType = originalConverter.GetType();
            if (originalConverterType == typeof(DoubleConverter) ||
                originalConverterType == typeof(Int32Converter) ||
                originalConverterType == typeof(Int32HexConverter) ||
                originalConverterType == typeof(BooleanConverter) ||
                originalConverterType == typeof(StringConverter) ||
                originalConverterType == typeof(SingleConverter) ||
                originalConverterType == typeof(DecimalConverter) ||
                originalConverterType == typeof(Int64Converter) ||
                originalConverterType == typeof(Int16Converter) ||
                originalConverterType == typeof(ByteConverter)
                )
            {
                return new CompositeConverter(originalConverter,
                    new TypeConverter[]
                    {
                    new ByteConverter(), new Int16Converter(), _int32AsHex ? (TypeConverter) new Int32HexConverter() : new Int32Converter(),
                    new Int64Converter(), new DecimalConverter(), new SingleConverter(), new DoubleConverter(),
                    new BooleanConverter(), new StringConverter()
                    }
                    );
            }
        }


        // A plain ExpandableObjectConverter is replaced as well, and so is a base TypeConverter on
        // any remaining class type below.
        if (originalConverter != null && originalConverter.GetType() == typeof(ExpandableObjectConverter))
            return new ExpandableInstanceObjectConverter();


        if (originalConverter != null && originalConverter.GetType() == typeof(TypeConverter) &&
            PropertyType != null && PropertyType.IsClass)
        {
            return new ExpandableInstanceObjectConverter();
        }


        // Anything else, including a null converter, is returned as is.
        return originalConverter;
    }
}

public override string Description
{
    get { return _originalPropertyDescriptor.Description; }
}

public override bool DesignTimeOnly
{
    get { return _originalPropertyDescriptor.DesignTimeOnly; }
}

[CanBeNull]
public override string DisplayName
{
    get { return _originalPropertyDescriptor.DisplayName; }
}

public override bool Equals(object obj)
{
    // Equality and hash code both come from the wrapped descriptor, so comparing a wrapper with
    // its own original descriptor returns true.
    return _originalPropertyDescriptor.Equals(obj);
}

[SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
[SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "1#")]
[SuppressMessage("BriviNex.Annotations", "CX5000:MemberNullness")]
public override PropertyDescriptorCollection GetChildProperties(object instance, Attribute[] filter)
{
    return _originalPropertyDescriptor.GetChildProperties(instance, filter);
}

[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
public override object GetEditor(Type editorBaseType)
{
    // The wrapped editor is fetched first and then discarded when the multiline case applies.
    var underlyingEditor = _originalPropertyDescriptor.GetEditor(editorBaseType);
    if (UseMultilineViewer())
    {
        // ReadOnly follows IsUIReadOnly, not IsReadOnly, because IsReadOnly reports false in this
        // case.
        return new MultilineTextEditor {
        ReadOnly = IsUIReadOnly
       };
    }
    return underlyingEditor;
}

public override int GetHashCode()
{
    return _originalPropertyDescriptor.GetHashCode();
}

public override bool IsBrowsable
{
    get { return _originalPropertyDescriptor.IsBrowsable; }
}

public override bool IsLocalizable
{
    get { return _originalPropertyDescriptor.IsLocalizable; }
}

public override string Name
{
    get {
        ContractUtils.EnsuresNotNullResult<string>();
        return default(string);
    }
}

[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
public override void RemoveValueChanged(object component, EventHandler handler)
{
    _originalPropertyDescriptor.RemoveValueChanged(component, handler);
}

public override bool SupportsChangeEvents
{
    get { return _originalPropertyDescriptor.SupportsChangeEvents; }
}

public override string ToString()
{
    return _originalPropertyDescriptor.ToString();
}

// Private methods

private bool UseMultilineViewer()
{
    // True only for a property named StackTrace on an exception component, using this wrapper's
    // own Name.
    return (_component is Exception) && (Name == "StackTrace");
}

[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
[CanBeNull]
private object OriginalPropertyDescriptorGetValue([NotNull] object component)
{
    try
    {
        // Cleared before each call, so a success after a failure makes the property writable
        // again.
        _wasGetValueError = false;
        return _originalPropertyDescriptor.GetValue(component);
    }
    catch (Exception exception)
    {
        _wasGetValueError = true;
        // Exception.ToString gives the exception type, message and stack trace, and that text
        // becomes the property value.
        return exception.ToString();
    }
}

[Contracts.ContractInvariantMethod]
[UsedImplicitly]
[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
private void ObjectInvariant()
{
    // Code Contracts invariant: the wrapped descriptor is never null once the object is
    // constructed.
    Contracts.Contract.Invariant(_originalPropertyDescriptor != null);
}

}

}
