/*
 * Describes one free-standing property that stores its own value inside the descriptor, so it can
 * be placed in a DynamicProperties container and edited in a property grid without a backing
 * class. The constructors fix the name, type, read-only flag and attributes, always appending
 * EditableChildPropertiesAttribute(true), and in two overloads also a custom order. SetValue can
 * enforce the declared type when RestrictiveType is set, and ResetValue restores DefaultValue once
 * one has been assigned. DisplayName comes from an IPropertyDisplayName source, a format string or
 * the base name, and GetEditor attaches a value image when the value supplies one.
 */
using System;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Utilities.Internal;


namespace BriviNex.BaseLib.Forms.Common
{
    #region DynamicPropertyDescriptor

    internal class DynamicPropertyDescriptor : System.ComponentModel.PropertyDescriptor, IBasePropertyType
    {
        #region Object Invariant

        [JetBrains.Annotations.UsedImplicitlyAttribute]
        void ObjectInvariant()
        {
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// The stored value; GetValue and SetValue use it whatever component is passed, so each
        /// descriptor holds exactly one value.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        private object _value;
        [JetBrains.Annotations.CanBeNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private object _defaultValue;
        /// <summary>
        /// Becomes true the first time DefaultValue is assigned, even with null, and is never
        /// cleared; until then, resets are refused.
        /// </summary>
        private bool _canResetValue;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly bool _isReadOnly;
        /// <summary>
        /// When set, it supplies DisplayName on each read instead of the name given to the base
        /// class.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        private readonly IPropertyDisplayName _propertyDisplayName;

        #endregion // Private Fields

        #region Constructors

        /// <summary>
        /// The attributes may be null, and EditableChildPropertiesAttribute(true) is appended to
        /// them before the base constructor runs; the name must be non-null.
        /// </summary>
        internal DynamicPropertyDescriptor([JetBrains.Annotations.NotNull, JetBrains.Annotations.LocalizationRequired(false)]string name, [JetBrains.Annotations.NotNull]Type type, bool isReadOnly, [JetBrains.Annotations.CanBeNull, JetBrains.Annotations.ItemNotNull]Attribute[] attributes)
            : base(
                Check.PassThroughNonNull(name, nameof(name)),
                AttributeUtilities.AddAttribute(
                    Check.PassThroughNullOrAllNonNull(attributes, nameof(attributes)),
                    new EditableChildPropertiesAttribute(true)
                )
            )
        {
            Type = type;
            _isReadOnly = isReadOnly;
        }

        /// <summary>
        /// Same as the first overload, but also records the display order through
        /// PropertyCustomOrderAttribute.
        /// </summary>
        internal DynamicPropertyDescriptor([JetBrains.Annotations.NotNull, JetBrains.Annotations.LocalizationRequired(false)]string name, [JetBrains.Annotations.NotNull]Type type, bool isReadOnly, [JetBrains.Annotations.CanBeNull, JetBrains.Annotations.ItemNotNull]Attribute[] attributes, int propertyOrder)
            : base(
                Check.PassThroughNonNull(name, nameof(name)),
                AttributeUtilities.AddAttributes(
                    Check.PassThroughNullOrAllNonNull(attributes, nameof(attributes)),
                    new Attribute[]
                    {
                        new PropertyCustomOrderAttribute(propertyOrder),
                        new EditableChildPropertiesAttribute(true)
                    }
                )
             )
        {
            Type = type;
            _isReadOnly = isReadOnly;
        }
        /// <summary>
        /// The provider's DisplayName at construction time becomes the fixed descriptor Name; the
        /// provider is kept so that DisplayName reads it again later.
        /// </summary>
        internal DynamicPropertyDescriptor([JetBrains.Annotations.NotNull]IPropertyDisplayName propertyDisplayName, [JetBrains.Annotations.NotNull]Type type, bool isReadOnly, [JetBrains.Annotations.CanBeNull, JetBrains.Annotations.ItemNotNull]Attribute[] attributes, int propertyOrder)
            : base(
                Check.PassThroughNonNull(propertyDisplayName, nameof(propertyDisplayName)).DisplayName,
                AttributeUtilities.AddAttributes(
                    Check.PassThroughNullOrAllNonNull(attributes, nameof(attributes)),
                    new Attribute[]
                    {
                        new PropertyCustomOrderAttribute(propertyOrder),
                        new EditableChildPropertiesAttribute(true)
                    }
                )
             )
        {
            _propertyDisplayName = propertyDisplayName;
            Type = type;
            _isReadOnly = isReadOnly;
        }

        #endregion // Constructors

        #region Public Members

        [JetBrains.Annotations.NotNull]
        public Type Type { get; }

        [JetBrains.Annotations.CanBeNull]
        public object Value
        {
            // GetValue ignores its component argument, so this returns the stored value.
            get { return GetValue(this); }
            set
            {
                SetValue(this, value);
                OnValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// When true, SetValue rejects any non-null value that is not an instance of Type.
        /// </summary>
        public bool RestrictiveType { get; set; }

        [JetBrains.Annotations.CanBeNull]
        public object DefaultValue
        {
            get { return _defaultValue; }
            set
            {
                _defaultValue = value;
                // Assigning any default, null included, enables CanResetValue.
                _canResetValue = true;
            }
        }

        [JetBrains.Annotations.LocalizationRequired]
        [JetBrains.Annotations.CanBeNull]
        public string DisplayNameFormat { get; set; }

        [JetBrains.Annotations.CanBeNull]
        public TypeNameFormatInfo TypeNameFormatInfo { get; set; }

        public bool ResetValue()
        {
            // Returns false and leaves the value untouched when no DefaultValue was ever assigned.
            if (CanResetValue(this))
            {
                ResetValue(this);
                return true;
            }

            return false;
        }

        [JetBrains.Annotations.MustUseReturnValue]
        public override bool Equals(object obj)
        {
            if (!(obj is DynamicPropertyDescriptor otherProperty))
                return false;

            // Object-typed fields are compared with ==, which compares references, not values via
            // Equals.
            return base.Equals(obj)
                && (Type == otherProperty.Type)
                && (Value == otherProperty.Value)
                && (RestrictiveType == otherProperty.RestrictiveType)
                && (_canResetValue == otherProperty._canResetValue)
                && (_defaultValue == otherProperty._defaultValue)
                && (_isReadOnly == otherProperty._isReadOnly)
                && (_propertyDisplayName == otherProperty._propertyDisplayName)
                && (_value == otherProperty._value);
        }

        [JetBrains.Annotations.MustUseReturnValue]
        public override int GetHashCode()
        {
            // Equals only narrows base.Equals, so reusing the base hash keeps equal descriptors
            // hashing alike.
            return base.GetHashCode();
        }

        #endregion // Public Members

        #region Private Members

        [JetBrains.Annotations.CanBeNull]
        public override string DisplayName
        {
            get
            {
                // An IPropertyDisplayName source takes precedence over DisplayNameFormat.
                if (_propertyDisplayName != null)
                    return _propertyDisplayName.DisplayName;

                if (DisplayNameFormat == null)
                    return base.DisplayName;

                // For example, the format "{1} ({0})" on a property whose base display name is
                // Width gives Width followed by the type text in parentheses.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    DisplayNameFormat,
                    TypeUtilitiesR.TypeToString(PropertyType, "", false, TypeNameFormatInfo),
                    base.DisplayName);
            }
        }

        public override bool CanResetValue([JetBrains.Annotations.CanBeNull]object component)
        {
            return _canResetValue;
        }

        public override object GetEditor(Type editorBaseType)
        {
            // Only UITypeEditor requests are wrapped; other editor kinds go straight to the base
            // lookup.
            if (editorBaseType == typeof(System.Drawing.Design.UITypeEditor))
            {
                // Reading ValueImage may run the value's image provider on first use; the base
                // editor, which may be null, is wrapped together with the image.
                IPropertyValueImage propertyValueImage = Value as IPropertyValueImage;
                System.Drawing.Image valueImage = propertyValueImage?.ValueImage;
                if (valueImage != null)
                    return new EnhancedUITypeEditor(base.GetEditor(editorBaseType) as System.Drawing.Design.UITypeEditor, valueImage);
            }

            return base.GetEditor(editorBaseType);
        }

        public override object GetValue([JetBrains.Annotations.CanBeNull]object component)
        {
            return _value;
        }

        public override void ResetValue([JetBrains.Annotations.CanBeNull]object component)
        {
            // Copies the default without raising ValueChanged, unlike SetValue.
            _value = _defaultValue;
        }

        public override void SetValue([JetBrains.Annotations.CanBeNull]object component, [JetBrains.Annotations.CanBeNull]object value)
        {
            // Null always passes, and IsInstanceOfType accepts derived types and interface
            // implementations; for example, with Type string an int value throws ArgumentException
            // carrying an error id.
            if (RestrictiveType && (value != null) && (!Type.IsInstanceOfType(value)))
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "Object of type \"{0}\" cannot be converted to type '{1}'.",
                    TypeUtilitiesR.TypeToString(value.GetType(), "", false, TypeNameFormatInfo), TypeUtilitiesR.TypeToString(Type, "", false, TypeNameFormatInfo))).SetErrorId("BriviNex.{EF0F0A04}");

            _value = value;
            // Handlers receive the caller's component, which may be null.
            OnValueChanged(component, EventArgs.Empty);
        }

        public override bool ShouldSerializeValue([JetBrains.Annotations.CanBeNull]object component)
        {
            // Always false, so the value is reported as not needing serialization.
            return false;
        }

        #region PropertyDescriptor Members

        [JetBrains.Annotations.CanBeNull]
        public override Type ComponentType
        {
            // No owning component type, since the value lives in the descriptor itself.
            get { return null; }
        }

        public override bool IsReadOnly
        {
            get { return _isReadOnly; }
        }

        [JetBrains.Annotations.NotNull]
        public override Type PropertyType
        {
            get { return Type; }
        }

        #endregion // PropertyDescriptor Members

        #region IBasePropertyType Members

        public Type BasePropertyType
        {
            // Reports the declared Type, the same as PropertyType.
            get { return Type; }
        }

        #endregion

        #endregion // Private Members
    }

    #endregion
}
