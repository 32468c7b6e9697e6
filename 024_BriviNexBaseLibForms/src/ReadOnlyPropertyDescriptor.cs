using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions;


namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Read-only property descriptor.
    /// </summary>
    /// <remarks>
    /// Instances of this class are "read-only" in a sense that they never allow assigning a new property value.
    /// In addition, assigning a new property value for such a descriptor is not supported by the PropertyGrid control,
    /// as the entire control is put into a read-only mode if the first property is not modifiable.
    /// Therefore, when placing properties of mixed writable and read-only descriptors into a single node,
    /// the writable properties also will appear as read-only.
    /// </remarks>
    [ComVisible(false)]
    public class ReadOnlyPropertyDescriptor : PropertyDescriptor, IBasePropertyType
    {
        /// <summary>
        /// Almost every member forwards to this descriptor. The wrapper changes only the read-only
        /// state, value-read errors, the reported property type, the converter and the editor.
        /// </summary>
        [NotNull]
        private readonly PropertyDescriptor _originalPropertyDescriptor;

        /// <summary>
        /// May be null. PropertyValue, ResetValue() and PropertyType then pass a new plain object
        /// in its place, so they never hand null to the wrapped descriptor.
        /// </summary>
        [CanBeNull]
        private readonly object _component;

        /// <summary>
        /// The caller controls read-only state explicitly.
        /// </summary>
        private readonly bool _isReadOnly;

        /// <summary>
        /// Indicates there was an error getting the value.
        /// </summary>
        private bool _wasGetValueError;

        /// <summary>
        /// When set, Int32 values are shown through Int32HexConverter. This applies both directly
        /// and inside the composite converter chosen for object-typed properties.
        /// </summary>
        private readonly bool _int32AsHex;

        /// <summary>
        /// The current property value.
        /// </summary>
        [CanBeNull]
        public object PropertyValue
        {
            // Reads go through GetValue, so a failing getter yields the exception text instead of
            // throwing. The read also updates the error flag that IsReadOnly checks.
            get { return GetValue(_component ?? new object()); }
            // Writes go straight to the wrapped descriptor; honoring IsUIReadOnly is left to the
            // caller.
            set { SetValue(_component ?? new object(), value); }
        }

        /// <summary>
        /// The original or base type of the property, according to information provided by the underlying descriptor.
        /// </summary>
        /// <value>
        /// <para>
        /// A type of the property, according to information provided by the underlying descriptor.
        /// </para>
        /// <para>
        /// This may be different from the current data type of the property, which is indicated
        /// by the <see cref="PropertyDescriptor.PropertyType"/> property of the <see cref="PropertyDescriptor"/>
        /// class, which could actually be a derived class of the base type.
        /// </para>
        /// </value>
        public Type BasePropertyType
        {
            get
            {
                // Delegating through IBasePropertyType lets a wrapper around another wrapper
                // report the innermost descriptor's type, not the runtime type that PropertyType
                // reports.
                IBasePropertyType basePropertyType = _originalPropertyDescriptor as IBasePropertyType;
                if (basePropertyType == null)
                    return _originalPropertyDescriptor.PropertyType;
                else
                    return basePropertyType.BasePropertyType;
            }
        }

        /// <summary>
        /// Indicates whether the read-only property descriptor is read-only as indicated by the original descriptor
        /// or as indicated by the <see cref="isReadOnly"/> parameter of the class constructor.
        /// </summary>
        /// <remarks>
        /// If this property returns true, it means that the user interface of a corresponding instance of the
        /// <see cref="ReadOnlyPropertyGridNode"/> class should not be allowed any changes. In particular,
        /// assigning the <see cref="PropertyValue"/> property is not allowed.
        ///
        /// When the <see cref="isReadOnly"/> parameter of the <see cref="ReadOnlyPropertyDescriptor"/> class
        /// constructor has been specified as false, this property is equal to what the <see cref="PropertyDescriptor.IsReadOnly"/>
        /// property of the original, wrapped <see cref="PropertyDescriptor"/> class returns.
        /// </remarks>
        public bool IsUIReadOnly
        {
            get
            {
                // The constructor flag can only add read-only state; it never makes a read-only
                // wrapped property writable.
                return _isReadOnly || _originalPropertyDescriptor.IsReadOnly;
            }
        }

        /// <summary>
        /// Reverts the originally-assigned property value to its default one.
        /// If the base class's <see cref="PropertyDescriptor.CanResetValue"/> returns false, does nothing.
        /// </summary>
        public bool ResetValue()
        {
            // Returns false and changes nothing when the wrapped descriptor reports that no reset
            // is possible.
            if (CanResetValue(_component ?? new object()))
            {
                // Calls the overload taking a component, not this method again.
                this.ResetValue(_component ?? new object());
                return true;
            }
            return false;
        }

        // ===== PropertyDescriptor overrides ======

        /// <summary>
        /// When overridden in a derived class, returns whether resetting an object changes its value.
        /// </summary>
        /// <returns>
        /// true if resetting the component changes its value; otherwise, false.
        /// </returns>
        /// <param name="component">The component to test for reset capability.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override bool CanResetValue(object component)
        {
            return _originalPropertyDescriptor.CanResetValue(component);
        }

        /// <summary>
        /// When overridden in a derived class, gets the current value of the property on a component.
        /// </summary>
        /// <returns>
        /// The value of a property for a given component.
        /// </returns>
        /// <param name="component">The component with the property for which to retrieve the value.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override object GetValue(object component)
        {
            // Getter failures never escape here. OriginalPropertyDescriptorGetValue turns them
            // into text and sets the error flag.
            return OriginalPropertyDescriptorGetValue(component);
        }

        /// <summary>
        /// When overridden in a derived class, resets the value for this property of the component to the default value.
        /// </summary>
        /// <param name="component">The component with the property value that is to be reset to the default value.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override void ResetValue(object component)
        {
            _originalPropertyDescriptor.ResetValue(component);
        }

        /// <summary>
        /// When overridden in a derived class, sets the value of the component to a different value.
        /// </summary>
        /// <param name="component">The component with the property value that is to be set.
        /// </param>
        /// <param name="value">The new value.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public override void SetValue(object component, [CanBeNull] object value)
        {
            _originalPropertyDescriptor.SetValue(component, value);
        }

        /// <summary>
        /// When overridden in a derived class, determines a value indicating whether the value of this property needs to be persisted.
        /// </summary>
        /// <returns>
        /// true if the property should be persisted; otherwise, false.
        /// </returns>
        /// <param name="component">The component with the property to be examined for persistence.
        /// </param>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override bool ShouldSerializeValue(object component)
        {
            return _originalPropertyDescriptor.ShouldSerializeValue(component);
        }

        /// <summary>
        /// When overridden in a derived class, gets the type of the component this property is bound to.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Type"/> that represents the type of component this property is bound to.
        /// When the <see cref="M:System.ComponentModel.PropertyDescriptor.GetValue(System.Object)"/> or
        ///  <see cref="M:System.ComponentModel.PropertyDescriptor.SetValue(System.Object,System.Object)"/> methods are
        ///  invoked, the object specified might be an instance of this type.
        /// </returns>
        [CanBeNull]
        public override Type ComponentType
        {
            get
            {
                return _originalPropertyDescriptor.ComponentType;
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether this property is read-only.
        /// </summary>
        /// <returns>
        /// true if the property is read-only; otherwise, false.
        ///</returns>
        public override bool IsReadOnly
        {
            get
            {
                // The error flag reflects only the most recent read through this descriptor, so
                // the answer can change after the next GetValue or PropertyType call. It is
                // checked first so that a failed read stays read-only even for the StackTrace
                // viewer. That viewer reports writable so the grid opens its editor, whose own
                // ReadOnly follows IsUIReadOnly.
                if (_wasGetValueError)
                    return true; // Do not allow the user to edit a "Bad value" because we would overwrite the source with
                                 // it after editing.
                if (UseMultilineViewer())
                    return false;
                return IsUIReadOnly;
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets the type of the property.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Type"/> that represents the type of the property.
        /// </returns>
        [CanBeNull]
        public override Type PropertyType
        {
            get
            {
                // The runtime type of the current value is reported so that converters are picked
                // for what the property holds, e.g. a derived class or a boxed int in an object
                // property. A null value falls back to the declared type. Every access reads the
                // property again, and a failed read reports string, the type of the exception
                // text.
                object value = OriginalPropertyDescriptorGetValue(_component ?? new object());
                if (value != null)
                    return value.GetType();
                return _originalPropertyDescriptor.PropertyType;
            }
        }

        /// <summary>
        /// Adds the specified <see cref="T:System.EventHandler"/> to the collection of event handlers
        /// to invoke when the <see cref="E:System.ComponentModel.PropertyDescriptor.ValueChanged"/> event occurs.
        /// </summary>
        /// <param name="component">The component to add the handler for.
        /// </param>
        /// <param name="handler">A delegate to add as a listener.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public override void AddValueChanged(object component, EventHandler handler)
        {
            // Subscribing requires a real component and handler.
            Contract.Requires(component != null);
            Contract.Requires(handler != null);

            _originalPropertyDescriptor.AddValueChanged(component, handler);
        }

        /// <summary>
        /// Gets a collection of attributes for this member.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.ComponentModel.AttributeCollection"/> that provides the attributes for this member.
        ///</returns>
        public override AttributeCollection Attributes
        {
            get
            {
                // Attributes are forwarded unchanged, so PropertyCustomOrderAttribute and
                // EditableChildPropertiesAttribute on the wrapped property stay visible through
                // the wrapper.
                return _originalPropertyDescriptor.Attributes;
            }
        }

        /// <summary>
        /// Gets the name of the category to which the member belongs, as specified in the <see cref="T:System.ComponentModel.CategoryAttribute"/>.
        /// </summary>
        /// <returns>
        /// The name of the category to which this member belongs. If there is no <see cref="T:System.ComponentModel.CategoryAttribute"/>,
        /// the category name is set to the default category, Misc.
        /// </returns>
        public override string Category
        {
            get
            {
                return _originalPropertyDescriptor.Category;
            }
        }

        /// <summary>
        /// Gets a type converter for this property.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public override TypeConverter Converter
        {
            get
            {
                // base.Converter is resolved from the attributes and from PropertyType, which here
                // is the runtime type. Each PropertyType access below reads the property value
                // again. The checks run in order and the first match wins.
                TypeConverter converter = base.Converter;
                // An exact TypeConverter means no specific converter was found. Structs get
                // property and field expansion, and exceptions get the standard expandable view.
                if (converter != null && converter.GetType() == typeof(TypeConverter) && PropertyType != null)
                {
                    if (PropertyType.IsStruct())
                        return new ExpandableStructConverter();
                    if (typeof(Exception).IsAssignableFrom(PropertyType))
                        return new ExpandableObjectConverter();
                }

                // This is checked before the hex and composite choices, so an exception's
                // StackTrace always gets the multiline viewer.
                if (this.UseMultilineViewer())
                    return new MultilineTextViewerConverter();

                // Only an exact Int32Converter is swapped; a subclass or custom converter is kept.
                if (_int32AsHex && converter != null && converter.GetType() == typeof(Int32Converter))
                    return new Int32HexConverter();

                // PropertyType is object only when the value is null and the declared type is
                // object, or when the value is a plain object. The base converter goes first in
                // the list handed to CompositeConverter, followed by converters for common
                // primitive types. This check must precede the IsClass check at the end, which
                // object would otherwise match.
                if (converter != null && converter.GetType() == typeof(TypeConverter) && PropertyType == typeof(object))
                    return new CompositeConverter(converter, new ByteConverter(), new Int16Converter(),
                        _int32AsHex ? (TypeConverter)new Int32HexConverter() : new Int32Converter(), new Int64Converter(), new DecimalConverter(), new SingleConverter(), new DoubleConverter(),
                        new BooleanConverter(), new StringConverter());
                // A reference type other than string or object that got a StringConverter is made
                // expandable instead of being shown as text.
                if (converter != null && converter.GetType() == typeof(StringConverter) && PropertyType != null &&
                    (!typeof(string).IsAssignableFrom(PropertyType)) && PropertyType != typeof(object) &&
                    PropertyType.IsClass)
                    return new ExpandableInstanceObjectConverter();

                // This check uses the declared type, unlike the ones above. A property declared as
                // object that currently holds one of these primitive kinds gets the same composite
                // converter as a null object property.
                if (converter != null &&
                    _originalPropertyDescriptor.PropertyType == typeof(object))
                {
                    Type converterType = converter.GetType();
                    if (converterType == typeof(DoubleConverter) ||
                        converterType == typeof(Int32Converter) ||
                        converterType == typeof(Int32HexConverter) ||
                        converterType == typeof(BooleanConverter) ||
                        converterType == typeof(StringConverter) ||
                        converterType == typeof(SingleConverter) ||
                        converterType == typeof(DecimalConverter) ||
                        converterType == typeof(Int64Converter) ||
                        converterType == typeof(Int16Converter) ||
                        converterType == typeof(ByteConverter))

                        return new CompositeConverter(converter, new ByteConverter(), new Int16Converter(),
                            _int32AsHex ? (TypeConverter)new Int32HexConverter() : new Int32Converter(), new Int64Converter(), new DecimalConverter(), new SingleConverter(), new DoubleConverter(),
                            new BooleanConverter(), new StringConverter());

                }

                // The standard expandable converter is swapped so that fields are listed along
                // with properties.
                if (converter != null && converter.GetType() == typeof(ExpandableObjectConverter))
                    return new ExpandableInstanceObjectConverter();
                // Any other class without a specific converter becomes expandable; structs were
                // handled at the top.
                if (converter != null && converter.GetType() == typeof(TypeConverter) && PropertyType != null && PropertyType.IsClass)
                    return new ExpandableInstanceObjectConverter();
                return converter;
            }
        }

        /// <summary>
        /// Gets the description of the member, as specified in the <see cref="T:System.ComponentModel.DescriptionAttribute"/>.
        /// </summary>
        /// <returns>
        /// The description of the member. If there is no <see cref="T:System.ComponentModel.DescriptionAttribute"/>,
        /// the property value is set to the default, which is an empty string ("").
        /// </returns>
        public override string Description
        {
            get
            {
                return _originalPropertyDescriptor.Description;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the component is only visible at design time.
        /// </summary>
        /// <returns>
        /// true if the <see cref="T:System.ComponentModel.DesignOnlyAttribute"/> is present and its
        /// <see cref="P:System.ComponentModel.DesignOnlyAttribute.IsDesignOnly"/> property is set to true; otherwise, false.
        /// </returns>
        public override bool DesignTimeOnly
        {
            get
            {
                return _originalPropertyDescriptor.DesignTimeOnly;
            }
        }

        /// <summary>
        /// Gets the name that can be displayed in a window, such as the Properties window.
        /// </summary>
        /// <returns>
        /// The name to display for the member, or null if there is no display name.
        /// </returns>
        [CanBeNull]
        public override string DisplayName
        {
            get
            {
                return _originalPropertyDescriptor.DisplayName;
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with the current <see cref="System.Object"/>.
        /// </param>
        /// <returns>
        /// true if the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>; otherwise, false.
        ///</returns>
        public override bool Equals(object obj)
        {
            // Equality and hash code both come from the wrapped descriptor. Keep them in step so
            // that wrappers of one descriptor land in the same hash bucket.
            ReadOnlyPropertyDescriptor other = obj as ReadOnlyPropertyDescriptor;
            if (other != null)
                obj = other._originalPropertyDescriptor;
            return _originalPropertyDescriptor.Equals(obj);
        }

        /// <summary>
        /// When overridden in a derived class, returns a collection of property descriptors.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.ComponentModel.PropertyDescriptorCollection"/> containing the property descriptors
        /// for the instance of the event.
        /// </returns>
        /// <param name="instance">A component to get the properties for.
        /// </param>
        /// <param name="filter">An array of attributes to use as a filter. This can be null.</param>
        [SuppressMessage("BriviNex.Annotations", "CX5000:MemberNullness")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "1#")]
        public override PropertyDescriptorCollection GetChildProperties(object instance, Attribute[] filter)
        {
            return _originalPropertyDescriptor.GetChildProperties(instance, filter);
        }

        /// <summary>
        /// When overridden in a derived class, gets an editor of the specified type.
        /// </summary>
        /// <returns>
        /// An instance of the requested editor type, or null if an editor cannot be found.
        /// </returns>
        /// <param name="editorBaseType">The base type of editor, which is used to differentiate between multiple
        /// editors that a property supports.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override object GetEditor(Type editorBaseType)
        {
            object nativeResult = _originalPropertyDescriptor.GetEditor(editorBaseType);
            // The native editor is replaced for the StackTrace viewer. Its ReadOnly follows
            // IsUIReadOnly, because IsReadOnly reports this property as writable.
            if (this.UseMultilineViewer())
            {
                MultilineTextEditor editor = new MultilineTextEditor();
                editor.ReadOnly = this.IsUIReadOnly;
                return editor;
            }
            return nativeResult;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            return _originalPropertyDescriptor.GetHashCode();
        }

        /// <summary>
        /// Gets a value indicating whether this member should be set only at design time.
        /// </summary>
        /// <returns>
        /// true if the member is browsable only at design time; otherwise, false. In the default implementation of
        /// <see cref="T:System.ComponentModel.PropertyDescriptor"/>, this is true only if the browsable attribute
        /// (<see cref="T:System.ComponentModel.BrowsableAttribute"/>) has been set to
        /// <see cref="F:System.ComponentModel.BrowsableAttribute.Browsable"/> true.
        /// </returns>
        public override bool IsBrowsable
        {
            get
            {
                return _originalPropertyDescriptor.IsBrowsable;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this member is localizable, as specified in the
        /// <see cref="T:System.ComponentModel.LocalizableAttribute"/>.
        /// </summary>
        /// <returns>
        /// true if member is localizable; otherwise, false if the member is not localizable or no
        /// <see cref="T:System.ComponentModel.LocalizableAttribute"/> is given.
        /// </returns>
        public override bool IsLocalizable
        {
            get
            {
                return _originalPropertyDescriptor.IsLocalizable;
            }
        }

        /// <summary>
        /// Gets the name of the member.
        /// </summary>
        /// <returns>
        /// The name of the member.
        /// </returns>
        public override string Name
        {
            get
            {
                return _originalPropertyDescriptor.Name;
            }
        }

        /// <summary>
        /// Removes the specified <see cref="T:System.EventHandler"/> from the value-change delegate list.
        /// </summary>
        /// <param name="component">The component to remove the handler for.
        /// </param>
        /// <param name="handler">A delegate to remove as a listener.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override void RemoveValueChanged(object component, EventHandler handler)
        {
            // Same requirements as AddValueChanged.
            Contract.Requires(component != null);
            Contract.Requires(handler != null);

            _originalPropertyDescriptor.RemoveValueChanged(component, handler);
        }

        /// <summary>
        /// Gets a value indicating whether this property descriptor supports change events.
        /// </summary>
        /// <returns>
        /// true if the property descriptor supports the <see cref="M:System.ComponentModel.PropertyDescriptor.AddValueChanged(System.Object,System.EventHandler)"/>
        /// and <see cref="M:System.ComponentModel.PropertyDescriptor.RemoveValueChanged(System.Object,System.EventHandler)"/> methods; otherwise, false.
        /// </returns>
        public override bool SupportsChangeEvents
        {
            get
            {
                return _originalPropertyDescriptor.SupportsChangeEvents;
            }
        }

        /// <summary>
        /// Gets a string representation for this instance.
        /// </summary>
        /// <returns>
        /// A string representation of this instance.
        /// </returns>
        public override string ToString()
        {
            return _originalPropertyDescriptor.ToString();
        }
        /// <summary>
        /// Determines whether the multiline text property viewer should be used.
        /// </summary>
        /// <returns>True or False.</returns>
        private bool UseMultilineViewer()
        {
            // Only the StackTrace property of an Exception component qualifies, and the name match
            // is case-sensitive.
            return (_component is Exception) && (this.Name == "StackTrace");
        }

        /// <summary>
        /// Calls the specified original property descriptor to get value, and handles any exceptions gracefully.
        /// </summary>
        /// <param name="component">The component instance.</param>
        /// <returns>
        /// Either the call result, or a string with exception information in case of error.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        private object OriginalPropertyDescriptorGetValue([NotNull] object component)
        {
            try
            {
                // Cleared before every read so the flag describes only the latest attempt; one
                // failure does not stick.
                _wasGetValueError = false;
                return _originalPropertyDescriptor.GetValue(component);
            }
            catch (Exception exception)
            {
                _wasGetValueError = true;
                // The Exception.ToString text, including the stack trace, becomes the shown value.
                // The flag set here makes IsReadOnly true, so the grid does not let the user edit
                // this text and write it back to the source.
                return exception.ToString();
            }
        }

    }
}
