using System;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Testing;
using AttributeExtension = BriviNex.BaseLib.Forms.Testing.AttributeExtension;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Property descriptor for a <see cref="PropertyInfo"/>.
    /// </summary>
    internal class PropertyInfoDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="propertyInfo">The property to describe.</param>
        /// <param name="addedAttributes">Attributes added to those of the property.</param>
        /// <param name="setReadOnly">if set to <c>true</c> the property is marked as read only.</param>
        internal PropertyInfoDescriptor([NotNull] PropertyInfo propertyInfo, [CanBeNull] Attribute[] addedAttributes,
            bool setReadOnly)
            : base(propertyInfo.Name,
                AttributeExtension.AddAttributes(
                    (Attribute[])propertyInfo.GetCustomAttributes(typeof(Attribute), true), addedAttributes))
        {
            // The descriptor's name is the property name, and its attributes are the property's
            // own, including inherited ones, combined with addedAttributes.
            _propertyInfo = propertyInfo;
            _asReadOnly = setReadOnly;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>Returns 'true' if equal, 'false' otherwise.</returns>
        public override bool Equals(object obj)
        {
            PropertyInfoDescriptor item = obj as PropertyInfoDescriptor;
            // Equality and hash go by the property alone; the read-only flag is ignored.
            return item != null && item._propertyInfo.Equals(_propertyInfo);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            return _propertyInfo.GetHashCode();
        }

        /// <summary>
        /// Returns whether resetting an object changes its value.
        /// </summary>
        /// <param name="component">The component to test for reset capability.</param>
        /// <returns>Returns 'true' if the property is writable and has a default value, 'false' otherwise.</returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            MessageId = "0#")]
        public override bool CanResetValue(object component)
        {
            // Reset is only offered for writable properties whose metadata carries a default.
            // PropertyInfo.GetConstantValue throws InvalidOperationException when there is none.
            if (IsReadOnly)
                return false;

            try
            {
                _propertyInfo.GetConstantValue();
            }
            catch (InvalidOperationException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the current value of the property on a component.
        /// </summary>
        /// <param name="component">The component with the property for which to retrieve the value.</param>
        /// <returns>The value of a property for a given component.</returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            MessageId = "0#")]
        public override object GetValue(object component)
        {
            // Only a public getter counts. A property with a non-public or no getter reads as null
            // instead of throwing.
            MethodInfo getter = _propertyInfo.GetGetMethod();
            if (getter == null)
                return null;

            // Note: This will not work for properties with parameters.
            return getter.Invoke(getter.IsStatic ? null : component, null);
        }

        /// <summary>
        /// Resets the value for this property of the component to the default value.
        /// </summary>
        /// <param name="component">The component with the property value that is to be reset to the default value.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            MessageId = "0#")]
        public override void ResetValue(object component)
        {
            try
            {
                // The reset goes through SetValue, so the read-only flag and a missing public
                // setter still block it. A property without a default is left unchanged.
                SetValue(component, _propertyInfo.GetConstantValue());
            }
            catch (InvalidOperationException)
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Sets the value of the component to a different value.
        /// </summary>
        /// <param name="component">The component with the property value that is to be set.</param>
        /// <param name="value">The new value.</param>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            MessageId = "0#")]
        public override void SetValue(object component, [CanBeNull] object value)
        {
            // Writes to a read-only descriptor are dropped silently.
            if (_asReadOnly)
                return;

            // A non-public setter is treated like a missing one, which matches IsReadOnly.
            MethodInfo setter = _propertyInfo.GetSetMethod();
            if (setter == null)
                return;

            // Note: This will not work for properties with parameters.
            setter.Invoke(setter.IsStatic ? null : component, new[] { value });
        }

        /// <summary>
        /// Returns whether the value of this property on a component should be persisted.
        /// </summary>
        /// <param name="component">The component with the property to be examined for persistence.</param>
        /// <returns>Returns always 'false'.</returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            MessageId = "0#")]
        public override bool ShouldSerializeValue(object component)
        {
            // With false, the grid shows the value in regular type rather than bold.
            return false;
        }

        /// <summary>
        /// Gets the type of the component this property is bound to.
        /// </summary>
        [CanBeNull]
        public override Type ComponentType
        {
            // The descriptor is not tied to a component type; this is always null.
            get { return null; }
        }

        /// <summary>
        /// Gets a value indicating whether this property is read-only.
        /// </summary>
        public override bool IsReadOnly
        {
            // A property without a public setter is read-only regardless of setReadOnly.
            get { return _propertyInfo.GetSetMethod() == null || _asReadOnly; }
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        [CanBeNull]
        public override Type PropertyType
        {
            get { return _propertyInfo.GetReturnedType(); }
        }

        [NotNull]
        private readonly PropertyInfo _propertyInfo;
        private readonly bool _asReadOnly;
    }
}
