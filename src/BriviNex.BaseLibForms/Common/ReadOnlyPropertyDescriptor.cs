using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Security;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.Utilities;

namespace BriviNex.BaseLib.Forms.Common
{
/// <summary>
/// Provides a <see cref="PropertyDescriptor"/> that forwards its functionality to another
/// <see cref="PropertyDescriptor"/>, and can additionally report the property as read-only in the user interface.
/// </summary>
[ComVisible(false)]
public class ReadOnlyPropertyDescriptor: PropertyDescriptor, IBasePropertyType
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ReadOnlyPropertyDescriptor"/> class.
    /// </summary>
    /// <param name="originalPropertyDescriptor">Original property descriptor to build this one on.</param>
    /// <param name="component">The component which owns this property. May be null.</param>
    /// <param name="parentPropertyDescriptor">The parent property descriptor if this property is a child property. Null for a top-level property.</param>
    /// <param name="isReadOnly">If set to <c>true</c>, the object will always report the property as read-only.</param>
    /// <param name="int32AsHex">If set to <c>true</c>, Int32 values are displayed as hexadecimal.</param>
    public ReadOnlyPropertyDescriptor([NotNull] PropertyDescriptor originalPropertyDescriptor, [CanBeNull] object component,
        [CanBeNull] PropertyDescriptor parentPropertyDescriptor, bool isReadOnly, bool int32AsHex): base(Always.PassThroughNonNull(originalPropertyDescriptor, nameof(originalPropertyDescriptor)), PropertyDescriptorUtilities.GetAttributes(originalPropertyDescriptor))
    {
        // The base constructor already received the descriptor through a pass-through check; this
        // repeats the check before the fields are assigned.
        Always.RequiresNotNull(originalPropertyDescriptor, nameof(originalPropertyDescriptor));

        _originalPropertyDescriptor = originalPropertyDescriptor;
        _component = component;
        _parentPropertyDescriptor = parentPropertyDescriptor;
        _isReadOnly = isReadOnly;
        _int32AsHex = int32AsHex;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the property value.
    /// </summary>
    [CanBeNull]
    public object PropertyValue
    {
        get
        {
            // With no component, a fresh placeholder object is passed in place of null.
            return this.GetValue(_component ?? new object());
        }
        set
        {
            this.SetValue(_component ?? new object(), value);
        }
    }

    /// <summary>
    /// Gets the base property type.
    /// </summary>
    public Type BasePropertyType
    {
        get
        {
            // Descriptors that implement IBasePropertyType are asked for their base type, so
            // nested wrappers report the type at the bottom of the chain.
            var basePropertyType = _originalPropertyDescriptor as IBasePropertyType;
            if (basePropertyType == null)
            {
                return _originalPropertyDescriptor.PropertyType;
            }
            return basePropertyType.BasePropertyType;
        }
    }

    /// <summary>
    /// Gets a value indicating whether the property is marked as read-only in the user interface (UI).
    /// </summary>
    public bool IsUIReadOnly
    {
        get
        {
            // Either the flag passed to the constructor or a read-only original makes the property
            // read-only in the UI.
            return _isReadOnly || _originalPropertyDescriptor.IsReadOnly;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Resets the property of the connected object to its default value. Returns success indication.
    /// No action if the property does not provide such functionality.
    /// </summary>
    /// <returns>True if the property was reset, false otherwise.</returns>
    public bool ResetValue()
    {
        // The same placeholder substitution applies here; each call creates its own placeholder
        // object.
        if (this.CanResetValue(_component ?? new object()))
        {
            this.ResetValue(_component ?? new object());
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns whether resetting the component will change its value.
    /// </summary>
    /// <param name="component">The component to test for reset capability.</param>
    /// <returns>True if resetting the component changes its value, false otherwise.</returns>
    public override bool CanResetValue(object component)
    {
        return _originalPropertyDescriptor.CanResetValue(component);
    }

    /// <summary>
    /// Gets the current value of the property on a component.
    /// </summary>
    /// <param name="component">The component with the property for which to retrieve the value.</param>
    /// <returns>The value of a property for a given component.</returns>
    public override object GetValue(object component)
    {
        return OriginalPropertyDescriptorGetValue(component);
    }

    /// <summary>
    /// Resets the value for this property of the component.
    /// </summary>
    /// <param name="component">The component with the property value that is to be reset to the default value.</param>
    public override void ResetValue(object component)
    {
        this._originalPropertyDescriptor.ResetValue(component);
    }

    /// <summary>
    /// Sets the value of the component to a different value.
    /// </summary>
    /// <param name="component">The component with the property value that is to be set.</param>
    /// <param name="value">The new value.</param>
    public override void SetValue(object component, object value)
    {
        this._originalPropertyDescriptor.SetValue(component, value);
    }

    /// <summary>
    /// Determines a value indicating whether the value of this property needs to be persisted.
    /// </summary>
    public override bool ShouldSerializeValue(object component)
    {
        // With no subscribers the stack walk and path building are skipped and the original
        // descriptor decides, as if this wrapper were absent.
        if (this.UseBoldFont == null)
        {
            return _originalPropertyDescriptor.ShouldSerializeValue(component);
        }

        List<string> propertyPath = GetPropertyPath();
        // The stack is inspected to tell whether the grid is painting or selecting this row, so
        // subscribers can treat display queries differently from other callers.
        StackFrame[] stackFrames = (new StackTrace()).GetFrames();
        bool isBeingDisplayed = false;
        if (stackFrames != null)
        {
            for (int i = 0; i < stackFrames.Length; i++)
            {
                // Only the innermost seven frames (indexes 0 to 6) are examined; a paint or select
                // call deeper than that counts as not being displayed.
                if (i > 6)
                    break;
                MethodBase methodBase = stackFrames[i].GetMethod();
                if (methodBase != null)
                {
                    // A PaintValue frame counts only when declared by a type named GridEntry; any
                    // other PaintValue is skipped and the walk continues.
                    if (string.Equals(methodBase.Name, "PaintValue", StringComparison.Ordinal))
                    {
                        Type declaringType = methodBase.DeclaringType;
                        if (declaringType == null)
                            continue;
                        if (!string.Equals(declaringType.Name, "GridEntry", StringComparison.Ordinal))
                            continue;
                    }
                    else
                    {
                        // Any other frame counts only when it is SelectRow on a type named
                        // PropertyGridView.
                        if (!string.Equals(methodBase.Name, "SelectRow", StringComparison.Ordinal))
                            continue;
                        Type declaringType = methodBase.DeclaringType;
                        if (declaringType == null || !string.Equals(declaringType.Name, "PropertyGridView", StringComparison.Ordinal))
                            continue;
                    }

                    isBeingDisplayed = true;
                    break;
                }
            }
        }

        UseBoldFontEventArgs eventArgs = new UseBoldFontEventArgs(_originalPropertyDescriptor, component, propertyPath, isBeingDisplayed);
        this.UseBoldFont?.Invoke( this, eventArgs );
        // A subscriber that leaves UseBoldFont null defers to the original descriptor's
        // serialization answer.
        return eventArgs.UseBoldFont ?? (_originalPropertyDescriptor.ShouldSerializeValue(component));
    }

    /// <summary>
    /// Adds a handler to the <see cref="E:System.ComponentModel.PropertyDescriptor.ValueChanged"/> event.
    /// </summary>
    public override void AddValueChanged(object component, EventHandler handler)
    {
        Always.RequiresNotNull(handler, nameof(handler));

        this._originalPropertyDescriptor.AddValueChanged(component, handler);
    }

    #endregion

    #region Event descriptor functionality

    /// <summary>
    /// Occurs when the style of the values using this property descriptor is getting determined.
    /// </summary>
    [Browsable(true)]
    [Description("Occurs when the property font style is determined.")]
    [DisplayName("Use Bold Font")]
    [field: NonSerialized]
    public event EventHandler<UseBoldFontEventArgs> UseBoldFont;

    #endregion

    #region Private methods

    private bool UseMultilineViewer()
    {
        // The multiline viewer is used only for the property named StackTrace when the owning
        // component is an Exception.
        return _component is Exception && this.Name == "StackTrace";
    }

    /// <summary>Wraps _originalPropertyDescriptor.GetValue, capturing errors if occur.</summary>
    [CanBeNull]
    private object OriginalPropertyDescriptorGetValue([NotNull] object component)
    {
        try
        {
            // The flag is cleared before every read, so a later successful read makes the property
            // editable again.
            _wasGetValueError = false;
            return _originalPropertyDescriptor.GetValue(component);
        }
        catch (Exception exception)
        {
            _wasGetValueError = true;
            // A failing getter shows its exception text as the value instead of letting the
            // exception reach the grid; IsReadOnly then reports true.
            return exception.ToString();
        }
    }

    /// <summary>
    /// Returns the path to this property, starting with the parentmost property.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private List<string> GetPropertyPath()
    {
        List<string> list = new List<string>();
        ReadOnlyPropertyDescriptor readOnlyProperty = this;
        while (readOnlyProperty != null)
        {
            // Each level is inserted at the front, so the result runs from the outermost parent to
            // this property, for example "Outer", "Inner", "Value". A null name becomes an empty
            // string.
            list.Insert(0, readOnlyProperty.Name ?? "");
            // The walk stops at the first parent that is not a ReadOnlyPropertyDescriptor, so the
            // path covers only the wrapped part of the chain.
            readOnlyProperty = readOnlyProperty._parentPropertyDescriptor as ReadOnlyPropertyDescriptor;
        }
        return list;
    }

    #endregion

    #region Overridden PropertyDescriptor methods

    /// <summary>
    /// Indicates whether value change notifications for this property may originate from outside the
    /// property descriptor.
    /// </summary>
    /// <returns>The value reported by the original property descriptor.</returns>
    public override bool SupportsChangeEvents
    {
        get
        {
            return _originalPropertyDescriptor.SupportsChangeEvents;
        }
    }

    /// <summary>
    /// When overridden in a derived class, gets the type of the component this property is bound to.
    /// </summary>
    [CanBeNull]
    public override Type ComponentType
    {
        get { return _originalPropertyDescriptor.ComponentType; }
    }

    /// <summary>
    /// Gets a value indicating whether this property is read-only.
    /// This implementation returns true if the value could not be retrieved.
    /// </summary>
    public override bool IsReadOnly
    {
        get
        {
            // An errored read takes priority, so the exception text shown in place of the value
            // cannot be edited.
            if (_wasGetValueError)
                return true;
            // The stack trace of an Exception is reported writable so the grid opens the multiline
            // editor; that editor still gets ReadOnly from IsUIReadOnly.
            if (UseMultilineViewer())
                return false;
            return IsUIReadOnly;
        }
    }

    /// <summary>
    /// When overridden in a derived class, gets the type of the property.
    /// </summary>
    /// <remarks>
    /// This implementation obtains the actual type if the current value of the property
    /// is non-null; otherwise the type is the one originally passed in to this instance's
    /// constructor.
    /// </remarks>
    [CanBeNull]
    public override Type PropertyType
    {
        get
        {
            // Reading the value here also updates _wasGetValueError, so IsReadOnly reflects the
            // most recent read, including one made only to find the type.
            var propertyValue = OriginalPropertyDescriptorGetValue(_component ?? new object());
            if (propertyValue != null)
            {
                return propertyValue.GetType();
            }
            return _originalPropertyDescriptor.PropertyType;
        }
    }

    /// <summary>
    /// Gets the collection of attributes for this member.
    /// </summary>
    [ItemNotNull]
    public override AttributeCollection Attributes
    {
        get
        {
            return _originalPropertyDescriptor.Attributes;
        }
    }

    /// <summary>
    /// When overridden in a derived class, gets the name of the category to which the member belongs,
    /// as specified in the <see cref="T:System.ComponentModel.CategoryAttribute"/>.
    /// </summary>
    public override string Category
    {
        get
        {
            return _originalPropertyDescriptor.Category;
        }
    }

    /// <summary>
    /// When overridden in a derived class, gets the type converter for this property.
    /// </summary>
    public override TypeConverter Converter
    {
        get
        {
            // The base converter comes from this wrapper's PropertyType, which is the runtime type
            // of the current value, so the result can change as the value changes.
            var converter = base.Converter;

            // A plain TypeConverter offers no expansion; structs and exceptions are swapped for
            // expandable converters so their members can be shown.
            if (converter != null && converter.GetType() == typeof(TypeConverter) && this.PropertyType != null)
            {
                if (this.PropertyType.IsStruct())
                {
                    return new ExpandableStructConverter();
                }
                if (typeof(Exception).IsAssignableFrom(this.PropertyType))
                {
                    return new ExpandableObjectConverter();
                }
            }

            // This is checked after the struct and exception case, so it applies only if that
            // earlier branch did not return.
            if (UseMultilineViewer())
            {
                return new MultilineTextViewerConverter();
            }

            if (_int32AsHex && converter != null && converter.GetType() == typeof(Int32Converter))
            {
                return new Int32HexConverter();
            }

            // For a value declared as object, the composite combines the original converter with
            // converters for the common primitive types and string, honoring the hex option for
            // Int32.
            if (converter != null && converter.GetType() == typeof(TypeConverter) && this.PropertyType == typeof(object))
            {
                return new CompositeConverter( converter,
                    Enumerable.Select( new object[] {
                        new ByteConverter(), new Int16Converter(), _int32AsHex ? (TypeConverter) new Int32HexConverter() : (TypeConverter) new Int32Converter(), new Int64Converter(),
                        new DecimalConverter(), new SingleConverter(), new DoubleConverter(),
                        new BooleanConverter(), new StringConverter(),  },
                        singleElement => (TypeConverter)singleElement));
            }

            // A StringConverter on a class that is neither string nor object is replaced so the
            // instance can be expanded.
            if (converter != null && converter.GetType() == typeof(StringConverter) &&
                this.PropertyType != null && !typeof(string).IsAssignableFrom(this.PropertyType) &&
                this.PropertyType != typeof(object) && this.PropertyType.IsClass)
            {
                return new ExpandableInstanceObjectConverter();
            }

            // This tests the declared type from the original descriptor, not the runtime type, so
            // a primitive value held in an object-typed property still gets the composite
            // converter.
            if (converter != null && _originalPropertyDescriptor.PropertyType == typeof(object))
            {
                var originalConverterType = converter.GetType();
                if (originalConverterType == typeof(DoubleConverter) ||
                    originalConverterType == typeof(Int32Converter) ||
                    originalConverterType == typeof(Int32HexConverter) ||
                    originalConverterType == typeof(BooleanConverter) ||
                    originalConverterType == typeof(StringConverter) ||
                    originalConverterType == typeof(SingleConverter) ||
                    originalConverterType == typeof(DecimalConverter) ||
                    originalConverterType == typeof(Int64Converter) ||
                    originalConverterType == typeof(Int16Converter) ||
                    originalConverterType == typeof(ByteConverter))
                {
                    return new CompositeConverter( converter,
                        Enumerable.Select( new object[] {
                            new ByteConverter(), new Int16Converter(), _int32AsHex ? (TypeConverter) new Int32HexConverter() : (TypeConverter) new Int32Converter(), new Int64Converter(),
                            new DecimalConverter(), new SingleConverter(), new DoubleConverter(),
                            new BooleanConverter(), new StringConverter(),  },
                        singleElement => (TypeConverter)singleElement));
                }
            }

            if (converter != null && converter.GetType() == typeof(ExpandableObjectConverter))
            {
                return new ExpandableInstanceObjectConverter();
            }

            // Any remaining class type with a plain TypeConverter becomes expandable; value types
            // fall through unchanged.
            if (converter != null && converter.GetType() == typeof(TypeConverter) &&
                this.PropertyType != null && this.PropertyType.IsClass)
            {
                return new ExpandableInstanceObjectConverter();
            }

            return converter;
        }
    }

    /// <summary>
    /// When overridden in a derived class, gets the description of the member, 
    /// as specified in the <see cref="T:System.ComponentModel.DescriptionAttribute"/>.
    /// </summary>
    public override string Description
    {
        get
        {
            return _originalPropertyDescriptor.Description;
        }
    }

    /// <summary>
    /// When overridden in a derived class, gets whether this member should be set only at design time,
    /// as specified in the <see cref="T:System.ComponentModel.DesignOnlyAttribute"/>.
    /// </summary>
    public override bool DesignTimeOnly
    {
        get
        {
            return _originalPropertyDescriptor.DesignTimeOnly;
        }
    }

    /// <summary>
    /// When overridden in a derived class, gets the name that can be displayed in a window, such as a
    /// Properties window.
    /// </summary>
    [CanBeNull]
    public override string DisplayName
    {
        get
        {
            return _originalPropertyDescriptor.DisplayName;
        }
    }

    /// <summary>Determines whether the current object is equal to a specified object.</summary>
    [MustUseReturnValue]
    public override bool Equals(object obj)
    {
        // Equality and hashing both forward to the wrapped descriptor, which keeps the two
        // consistent with each other.
        if (obj is ReadOnlyPropertyDescriptor other)
            obj = other._originalPropertyDescriptor;
        return _originalPropertyDescriptor.Equals(obj);
    }

    /// <summary>
    /// When overridden in a derived class, returns the child properties of the property.
    /// </summary>
    [ItemNotNull]
    public override PropertyDescriptorCollection GetChildProperties(object instance, [CanBeNull, ItemNotNull] Attribute[] filter)
    {
        Always.RequiresNullOrAllNotNull(filter, nameof(filter));

        return _originalPropertyDescriptor.GetChildProperties(instance, filter);
    }

    /// <summary>
    /// When overridden in a derived class, gets an editor of the specified type.
    /// </summary>
    public override object GetEditor(Type editorBaseType)
    {
        Always.RequiresNotNull(editorBaseType, nameof(editorBaseType));

        // The original editor is fetched first but is discarded when the multiline viewer applies.
        var baseEditor = _originalPropertyDescriptor.GetEditor(editorBaseType);

        if (UseMultilineViewer())
        {
            return new MultilineTextEditor() {ReadOnly = IsUIReadOnly};
        }

        return baseEditor;
    }

    /// <summary>Serves as a hash function for a particular type.</summary>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        return _originalPropertyDescriptor.GetHashCode();
    }

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether this member should be visible in a Properties window.
    /// </summary>
    public override bool IsBrowsable
    {
        get
        {
            return _originalPropertyDescriptor.IsBrowsable;
        }
    }

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether this property should be localized,
    /// as specified in the <see cref="T:System.ComponentModel.LocalizableAttribute"/>.
    /// </summary>
    public override bool IsLocalizable
    {
        get
        {
            return _originalPropertyDescriptor.IsLocalizable;
        }
    }

    /// <summary>
    /// When overridden in a derived class, gets the name of the member.
    /// </summary>
    public override string Name
    {
        get
        {
            return _originalPropertyDescriptor.Name;
        }
    }

    /// <summary>Removes a handler to the <see cref="E:System.ComponentModel.PropertyDescriptor.ValueChanged"/> event.</summary>
    public override void RemoveValueChanged(object component, EventHandler handler)
    {
        Always.RequiresNotNull(handler, nameof(handler));

        _originalPropertyDescriptor.RemoveValueChanged(component, handler);
    }

    /// <summary>Returns a string that represents the current object.</summary>
    [MustUseReturnValue]
    public override string ToString()
    {
        return _originalPropertyDescriptor.ToString();
    }

    #endregion Overridden PropertyDescriptor methods

    #region Private fields

    /// <summary>The wrapped instance.</summary>
    [NotNull]
    private readonly PropertyDescriptor _originalPropertyDescriptor;

    /// <summary>The component.</summary>
    [CanBeNull]
    private readonly object _component;

    /// <summary>Whether property is always read-only.</summary>
    private readonly bool _isReadOnly;

    /// <summary>Whether the current value errored out when being retrieved.</summary>
    private bool _wasGetValueError;

    /// <summary>Whether to display Int32 values as hex.</summary>
    private readonly bool _int32AsHex;

    /// <summary>The parent property descriptor, if this is a child property.</summary>
    [CanBeNull]
    private readonly PropertyDescriptor _parentPropertyDescriptor;

    #endregion

    #region Object Invariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
}

}
