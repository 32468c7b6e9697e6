using System;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Property descriptor for a <see cref="FieldInfo"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class FieldInfoDescriptor : PropertyDescriptor
    {
        [NotNull]
        private readonly FieldInfo _fieldInfo;
        private readonly bool _asReadOnly;

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>Returns 'true' if equal, 'false' otherwise.</returns>
        public override bool Equals(object obj)
        {
            FieldInfoDescriptor item = obj as FieldInfoDescriptor;
            // Equality and hash go by the field alone, so two descriptors for the same field match
            // even when only one of them is read-only.
            return item != null && item._fieldInfo.Equals(_fieldInfo);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            return _fieldInfo.GetHashCode();
        }

        /// <summary>
        /// Returns whether resetting an object changes its value.
        /// </summary>
        /// <param name="component">The component to test for reset capability.</param>
        /// <returns>Returns always 'false'.</returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            MessageId = "0#")]
        public override bool CanResetValue(object component)
        {
            // A field has no default to return to, so reset is never offered and ResetValue does
            // nothing.
            return false;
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
            // Static fields ignore the component, so a null component works for them. Instance
            // fields need an instance of the declaring type.
            return _fieldInfo.GetValue(_fieldInfo.IsStatic ? null : component);
        }

        /// <summary>
        /// Resets the value for this property of the component to the default value.
        /// </summary>
        /// <param name="component">The component with the property value that is to be reset to the default value.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            MessageId = "0#")]
        public override void ResetValue(object component)
        {
            // Do nothing.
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
            // A read-only descriptor drops the write silently instead of throwing, so the old
            // value stays.
            if (_asReadOnly)
                return;

            // Constant fields report IsReadOnly, but they are not blocked here and cannot be
            // written through reflection, so callers must check IsReadOnly first.
            _fieldInfo.SetValue(_fieldInfo.IsStatic ? null : component, value);
            // This is raised only after the write succeeded, so handlers added with
            // AddValueChanged see the new value.
            OnValueChanged(component, EventArgs.Empty);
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
            // With false, the grid shows the value in regular type rather than bold as changed
            // from a default.
            return false;
        }

        /// <summary>
        /// Gets the type of the component this property is bound to.
        /// </summary>
        [CanBeNull]
        public override Type ComponentType
        {
            get { return _fieldInfo.DeclaringType; }
        }

        /// <summary>
        /// Gets a value indicating whether this property is read-only.
        /// </summary>
        public override bool IsReadOnly
        {
            // Constant fields are always read-only, whatever setReadOnly was.
            get { return _fieldInfo.GetIsConstant() || _asReadOnly; }
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        [NotNull]
        public override Type PropertyType
        {
            get { return _fieldInfo.FieldType; }
        }
    }
}
