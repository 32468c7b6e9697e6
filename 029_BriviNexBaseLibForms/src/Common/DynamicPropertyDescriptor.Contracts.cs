#if CONTRACTS_FULL // Contract Class
namespace BriviNex.BaseLib.Forms.Common
{
	using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.Contracts;
	using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

	using JetBrains.Annotations;
	using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Extensions;
    using BriviNex.BaseLib.Utilities;

    /// <summary>
    /// Represents a dynamic property that can be added to a <see cref="DynamicProperties"/>.
    /// </summary>
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class DynamicPropertyDescriptor : PropertyDescriptor, IBasePropertyType
    {
		#region Private Fields

		[CanBeNull]
		private object _value;
		[CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object _defaultValue;
		private bool _canResetValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly bool _isReadOnly;

        [CanBeNull]
        private readonly IPropertyDisplayName _propertyDisplayName;

        #endregion

		#region Construction

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        /// <param name="type">The type of the property.</param>
        /// <param name="isReadOnly">Determines whether the property is read only or not.</param>
        /// <param name="attributes">Attributes to be used on the property.</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DynamicPropertyDescriptor([NotNull, LocalizationRequired(false)] string name, [NotNull] Type type, bool isReadOnly, [CanBeNull] Attribute[] attributes)
            : base(name, AttributeUtilities.AddAttribute(attributes, new EditableChildPropertiesAttribute(true)))
		{
            ContractUtils.RequiresNotNull(name, "name");
            ContractUtils.RequiresNotNull(type, "type");
		}

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        /// <param name="type">The type of the property.</param>
        /// <param name="isReadOnly">Determines whether the property is read only or not.</param>
        /// <param name="attributes">Attributes to be used on the property.</param>
        /// <param name="propertyOrder">The custom order of the property.</param>
        internal DynamicPropertyDescriptor([NotNull, LocalizationRequired(false)] string name, [NotNull] Type type, bool isReadOnly, [CanBeNull] Attribute[] attributes, int propertyOrder)
            : base(name, AttributeUtilities.AddAttributes(attributes, new Attribute[] { new PropertyCustomOrderAttribute(propertyOrder), new EditableChildPropertiesAttribute(true) }))
		{
            ContractUtils.RequiresNotNull(name, "name");
            ContractUtils.RequiresNotNull(type, "type");
        }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        internal DynamicPropertyDescriptor([NotNull] IPropertyDisplayName propertyDisplayName, [NotNull] Type type, bool isReadOnly, [CanBeNull] Attribute[] attributes, int propertyOrder)
            : base(propertyDisplayName.DisplayName, AttributeUtilities.AddAttributes(attributes, new Attribute[] { new PropertyCustomOrderAttribute(propertyOrder), new EditableChildPropertiesAttribute(true) }))
		{
            ContractUtils.RequiresNotNull(propertyDisplayName, "propertyDisplayName");
            ContractUtils.RequiresNotNull(type, "type");
        }

		#endregion

        #region Public Properties

        /// <summary>Gets the type of property.</summary>
        /// <value>Value of the Type property.</value>
        [NotNull]
        public Type Type { get; private set; }

		/// <summary>
		/// Gets or sets the value of property.
		/// </summary>
        [CanBeNull]
		public object Value
		{
			get { return GetValue(this); }
			set
			{
				SetValue(this, value);
				OnValueChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Gets or sets the restrictive type flag. If set to true, type of value used with SetValue must
		/// be same or derived from the Type property if this PropertyDescriptor. Default value is false.
		/// </summary>
		public bool RestrictiveType { get; set; }

        /// <summary>
        /// Gets or sets the default property value.
        /// </summary>
        [CanBeNull, SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public object DefaultValue
        {
            get
            {
                return _defaultValue;
            }
            set
            {
                _defaultValue = value;
                _canResetValue = true;
            }
        }

        /// <summary>
        /// Gets or sets the display name format.
        /// </summary>
        [CanBeNull, LocalizationRequired(true)]
        public string DisplayNameFormat { get; set; }

        /// <summary>
        /// Gets or sets information about how to format type names.
        /// </summary>
        [CanBeNull]
        public TypeNameFormatInfo TypeNameFormatInfo { get; set; }

        #endregion

		#region Public Methods

		/// <summary>
		/// Tries to reset the value to default value.
		/// </summary>
        /// <returns>true if value was reset, false if reset was not possible.</returns>
		public bool ResetValue()
		{
			if (CanResetValue(this))
			{
				ResetValue(this);
				return true;
			}
			return false;
		}

		#endregion

		#region Public Overridable Methods

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">The object.</param>
        public override bool Equals(object obj)
        {
            DynamicPropertyDescriptor that = obj as DynamicPropertyDescriptor;
            if (that == null)
                return false;
            return base.Equals(obj) && this.Type == that.Type && this.Value == that.Value && this.RestrictiveType == that.RestrictiveType
                && this._canResetValue == that._canResetValue && this._defaultValue == that._defaultValue && this._isReadOnly == that._isReadOnly && this._propertyDisplayName == that._propertyDisplayName && this._value == that._value;
        }

        /// <summary>Returns a hash code for this instance.</summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Gets the detailed name used to display the property in a browser.
        /// </summary>
        [CanBeNull]
        public override string DisplayName
        {
            get
            {
                if (_propertyDisplayName != null)
                    return _propertyDisplayName.DisplayName;
                if (this.DisplayNameFormat == null)
                    return base.DisplayName;
                return String.Format(CultureInfo.CurrentCulture, this.DisplayNameFormat, TypeUtilitiesR.TypeToString(this.PropertyType, "", false, this.TypeNameFormatInfo), base.DisplayName);
            }
        }

		/// <summary>
		/// Indicates whether reset operation can change the value of the component.
		/// </summary>
		public override bool CanResetValue([CanBeNull] object component)
		{
			return this._canResetValue;
		}

		/// <summary>
		/// Gets the value of a property for given 'component' object.
		/// </summary>
		public override object GetValue([CanBeNull] object component)
		{
			return this._value;
		}

		/// <summary>
		/// Resets a property for given 'component' back to its default value. For our purposes, this means that we
		/// will set it to _defaultValue - or to null if it was not set.
		/// </summary>
		public override void ResetValue([CanBeNull] object component)
		{
            this._value = this._defaultValue;
		}

		/// <summary>
		/// Sets a property for given 'component' object to 'value'.
		/// </summary>
		public override void SetValue([CanBeNull] object component, [CanBeNull] object value)
		{
		    if (this.RestrictiveType && (value != null))
		    {
                if (! this.Type.IsInstanceOfType(value))
                {
                    throw new ArgumentException(
                        String.Format(CultureInfo.CurrentCulture, "Object of type '{0}' cannot be converted to type '{1}'.",
                        TypeUtilitiesR.TypeToString(value.GetType(), "", false, this.TypeNameFormatInfo),
							TypeUtilitiesR.TypeToString(this.Type, "", false, this.TypeNameFormatInfo)));
                }
		    }
		    this._value = value;
			OnValueChanged(component, EventArgs.Empty);
		}

		/// <summary>
		/// There is no need ever to persist the property between IDE sessions.
		/// </summary>
		public override bool ShouldSerializeValue([CanBeNull] object component)
		{
			return false;
		}

		#endregion

		#region Public Overridable Properties

		/// <summary>
		/// The component type of the descriptor.
		/// </summary>
        [CanBeNull]
		public override Type ComponentType
		{
			get { return null; }
		}

		/// <summary>
		/// Indicates if this property may only be read (and not written).
		/// We return the same thing for all objects, it does not depends on the particular object.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return this._isReadOnly; }
		}

		/// <summary>
		/// The type of the property.
		/// </summary>
		[NotNull]
		public override Type PropertyType
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<Type>();
                return null;
			}
		}
    
        #endregion

        #region Interface IBasePropertyType

        public Type BasePropertyType
        {
            get { return this.Type; }
        }

        #endregion

        #region ObjectInvariant

        /// <summary>
        /// Invariants the object.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly, SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.Type != null);
        }

        #endregion

	} // class DynamicPropertyDescriptor
}
#endif
