using System;
using System.ComponentModel;
using System.Reflection;
using BriviNex.BaseLib.Extensions.Internal;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Describes a field.
    /// </summary>
    /// <remarks>
    /// Wrapper class around <see cref="FieldInfo"/> that allows a field to be handled as a property.
    /// </remarks>
    internal class FieldInfoDescriptor : PropertyDescriptor
    {
        //------------------------------------------------------------------------------------
        // FieldInfoDescriptor.ObjectInvariant
        //------------------------------------------------------------------------------------

        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
            // Nothing to do.
        }
        
        //------------------------------------------------------------------------------------
        // FieldInfoDescriptor.(fields)
        //------------------------------------------------------------------------------------

        [JetBrains.Annotations.NotNull]
        private readonly FieldInfo _fieldInfo;

        /// <summary>
        /// When true, SetValue drops writes and IsReadOnly reports true, whatever the field itself
        /// allows.
        /// </summary>
        private readonly bool _asReadOnly;
        
        //------------------------------------------------------------------------------------
        // FieldInfoDescriptor.(constructor)
        //------------------------------------------------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="fieldInfo"/> is a null reference.</exception>
        public FieldInfoDescriptor([JetBrains.Annotations.NotNull] FieldInfo fieldInfo,
            [JetBrains.Annotations.CanBeNull] Attribute[] addedAttributes, bool setReadOnly)
            : base(BaseLib.Diagnostics.Check.PassThroughNonNull(fieldInfo, nameof(fieldInfo)).Name,
                Utilities.AttributeUtilities.AddAttributes(
                    (Attribute[]) BaseLib.Diagnostics.Check.PassThroughNonNull(fieldInfo, nameof(fieldInfo)).GetCustomAttributes(typeof(Attribute),
                        true), addedAttributes))
        {
            // fieldInfo already went through Check.PassThroughNonNull in the base-constructor
            // arguments, which run before this body, so the NotNull field is set from a checked
            // value.
            _fieldInfo = fieldInfo;
            _asReadOnly = setReadOnly;
        }

        //------------------------------------------------------------------------------------
        // FieldInfoDescriptor.Equals
        //------------------------------------------------------------------------------------
        
        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="obj"/> and this instance are the same type and represent the same value; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equality rests on the wrapped FieldInfo alone, so two descriptors for the same field
            // are equal even if their read-only flags or added attributes differ.
            FieldInfoDescriptor otherDescriptor = obj as FieldInfoDescriptor;
            if (otherDescriptor != null)
                return otherDescriptor._fieldInfo.Equals(_fieldInfo);
            return false;
        }
        
        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A hash code for the current <see cref="FieldInfoDescriptor"/>.</returns>
        public override int GetHashCode()
        {
            // Hashes the same FieldInfo that Equals compares, so equal descriptors always share a
            // hash code.
            return _fieldInfo.GetHashCode();
        }

        //------------------------------------------------------------------------------------
        // FieldInfoDescriptor.CanResetValue
        //------------------------------------------------------------------------------------

        /// <summary>
        /// When overridden in a derived class, returns whether resetting an object changes its value.
        /// </summary>
        /// <param name="component">
        /// The component to test for reset capability.
        /// </param>
        /// <returns>
        /// true if resetting the component changes its value; otherwise, false.
        /// </returns>
        public override bool CanResetValue(object component)
        {
            // Reset is never offered, and ResetValue matches this by doing nothing.
            return false;
        }

        //------------------------------------------------------------------------------------
        // FieldInfoDescriptor.GetValue
        //------------------------------------------------------------------------------------

        /// <summary>
        /// When overridden in a derived class, gets the current value of the property on a component.
        /// </summary>
        /// <param name="component">
        /// The component with the property for which to retrieve the value.
        /// </param>
        /// <returns>
        /// The value of a property for a given component.
        /// </returns>
        public override object GetValue(object component)
        {
            // A static field ignores the target, so null is passed and any component, even null,
            // reads the shared value. For an instance field the component must be an instance of
            // the declaring type, or reflection throws.
            return _fieldInfo.GetValue(_fieldInfo.IsStatic ? null : component);
        }

        //------------------------------------------------------------------------------------
        // FieldInfoDescriptor.ResetValue
        //------------------------------------------------------------------------------------

        /// <summary>
        /// When overridden in a derived class, resets the value for this property of the component to the default value.
        /// </summary>
        /// <param name="component">
        /// The component with the property value that is to be reset to the default value. 
        /// </param>
        public override void ResetValue(object component)
        {
            // Nothing to do.
        }

        //------------------------------------------------------------------------------------
        // FieldInfoDescriptor.SetValue
        //------------------------------------------------------------------------------------

        /// <summary>
        /// When overridden in a derived class, sets the value of the component to a different value.
        /// </summary>
        /// <param name="component">
        /// The component with the property value that is to be set. 
        /// </param>
        /// <param name="value">
        /// The new value.
        /// </param>
        public override void SetValue(object component, [JetBrains.Annotations.CanBeNull] object value)
        {
            // A read-only descriptor drops the write silently, with no exception thrown and no
            // ValueChanged raised.
            if (_asReadOnly)
                return;
                
            _fieldInfo.SetValue(_fieldInfo.IsStatic ? null : component, value);
            // Raised only after the write, so handlers added through AddValueChanged for this
            // component read the new value.
            OnValueChanged(component, EventArgs.Empty);
        }

        //------------------------------------------------------------------------------------
        // FieldInfoDescriptor.ShouldSerializeValue
        //------------------------------------------------------------------------------------

        /// <summary>
        /// When overridden in a derived class, indicates whether the value of this property needs to be persisted.
        /// </summary>
        /// <param name="component">
        /// The component with the property to be examined for persistence. 
        /// </param>
        /// <returns>
        /// true if the property should be persisted; otherwise, false.
        /// </returns>
        public override bool ShouldSerializeValue(object component)
        {
            // The value is never reported as needing persistence, whether or not it was changed.
            return false;
        }
        
        //------------------------------------------------------------------------------------
        // BaseClass overridden properties
        //------------------------------------------------------------------------------------

        /// <summary>
        /// When overridden in a derived class, gets the type of the component this property is bound to.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Type" /> that represents the type of component this property is bound to.
        /// When <see cref="M:System.ComponentModel.PropertyDescriptor.GetValue(System.Object)" /> or
        /// <see cref="M:System.ComponentModel.PropertyDescriptor.SetValue(System.Object,System.Object)" /> is
        /// invoked, the object specified might be an instance of this type.
        /// </returns>
        [JetBrains.Annotations.CanBeNull]
        public override Type ComponentType
        {
            // For an instance field the component may be a subclass of this declaring type.
            get { return _fieldInfo.DeclaringType; }
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether this property is read-only.
        /// </summary>
        /// <returns>
        /// true if the property is read-only; otherwise, false.
        /// </returns>
        public override bool IsReadOnly
        {
            // A field that GetIsConstant reports as constant is read-only even when setReadOnly
            // was false.
            get { return _fieldInfo.GetIsConstant() || _asReadOnly; }
        }

        /// <summary>
        /// When overridden in a derived class, gets the type of the property.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Type" /> that represents the type of the property.
        /// </returns>
        [JetBrains.Annotations.NotNull]
        public override Type PropertyType
        {
            // Unless an attribute names a converter, the base Converter is looked up from this
            // type.
            get { return _fieldInfo.FieldType; }
        }
    }
}
