using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
	/// <summary>
	/// A descriptor of a property that is based on <see cref="FieldInfo"/>.
	/// </summary>
	/// <seealso cref="PropertyDescriptor"/>
	internal partial class FieldInfoDescriptor : PropertyDescriptor
	{
		// ------------------------------

		/// <summary>
		/// Field information.
		/// </summary>
		[NotNull]
		private readonly FieldInfo _fieldInfo;

		/// <summary>
		/// asReadOnly flag.
		/// </summary>
		private readonly bool _asReadOnly;

		// ------------------------------

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare with the current object.</param>
		/// <returns>
		/// <see langword="true" /> if the specified object is equal to the current object; otherwise, <see langword="false" />.
		/// </returns>
		public override bool Equals(object obj)
		{
			var fieldInfoDescriptor = obj as FieldInfoDescriptor;
			if(fieldInfoDescriptor != null)
			{
				// Equality rests only on the field, so descriptors for the same field with
				// different read-only flags count as equal.
				return fieldInfoDescriptor._fieldInfo.Equals(_fieldInfo);
			}
			return false;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			// Hashes the field alone, matching Equals.
			return _fieldInfo.GetHashCode();
		}

		// ------------------------------

		/// <summary>
		/// Indicates whether reset will change the value of the property.
		/// </summary>
		/// <param name="component">The component to test for reset capability.</param>
		/// <returns>
		/// Always returns <see langword="false"/>.
		/// </returns>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		public override bool CanResetValue(object component)
		{
			return false;
		}

		/// <summary>
		/// Gets the current value of the field on a component.
		/// </summary>
		/// <returns>
		/// The value of a field for a given component.
		/// </returns>
		/// <param name="component">The component with the field for which to retrieve the value.</param>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		public override object GetValue(object component)
		{
			// Static fields ignore the component and read with a null target, so the descriptor
			// works whatever object is shown.
			return _fieldInfo.GetValue(_fieldInfo.IsStatic ? null : component);
		}

		/// <summary>
		/// Does nothing.
		/// </summary>
		/// <param name="component">The component with the property value that is to be reset to the default value.</param>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		public override void ResetValue(object component)
		{
		}

		/// <summary>
		/// Set the value of the component to a different value.
		/// </summary>
		/// <param name="component">The component with the property value that is to be set.</param>
		/// <param name="value">The new value.</param>
		[SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		public override void SetValue(object component, [CanBeNull] object value)
		{
			// A read-only descriptor drops the write silently and raises no ValueChanged.
			if(_asReadOnly)
			{
			}
			else
			{
				// A constant field is also reported as read-only, but this branch does not check
				// for that; only _asReadOnly guards it.
				_fieldInfo.SetValue(_fieldInfo.IsStatic ? null : component, value);
				// Raised only after a successful write, so listeners never see a change that did
				// not happen.
				OnValueChanged(component, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Determines a value indicating whether the value of this property needs to be persisted.
		/// </summary>
		/// <param name="component">The component with the property to be examined for persistence.</param>
		/// <returns>
		/// Always returns <see langword="false"/>.
		/// </returns>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}

		// ------------------------------

		/// <summary>
		/// Gets the type of the component this property is bound to.
		/// </summary>
		[CanBeNull]
		public override Type ComponentType
		{
			get
			{
				// A field inherited through FlattenHierarchy reports its declaring base type, not
				// the type shown in the grid.
				return _fieldInfo.DeclaringType;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this property is read-only.
		/// </summary>
		/// <value><see langword="true"/> if the property is read-only, <see langword="false"/> if the property is read/write.
		/// </value>
		public override bool IsReadOnly
		{
			get
			{
				// Constants can never be written, so they are read-only even when the descriptor
				// was made writable.
				return _fieldInfo.GetIsConstant() || _asReadOnly;
			}
		}

		/// <summary>
		/// Gets the type of the property.
		/// </summary>
		[NotNull]
		public override Type PropertyType
		{
			get
			{
				Contract.Ensures(Contract.Result<Type>() != null);
				return _fieldInfo.FieldType;
			}
		}

		// ------------------------------

		/// <summary>
		/// Definition of contract invariants for this type.
		/// </summary>
		[ContractInvariantMethod]
		protected virtual void ObjectInvariant()
		{
			Contract.Invariant(_fieldInfo != null);
		}

		// ------------------------------
	}
}
