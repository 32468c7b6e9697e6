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
	/// A descriptor of a property that is based on <see cref="PropertyInfo"/>.
	/// </summary>
	/// <seealso cref="PropertyDescriptor"/>
	internal class PropertyInfoDescriptor : PropertyDescriptor
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public PropertyInfoDescriptor([NotNull] PropertyInfo propertyInfo, Attribute[] attributes, bool asReadOnly)
			: base(propertyInfo.Name, attributes)
		{
			Contract.Requires<ArgumentNullException>(propertyInfo != null, "propertyInfo");

			_propertyInfo = propertyInfo;
			_asReadOnly = asReadOnly;
		}

		// ------------------------------

		/// <summary>
		/// Property information.
		/// </summary>
		[NotNull]
		private readonly PropertyInfo _propertyInfo;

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
			var propertyInfoDescriptor = obj as PropertyInfoDescriptor;
			if(propertyInfoDescriptor != null)
			{
				return propertyInfoDescriptor._propertyInfo.Equals(_propertyInfo);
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
			return _propertyInfo.GetHashCode();
		}

		// ------------------------------

		/// <summary>
		/// asReadOnly flag.
		/// </summary>
		private readonly bool _asReadOnly;

		// ------------------------------

		/// <summary>
		/// Indicates whether reset will change the value of the property.
		/// </summary>
		/// <param name="component">The component to test for reset capability.</param>
		/// <returns>
		/// <see langword="true"/> if the property is writable and has a constant value; otherwise, <see langword="false"/>.
		/// </returns>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		// ReSharper disable once AnnotateCanBeNullParameter
		public override bool CanResetValue(object component)
		{
			// A read-only descriptor could not apply a reset, so report no reset at once.
			if(IsReadOnly == true)
			{
				return false;
			}
			try
			{
				// Used only as a probe: the value is thrown away, and the exception means there is
				// no constant to reset to.
				_propertyInfo.GetConstantValue();
			}
			catch(InvalidOperationException)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Gets the current value of the property on a component.
		/// </summary>
		/// <returns>
		/// The value of a property for a given component.
		/// </returns>
		/// <param name="component">The component with the property for which to retrieve the value.</param>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		// ReSharper disable once AnnotateCanBeNullParameter
		public override object GetValue(object component)
		{
			var methodInfo = _propertyInfo.GetGetMethod();
			object result;
			if(methodInfo != null)
			{
				// Static getters get a null target, so the component is ignored for them.
				result = methodInfo.Invoke(methodInfo.IsStatic ? null : component, null);
			}
			else
			{
				// A write-only property reads as null rather than throwing.
				result = null;
			}

			return result;
		}

		/// <summary>
		/// Resets the value of the property to its constant value, if it has one.
		/// </summary>
		/// <param name="component">The component with the property value that is to be reset to some default value.</param>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		// ReSharper disable once AnnotateCanBeNullParameter
		public override void ResetValue(object component)
		{
			// We use 'GetConstantValue()' to see whether the member is a 'const'. If it is not, 'InvalidOperationException' is thrown and the method
			// does nothing. Otherwise, the constant value is gathered and set.
			try
			{
				// SetValue still honours _asReadOnly, so a reset on a read-only descriptor does
				// nothing.
				SetValue(component, _propertyInfo.GetConstantValue());
			}
			catch(InvalidOperationException)
			{
				// It's not a constant. Nothing to do.
			}
		}

		/// <summary>
		/// Set the value of the component to a different value.
		/// </summary>
		/// <param name="component">The component with the property value that is to be set.</param>
		/// <param name="value">The new value.</param>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		[SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
		// ReSharper disable once AnnotateCanBeNullParameter
		public override void SetValue(object component, [CanBeNull] object value)
		{
			// As with fields, a write on a read-only descriptor is ignored silently.
			if(_asReadOnly)
			{
			}
			else
			{
				var methodInfo = _propertyInfo.GetSetMethod();
				if(methodInfo != null)
				{
					// No ValueChanged is raised here, unlike FieldInfoDescriptor.SetValue.
					methodInfo.Invoke(methodInfo.IsStatic ? null : component, new[] { value});
				}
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
			var result = false;

			return result;
		}

		// ------------------------------

		/// <summary>
		/// Gets the type of the component this property is bound to.
		/// </summary>
		/// <remarks>
		/// Always returns <see langword="null"/>.
		/// </remarks>
		[CanBeNull]
		public override Type ComponentType
		{
			get
			{
				// For static members, this is null. For instance members, we do not have a 'component',
				// so we cannot use its type.
				Type result = null;
				return result;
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
				// GetSetMethod returns only a public setter, so a property with a private setter
				// counts as read-only.
				return _propertyInfo.GetSetMethod() == null || _asReadOnly;
			}
		}

		/// <summary>
		/// Gets the type of the property.
		/// </summary>
		[CanBeNull]
		public override Type PropertyType
		{
			get
			{
				return _propertyInfo.GetReturnedType();
			}
		}

		// ------------------------------

		/// <summary>
		/// Definition of contract invariants for this type.
		/// </summary>
		[ContractInvariantMethod]
		protected virtual void ObjectInvariant()
		{
			Contract.Invariant(_propertyInfo != null);
		}

		// ------------------------------
	}
}
