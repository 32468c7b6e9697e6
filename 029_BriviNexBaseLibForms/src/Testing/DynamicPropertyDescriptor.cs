using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// Specifies a custom <see cref="PropertyDescriptor"/>, with possibility to specify
    /// the <see cref="Type"/> (a requirement when we display a MethodInfo parameter) and publish
    /// it as BasePropertyType (for OPC Data Access Browser).
    /// </summary>
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class DynamicPropertyDescriptor : PropertyDescriptor, IBasePropertyType
    {
        /// <summary>
        /// When set, this source overrides both DisplayNameFormat and the plain descriptor name.
        /// </summary>
        [CanBeNull]
        private readonly IPropertyDisplayName _propertyDisplayName;

        /// <summary>
        /// The value is held here rather than on a component, which is why the component arguments
        /// are ignored.
        /// </summary>
        [CanBeNull]
        private object _value;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicPropertyDescriptor"/> class.
        /// </summary>
        /// <param name="name"><para>
        /// The name of the property.
        /// </para></param>
        /// <param name="type"><para>
        /// The type of the property.
        /// </para></param>
        /// <param name="isReadOnly"><para>
        /// Determines whether the property is writable.
        /// </para></param>
        /// <param name="attributes"><para>
        /// Additional attributes for the property. Null if none are specified.
        /// </para></param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DynamicPropertyDescriptor([NotNull] [LocalizationRequired(false)] string name, [NotNull] Type type,
            bool isReadOnly, [CanBeNull] Attribute[] attributes)
            : base(name, attributes.AddAttribute(new EditableChildPropertiesAttribute(true)))
        {
            // These checks run after the base constructor, so a null name is already seen by the
            // base before this point.
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.RequiresNotNull(type, nameof(type));
            Type = type;
            _isReadOnly = isReadOnly;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicPropertyDescriptor"/> class.
        /// </summary>
        /// <param name="name"><para>
        /// The name of the property.
        /// </para></param>
        /// <param name="type"><para>
        /// The type of the property.
        /// </para></param>
        /// <param name="isReadOnly"><para>
        /// Determines whether the property is writable.
        /// </para></param>
        /// <param name="attributes"><para>
        /// Additional attributes for the property.
        /// </para></param>
        /// <param name="propertyOrder"><para>
        /// The order number, to be specified as an attribute for this particular property name.
        /// </para></param>
        internal DynamicPropertyDescriptor([NotNull] [LocalizationRequired(false)] string name, [NotNull] Type type,
            bool isReadOnly, [CanBeNull] Attribute[] attributes, int propertyOrder)
            : base(name, attributes.AddAttributes(new Attribute[]
            {
                new PropertyCustomOrderAttribute(propertyOrder),
                new EditableChildPropertiesAttribute(true)
            }))
        {
            // The order attribute is added together with the editable-children attribute, so both
            // reach the base in one combined array.
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.RequiresNotNull(type, nameof(type));
            Type = type;
            _isReadOnly = isReadOnly;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicPropertyDescriptor"/> class.
        /// </summary>
        /// <param name="propertyDisplayName"><para>
        /// The display name of the property.
        /// </para></param>
        /// <param name="type"><para>
        /// The type of the property.
        /// </para></param>
        /// <param name="isReadOnly"><para>
        /// Determines whether the property is writable.
        /// </para></param>
        /// <param name="attributes"><para>
        /// Additional attributes for the property.
        /// </para></param>
        /// <param name="propertyOrder"><para>
        /// An order number, to be specified as an attribute for this particular property name.
        /// </para></param>
        internal DynamicPropertyDescriptor([NotNull] IPropertyDisplayName propertyDisplayName, [NotNull] Type type,
            bool isReadOnly, [CanBeNull] Attribute[] attributes, int propertyOrder)
            : base(propertyDisplayName.DisplayName, attributes.AddAttributes(new Attribute[]
            {
                new PropertyCustomOrderAttribute(propertyOrder),
                new EditableChildPropertiesAttribute(true)
            }))
        {
            // propertyDisplayName is dereferenced in the base call, so a null argument throws
            // NullReferenceException before this contract check.
            ContractUtils.RequiresNotNull(propertyDisplayName, nameof(propertyDisplayName));
            ContractUtils.RequiresNotNull(type, nameof(type));
            _propertyDisplayName = propertyDisplayName;
            Type = type;
            _isReadOnly = isReadOnly;
        }

        #endregion

        #region Internal properties

        /// <summary>
        /// Gets the type of the property value.
        /// </summary>
        /// <value><para>
        /// A <see cref="Type"/> value; this represents the type which should be published in the
        /// BasePropertyType attribute and which can be restricted by <see cref="RestrictiveType"/> property.
        /// </para></value>
        [NotNull]
        public Type Type { get; private set; }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        /// <value><para>
        /// An <see cref="Object"/> value; the value of the property instance.
        /// </para></value>
        [CanBeNull]
        public object Value
        {
            // Reads and writes go through the overridable GetValue and SetValue with this
            // descriptor as the component, since the component is not used.
            get { return GetValue(this); }
            set
            {
                SetValue(this, value);
                // SetValue already raises ValueChanged, so assigning Value raises it twice.
                OnValueChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether <see cref="Type"/>
        /// is taken as mere recommendation or as a restrictive type.
        /// </summary>
        /// <value><para>
        /// A <see cref="Boolean"/> value; <c>true</c> means that <see cref="Type"/>
        /// is not only a recommended type, but must be obeyed.
        /// </para></value>
        public bool RestrictiveType { get; set; }

        #endregion

        #region IBasePropertyType implementation

        /// <summary>
        /// Gets or sets the default property value.
        /// </summary>
        /// <value><para>
        /// The default property value.
        /// </para></value>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [CanBeNull]
        public object DefaultValue
        {
            get { return _defaultValue; }
            set
            {
                _defaultValue = value;
                // Setting any default, even null, enables reset; there is no way back to disabled.
                _canResetValue = true;
            }
        }

        #endregion

        #region Internal properties

        /// <summary>
        /// Gets or sets the displayed name format, if it is not overridden by <see cref="IPropertyDisplayName"/>.
        /// </summary>
        /// <value><para>
        /// A <see cref="String"/> value.
        /// </para></value>
        [CanBeNull]
        [LocalizationRequired(true)]
        public string DisplayNameFormat { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="TypeNameFormatInfo"/> used for getting names of types.
        /// </summary>
        /// <value><para>
        /// A <see cref="TypeNameFormatInfo" /> value.
        /// </para></value>
        [CanBeNull]
        public TypeNameFormatInfo TypeNameFormatInfo { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Resets the value.
        /// </summary>
        /// <returns><para>
        /// A <see cref="Boolean"/> value; <c>true</c> if the value was successfully reset.
        /// </para></returns>
        public bool ResetValue()
        {
            // Returns false without changing the value when no default was set, so the caller can
            // tell whether a reset happened.
            if (CanResetValue(this))
            {
                ResetValue(this);
                return true;
            }
            return false;
        }

        /// <summary><para>
        /// Determines whether the specified <see cref="T:System.Object" /> is equal to
        /// the current <see cref="T:System.Object" />
        /// </para></summary>
        /// <param name="obj"><para>
        /// The <see cref="T:System.Object" /> to compare with the current
        /// <see cref="T:System.Object" />.
        /// </para></param>
        /// <returns><para>
        /// A <see cref="T:System.Boolean" /> value; <c>true</c> if the specified <see cref="T:System.Object" />
        /// is equal to the current <see cref="T:System.Object" />; otherwise, <c>false</c>.
        /// </para></returns>
        public override bool Equals(object obj)
        {
            // Any other PropertyDescriptor type is never equal, even with the same name.
            DynamicPropertyDescriptor that = obj as DynamicPropertyDescriptor;
            if (that == null)
                return false;
            // Value and the stored value are compared by reference, so boxed equal numbers do not
            // count as equal.
            return (base.Equals(obj) &&
                (this.Type == that.Type) &&
                (this.Value == that.Value) &&
                (this.RestrictiveType == that.RestrictiveType) &&
                (this._canResetValue == that._canResetValue) &&
                (this._defaultValue == that._defaultValue) &&
                (this._isReadOnly == that._isReadOnly) &&
                (ReferenceEquals(this._propertyDisplayName, that._propertyDisplayName)) &&
                (this._value == that._value));
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns><para>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures
        /// like a hash table.
        /// </para></returns>
        public override int GetHashCode()
        {
            // Only the base hash is used, which stays consistent because equal instances always
            // pass base.Equals first.
            return base.GetHashCode();
        }

        #endregion

        #region Overridden class members

        /// <summary>
        /// Gets the name of the component as a string.
        /// </summary>
        /// <value><para>
        /// The name of the member as a <see cref="T:System.String" />, or null if there is no component to associate with the member.
        /// </para></value>
        [CanBeNull]
        public override string DisplayName
        {
            get
            {
                // The display name source wins over any format; after that, the format is used
                // only when set.
                if (_propertyDisplayName != null)
                    return _propertyDisplayName.DisplayName;

                if (DisplayNameFormat == null)
                    return base.DisplayName;

                // Placeholder {0} gets the property type name and {1} the plain name; for example
                // "{1} ({0})" with name Count and type Int32 gives text like "Count (Int32)".
                return string.Format(CultureInfo.CurrentCulture, DisplayNameFormat,
                    TypeExtensionR.TypeToString(PropertyType, "", false, TypeNameFormatInfo), base.DisplayName);
            }
        }

        /// <summary>
        /// Returns whether resetting an object changes its value.
        /// </summary>
        /// <param name="component"><para>
        /// The component to test for reset capability; this parameter is irrelevant for our case.
        /// </para></param>
        /// <returns><para>
        /// A <see cref="T:System.Boolean" /> value; <c>true</c> if resetting the component changes its value, otherwise, <c>false</c>.
        /// </para></returns>
        public override bool CanResetValue([CanBeNull] object component)
        {
            // Reset is allowed only after DefaultValue has been assigned at least once.
            return _canResetValue;
        }

        /// <summary>
        /// Gets the current value of the property on a component.
        /// </summary>
        /// <param name="component"><para>
        /// The component with the property for which to retrieve the value; this parameter is irrelevant for our case.
        /// </para></param>
        /// <returns><para>
        /// The value of a property for a given component.
        /// </para></returns>
        public override object GetValue([CanBeNull] object component)
        {
            return _value;
        }

        /// <summary>
        /// Resets the value for this property of the component to the default value.
        /// </summary>
        /// <param name="component"><para>
        /// The component with the property value that is to be reset to the default value; this parameter is irrelevant for our case.
        /// </para></param>
        public override void ResetValue([CanBeNull] object component)
        {
            // The reset assigns the field directly, so it skips the type check and raises no
            // ValueChanged.
            _value = _defaultValue;
        }

        /// <summary>
        /// Sets the value of the component to a different value.
        /// </summary>
        /// <param name="component"><para>
        /// The component with the property value that is to be set; this parameter is irrelevant for our case.
        /// </para></param>
        /// <param name="value"><para>
        /// The new value.
        /// </para></param>
        public override void SetValue([CanBeNull] object component, [CanBeNull] object value)
        {
            // A null value always passes; a non-null value is checked against Type only when
            // RestrictiveType is true.
            if (RestrictiveType && (value != null) && (!Type.IsInstanceOfType(value)))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, "Object of type '{0}' cannot be converted to type '{1}'.",
                    TypeExtensionR.TypeToString(value.GetType(), "", false, TypeNameFormatInfo),
                    TypeExtensionR.TypeToString(Type, "", false, TypeNameFormatInfo)));
            }
            // The value is stored before the event is raised, so handlers read the new value.
            _value = value;
            OnValueChanged(component, EventArgs.Empty);
        }

        /// <summary>
        /// Determines a value indicating whether the value of this property needs to be persisted.
        /// </summary>
        /// <param name="component"><para>
        /// The component with the property to be examined for persistence; this parameter is irrelevant for our case.
        /// </para></param>
        /// <returns><para>
        /// A <see cref="T:System.Boolean" /> value; <c>true</c> if the property should be persisted;
        /// otherwise, <c>false</c>. This implementation always returns <c>false</c>.
        /// </para></returns>
        public override bool ShouldSerializeValue([CanBeNull] object component)
        {
            // Nothing is persisted, so the grid never shows these values in bold as changed.
            return false;
        }

        #endregion

        #region Private fields

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _defaultValue;

        /// <summary>
        /// False until DefaultValue is first set.
        /// </summary>
        private bool _canResetValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _isReadOnly;

        #endregion

        #region PropertyDescriptor overrides

        /// <summary>
        /// Gets the type of the component this property is bound to.
        /// </summary>
        /// <value><para>
        /// A <see cref="T:System.Type" /> representing the type of component this property is bound to.
        /// When the <b>GetValue</b> or <b>SetValue</b> methods are invoked, the object specified
        /// might be an instance of this type. This property is irrelevant for our case.
        /// </para></value>
        [CanBeNull]
        public override Type ComponentType
        {
            // Null because values are held in the descriptor itself, not on a component type.
            get { return null; }
        }

        /// <summary>
        /// Gets a value indicating whether this property is read-only.
        /// </summary>
        /// <value><para>
        /// A <see cref="T:System.Boolean" /> value; <c>true</c> if the property is read-only;
        /// otherwise, <c>false</c>.
        /// </para></value>
        public override bool IsReadOnly
        {
            get { return _isReadOnly; }
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <value><para>
        /// A <see cref="T:System.Type" /> that represents the type of the property.
        /// </para></value>
        [NotNull]
        public override Type PropertyType
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Type>();

#pragma warning disable 162

                return null;

#pragma warning restore 162
            }
        }

        #endregion

        /// <summary>
        /// Checks the object invariant (as defined by the Code Contracts).
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            // Type backs BasePropertyType and the checks in SetValue, so it must never be null.
            Contract.Invariant(Type != null);
        }

        #region IBasePropertyType Members

        /// <summary>
        /// Gets the type of the object used to represent the value of the pseudo-property.
        /// </summary>
        /// <value><para>
        /// A <see cref="T:Type" /> value; the type of the object used to represent
        /// the value of the pseudo-property.
        /// </para></value>
        public Type BasePropertyType
        {
            // Reports Type whether or not RestrictiveType is set.
            get { return Type; }
        }

        #endregion
    }
}
