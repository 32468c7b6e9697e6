/*
 * Wraps an existing PropertyDescriptor bound to one component, forwarding most members to it while
 * changing what a property grid sees. Reads go through one helper that catches any exception,
 * returns the exception's text as the value and records the failure, which then makes IsReadOnly
 * true. PropertyType reports the runtime type of the current value. Converter uses that type to
 * swap the framework's converter for expandable, hexadecimal or composite ones. The StackTrace
 * property of an Exception component is shown in a read-only multiline editor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms
{
    #region Class ReadOnlyPropertyDescriptor

    /// <summary>
    /// Provides a property descriptor that presents an existing one, but permits to modify "UI read-only" status.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Read-only status of an underlying value property (such as one corresponding to a ".value" property
    /// of a variable) is important for the base functionality of the object model, but may be unsettable
    /// for certain tasks, such as viewing a variable interactively.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    // ReSharper disable once ClassTooBig
    // ReSharper disable once ClassCanBeSealed.Global
    public class ReadOnlyPropertyDescriptor : PropertyDescriptor, IBasePropertyType
    {
        #region Private fields

        [NotNull]
        private readonly PropertyDescriptor _originalPropertyDescriptor;
        /// <summary>
        /// The component bound at construction, used by PropertyValue, ResetValue() and
        /// PropertyType; when it is null, a new empty object is passed instead.
        /// </summary>
        [CanBeNull]
        private readonly object _component;
        /// <summary>
        /// A UI-only read-only request, combined with the wrapped descriptor's own read-only state
        /// in IsUIReadOnly.
        /// </summary>
        private readonly bool _isReadOnly;
        /// <summary>
        /// Written on every read through OriginalPropertyDescriptorGetValue, so it reflects only
        /// the latest read, not any earlier failure.
        /// </summary>
        private bool _wasGetValueError;

        /// <summary>
        /// When true, Converter offers Int32HexConverter in place of Int32Converter, either alone
        /// or inside a CompositeConverter.
        /// </summary>
        private readonly bool _int32AsHex;

        #endregion

        #region Constructors and destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReadOnlyPropertyDescriptor([NotNull] PropertyDescriptor originalPropertyDescriptor,
            [CanBeNull] object component, bool isReadOnly, bool int32AsHex)
            : base(originalPropertyDescriptor, originalPropertyDescriptor.GetAttributes())
        {
            ContractUtils.RequiresNotNull(originalPropertyDescriptor, nameof(originalPropertyDescriptor));
            _originalPropertyDescriptor = originalPropertyDescriptor;
            _component = component;
            _isReadOnly = isReadOnly;
            _int32AsHex = int32AsHex;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the value of the property on the component.
        /// </summary>
        [CanBeNull]
        public object PropertyValue
        {
            // With no bound component, a new object is passed, so the wrapped descriptor decides
            // what reading an unrelated object gives; any failure comes back as exception text.
            get { return GetValue(_component ?? new object()); }
            set { SetValue(_component ?? new object(), value); }
        }

        /// <summary>
        /// The type of the underlying property, for direct use by our type converters.
        /// </summary>
        /// <remarks>
        /// Eventually, this property may be introduced to framework definition of <see cref="PropertyDescriptor"/>.
        /// </remarks>
        public Type BasePropertyType
        {
            get
            {
                // Walks through nested wrappers that implement IBasePropertyType to reach the
                // original declared type, unlike PropertyType, which follows the current value.
                var asProperyType = _originalPropertyDescriptor as IBasePropertyType;
                if (asProperyType == null)
                    return _originalPropertyDescriptor.PropertyType;

                return asProperyType.BasePropertyType;
            }
        }

        /// <summary>
        /// Determines whether the (UI) user interface encounters the property as read-only.
        /// Used primarily for data grids.
        /// </summary>
        /// <seealso cref="PropertyDescriptor.IsReadOnly"/>
        public bool IsUIReadOnly
        {
            // The wrapped descriptor's read-only state can only be added to here, never lifted.
            get { return _isReadOnly || _originalPropertyDescriptor.IsReadOnly; }
        }

        /// <summary>
        /// Resets the property value to its default value. Can be useful if <see cref="IsUIReadOnly"/> is false.
        /// </summary>
        public bool ResetValue()
        {
            // Returns true only when the wrapped descriptor allowed the reset and the reset was
            // attempted.
            if (CanResetValue(_component ?? new object()))
            {
                ResetValue(_component ?? new object());
                return true;
            }

            return false;
        }

        #endregion

        #region Overrides

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override bool CanResetValue(object component)
        {
            // Reset decisions are left entirely to the wrapped descriptor; the read-only flag here
            // does not block them.
            return _originalPropertyDescriptor.CanResetValue(component);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override object GetValue(object component)
        {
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
                // A failed latest read makes the property read-only, because the displayed value
                // is then exception text and not something to write back.
                if (_wasGetValueError)
                    return true;

                // The StackTrace viewer must report the property as writable so the grid opens its
                // editor; GetEditor makes the editor itself read-only from IsUIReadOnly.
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
                // Reading here also updates _wasGetValueError. Example: a getter that throws
                // yields its exception string, so PropertyType becomes String and IsReadOnly
                // becomes true; a null value falls back to the declared type.
                object instanceValue = OriginalPropertyDescriptorGetValue(_component ?? new object());
                if (instanceValue != null)
                    return instanceValue.GetType();

                return _originalPropertyDescriptor.PropertyType;
            }
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override void AddValueChanged(object component, EventHandler handler)
        {
            // Change subscriptions are kept on the wrapped descriptor, so its SetValue
            // notifications reach handlers added through this wrapper.
            _originalPropertyDescriptor.AddValueChanged(component, handler);
        }

        public override AttributeCollection Attributes
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AttributeCollection>();
                // Returns the wrapped descriptor's attributes rather than the array handed to the
                // base constructor.
                AttributeCollection result = _originalPropertyDescriptor.Attributes;
                return result;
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
                // The branches below are checked in order, and the first match returns a new
                // converter instance. They use exact type tests, so subclasses of these converters
                // pass through unchanged.
                TypeConverter converter = base.Converter;

                if ((converter != null) && (converter.GetType() == typeof(TypeConverter)))
                {
                    if (PropertyType != null)
                    {
                        // A plain TypeConverter gives no expansion, so value types get
                        // ExpandableStructConverter and exceptions get the framework's
                        // ExpandableObjectConverter.
                        if (PropertyType.IsStruct())
                        {
                            return new ExpandableStructConverter();
                        }

                        if (typeof(Exception).IsAssignableFrom(PropertyType))
                        {
                            return new ExpandableObjectConverter();
                        }
                    }
                }

                if (UseMultilineViewer())
                    return new MultilineTextViewerConverter();

                // Example: an Int32 value with _int32AsHex set gives Int32HexConverter. This check
                // runs before the composite branches, so an object-declared property holding an
                // int also gets the hex converter alone.
                if ((_int32AsHex) && (converter != null) && (converter.GetType() == typeof(Int32Converter)))
                {
                    return new Int32HexConverter();
                }

                // Catching general "property type of object" converter.
                if ((converter != null) && (converter.GetType() == typeof(TypeConverter)) &&
                    (PropertyType == typeof(object)))
                {
                    // PropertyType is object here when the value is a bare object, or is null
                    // under an object declaration. The composite gets the original converter
                    // first, then the numeric, Boolean and string converters.
                    return new CompositeConverter(converter, new ByteConverter(), new Int16Converter(),
                        _int32AsHex ? (TypeConverter)new Int32HexConverter() : new Int32Converter(), new Int64Converter(),
                        new DecimalConverter(), new SingleConverter(), new DoubleConverter(), new BooleanConverter(),
                        new StringConverter());
                }

                // Catching default string converter for non-string reference-type properties.
                // (associated, for example, with OpcVariableCollection.Item property.)
                if ((converter != null) && (converter.GetType() == typeof(StringConverter)) &&
                    (PropertyType != null) &&
                    (!typeof(string).IsAssignableFrom(PropertyType)) &&
                    (PropertyType != typeof(object)) && PropertyType.IsClass)
                {
                    // A StringConverter on a class type other than string or object is replaced,
                    // so the value expands into its public instance members instead of showing as
                    // text.
                    return new ExpandableInstanceObjectConverter();
                }

                // Workarounds: "composite converter" for property type object from the other base converters (which
                // usually are of ExpandableObjectConverter class, or of TypeConverter class for interfaces).
                if ((converter != null) && (_originalPropertyDescriptor.PropertyType == typeof(object)))
                {
                    // Applies when the declared type is object but the current value's runtime
                    // type picked a primitive converter. For example, an object property holding
                    // 2.5 gets DoubleConverter from the framework and is given the composite here.
                    Type converterType = converter.GetType();
                    if ((converterType == typeof(DoubleConverter)) ||
                        (converterType == typeof(Int32Converter)) ||
                        (converterType == typeof(Int32HexConverter)) ||
                        (converterType == typeof(BooleanConverter)) ||
                        (converterType == typeof(StringConverter)) ||
                        (converterType == typeof(SingleConverter)) ||
                        (converterType == typeof(DecimalConverter)) ||
                        (converterType == typeof(Int64Converter)) ||
                        (converterType == typeof(Int16Converter)) ||
                        (converterType == typeof(ByteConverter)))
                    {
                        return new CompositeConverter(converter, new ByteConverter(), new Int16Converter(),
                            _int32AsHex ? (TypeConverter)new Int32HexConverter() : new Int32Converter(),
                            new Int64Converter(),
                            new DecimalConverter(), new SingleConverter(), new DoubleConverter(), new BooleanConverter(),
                            new StringConverter());
                    }
                }

                // Workaround: general expandable object converter
                if ((converter != null) && (converter.GetType() == typeof(ExpandableObjectConverter)))
                {
                    // The framework's expander is replaced by ExpandableInstanceObjectConverter,
                    // which lists the value's public instance properties and fields without
                    // marking them read-only.
                    return new ExpandableInstanceObjectConverter();
                }

                if ((converter != null) && (converter.GetType() == typeof(TypeConverter)) &&
                    (PropertyType != null) && PropertyType.IsClass)
                {
                    // Any remaining class type with a plain TypeConverter is made expandable the
                    // same way; interfaces and other non-class types keep their converter.
                    return new ExpandableInstanceObjectConverter();
                }

                return converter;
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
            // Equality and the hash are the wrapped descriptor's, with obj passed to it unchanged.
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
            // The original editor is always fetched first and is discarded when the StackTrace
            // viewer applies.
            object editor = _originalPropertyDescriptor.GetEditor(editorBaseType);

            // The multiline editor takes its read-only state from IsUIReadOnly, because IsReadOnly
            // is forced to false for this property.
            if (UseMultilineViewer())
                return new MultilineTextEditor { ReadOnly = IsUIReadOnly };

            return editor;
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
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                string result = _originalPropertyDescriptor.Name;
                return result;
            }
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override void RemoveValueChanged(object component, EventHandler handler)
        {
            // Removal goes to the wrapped descriptor, where AddValueChanged registered the
            // handler.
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

        #endregion

        #region Private methods

        private bool UseMultilineViewer()
        {
            // Only a property named exactly StackTrace, on a component that is an Exception, gets
            // the multiline treatment; the name comparison is case-sensitive.
            return (_component is Exception) && (Name == "StackTrace");
        }

        #endregion

        #region Contracts

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_originalPropertyDescriptor != null);
        }

        #endregion

        #region Utility methods

        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        private object OriginalPropertyDescriptorGetValue([NotNull] object component)
        {
            try
            {
                // The flag is cleared before each attempt, so a later successful read makes the
                // property writable again.
                _wasGetValueError = false;
                return _originalPropertyDescriptor.GetValue(component);
            }
            catch (Exception exception)
            {
                _wasGetValueError = true;
                // Any exception, including one from a getter invoked through reflection, becomes
                // its ToString text as the value instead of propagating into the grid.
                return exception.ToString();
            }
        }

        #endregion
    }

    #endregion
}
