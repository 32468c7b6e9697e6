using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;

using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.BaseLib.Forms.Testing
{

[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
internal class DynamicPropertyDescriptor : PropertyDescriptor, IBasePropertyType
{
	[CanBeNull]
	private object _value;

	[CanBeNull]
	private object _defaultValue;

	private bool _canResetValue;

	private readonly bool _isReadOnly;

	[CanBeNull]
	private readonly IPropertyDisplayName _propertyDisplayName;

	[NotNull]
	public Type Type {get; private set;}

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

	public bool RestrictiveType {get; set;}

	[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")] [CanBeNull]
	public object DefaultValue
	{
		get { return _defaultValue; }
		set
		{
			_defaultValue = value;
			// Reset becomes possible only after a default is assigned, and assigning null still
			// allows it, resetting the value to null.
			_canResetValue = true;
		}
	}

	///<summary>
	/// Display name format. If 'null' (default), no formatting is done when the DisplayName is obtained.
	/// The format string contains the numbers of the variant type and the name of the property; the format index 0 means the variant type,
	/// and the format index 1 means the name of the property.
	/// Example: "{0}: {1}".
	///</summary>
	[LocalizationRequired(true)] [CanBeNull]
	public string DisplayNameFormat {get; set;}

	///<summary>
	/// Options controling how the name of the type is built for the display name; applies only if DisplayNameFormat is used.
	///</summary>
	[CanBeNull]
	public TypeNameFormatInfo TypeNameFormatInfo {get; set;}

	///<summary>
	/// Causes the system to revert back to its default value.
	///</summary>
	///<returns>
	/// Whether no exception occurred.
	///</returns>
	public bool ResetValue()
	{
		bool result;
		// Returns false without changing the value when no default has been assigned.
		if (CanResetValue(this))
		{
			ResetValue(this);
			result = true;
		}
		else
			result = false;
		return result;
	}

	///<summary>
	/// Determines whether the specified object is equal to the current object.
	///</summary>
	///<param name="obj">
	/// The object to compare with the current object. 
	///</param>
	public override bool Equals(object obj)
	{
		// Values are compared by reference with ==, so equal boxed values held in different boxes
		// are not equal.
		DynamicPropertyDescriptor p = obj as DynamicPropertyDescriptor;
		// ReSharper disable BadBracesSpaces
		return (p != null) && base.Equals(obj) && (Type == p.Type) && (Value == p.Value) && (RestrictiveType == p.RestrictiveType) &&
			(_canResetValue == p._canResetValue) && (_defaultValue == p._defaultValue) && (_isReadOnly == p._isReadOnly) && (_propertyDisplayName == p._propertyDisplayName) &&
			(_value == p._value);
		// ReSharper restore BadBracesSpaces
	}

	///<summary>
	/// Returns the hash code for this instance.
	///</summary>
	public override int GetHashCode()
	{
		// Uses only the base hash, which stays consistent with Equals because Equals also requires
		// base.Equals.
		return base.GetHashCode();
	}

	#region PropertyDescriptor Members

	[CanBeNull]
	public override string DisplayName
	{
		get
		{
			// A display-name provider overrides DisplayNameFormat completely.
			if (_propertyDisplayName != null)
				return _propertyDisplayName.DisplayName;
			if (DisplayNameFormat == null)
				return base.DisplayName;
			// Index 0 receives the property type name built with TypeNameFormatInfo and index 1
			// the base display name; for example "{0}: {1}" gives "Int32: Count".
			return string.Format(CultureInfo.CurrentCulture, DisplayNameFormat, PropertyType.TypeToString("", false, TypeNameFormatInfo), base.DisplayName);
		}
	}

	public override bool CanResetValue([CanBeNull] object component)
	{
		return _canResetValue;
	}

	public override object GetValue([CanBeNull] object component)
	{
		return _value;
	}

	public override void ResetValue([CanBeNull] object component)
	{
		_value = _defaultValue;
	}

	public override void SetValue([CanBeNull] object component, [CanBeNull] object value)
	{
		// Null is always accepted, even for value types; a type check is made only when
		// RestrictiveType is true.
		if (RestrictiveType && (value != null) && !Type.IsInstanceOfType(value))
			throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Object of type '{0}' cannot be converted to type '{1}'.",
				value.GetType().TypeToString("", false, TypeNameFormatInfo), Type.TypeToString("", false, TypeNameFormatInfo)));
		_value = value;
		// SetValue raises ValueChanged, so setting Value raises it a second time with this
		// descriptor as the component.
		OnValueChanged(component, EventArgs.Empty);
	}

	public override bool ShouldSerializeValue([CanBeNull] object component)
	{
		return false;
	}

	[CanBeNull]
	public override Type ComponentType
	{
		// No component type is bound, so GetValue and SetValue ignore the component argument and
		// keep the value in this descriptor.
		get { return null; }
	}

	public override bool IsReadOnly
	{
		get { return _isReadOnly; }
	}

	[NotNull]
	public override Type PropertyType
	{
		get
		{
			Type result = Type;
			return result;
		}
	}

	#endregion

	#region IBasePropertyType Members

	public Type BasePropertyType
	{
		get{ return Type;}
	}

	#endregion

	[ContractInvariantMethod]
	private void ObjectInvariant()
	{
		Contract.Invariant(Type != null);
	}
}
}
