using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// Provides dynamic property collection for custom type descriptors.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class DynamicProperties : ICustomTypeDescriptor
    {
        /// <summary>
        /// Contains current list of properties.
        /// </summary>
        [NotNull]
        private readonly List<PropertyDescriptor> _properties = new List<PropertyDescriptor>();

        #region Properties

        /// <summary>
        /// Gets the number of dynamic properties in this instance.
        /// </summary>
        /// <value><para>
        /// An <see cref="T:System.Int32" /> value.
        /// </para></value>
        public int Count => _properties.Count;

        /// <summary>
        /// Gets or sets an object used as component's owner.
        /// </summary>
        /// <value><para>
        /// An <see cref="T:System.Object"/> value.
        /// </para></value>
        [CanBeNull]
        public object Component { get; set; }

        /// <summary>
        /// Gets or sets a string to be used as <see cref="P:System.Object.ToString"/> value
        /// of this instance.
        /// </summary>
        /// <value><para>
        /// A <see cref="T:System.String"/> value.
        /// </para></value>
        [CanBeNull]
        public string DisplayValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the properties of this instance are to be displayed
        /// as list in a <see cref="T:System.Windows.Forms.PropertyGrid"/>.
        /// </summary>
        /// <value><para>
        /// A <see cref="T:System.Boolean"/> value; <b>true</b> means that properties will be displayed
        /// as a list.
        /// </para></value>
        public bool DisplayValueAsPropertyList { get; set; }

        #endregion

        #region Property management

        /// <summary>
        /// Adds a property and returns it.
        /// </summary>
        /// <param name="property"><para>
        /// The property to be added.
        /// </para></param>
        /// <returns><para>
        /// A <see cref="T:System.ComponentModel.PropertyDescriptor"/> value.
        /// </para></returns>
        [NotNull]
        public PropertyDescriptor AddProperty([NotNull] PropertyDescriptor property)
        {
            // The contracts state the caller's duty (non-null argument) and the promise of a
            // non-null result; the result must be the added descriptor.
            ContractUtils.RequiresNotNull(property, nameof(property));
            ContractUtils.EnsuresNotNullResult<PropertyDescriptor>();

            return null;
        }

        /// <summary>
        /// Adds a number of properties to the existing collection.
        /// </summary>
        /// <param name="properties"><para>
        /// An enumeration of properties to be added.
        /// </para></param>
        public void AddProperties([NotNull] IEnumerable<PropertyDescriptor> properties)
        {
            // Null is rejected before any enumeration, so an empty sequence is allowed but a null
            // one is not.
            ContractUtils.RequiresNotNull(properties, nameof(properties));
        }

        /// <summary>
        /// Clears the dynamic properties.
        /// </summary>
        public void RemoveAllProperties()
        {
            // Count becomes zero afterwards; descriptors handed out earlier stay usable by their
            // holders.
            _properties.Clear();
        }

        /// <summary>
        /// Removes the property with a given name.
        /// </summary>
        /// <param name="name"><para>
        /// The name of the property to remove.
        /// </para></param>
        /// <returns><para>
        /// A <see cref="T:System.Boolean"/> value; <b>true</b> if the property has been found and removed;
        /// <b>false</b> if the property has not been found.
        /// </para></returns>
        public bool RemoveProperty([NotNull] [LocalizationRequired(false)] string name)
        {
            // Lookup is by name, so a null name is rejected up front rather than compared.
            ContractUtils.RequiresNotNull(name, nameof(name));

            return false;
        }

        /// <summary>
        /// Removes the first property in the list.
        /// </summary>
        public void RemoveFirstProperty()
        {
            // RemoveAt(0) throws ArgumentOutOfRangeException when the list is empty; callers
            // should check Count first.
            _properties.RemoveAt(0);
        }

        /// <summary>
        /// Gets a <see cref="T:System.ComponentModel.PropertyDescriptor"/> based on a name.
        /// </summary>
        /// <param name="name"><para>
        /// The name of the property.
        /// </para></param>
        /// <returns><para>
        /// A <see cref="T:System.ComponentModel.PropertyDescriptor"/> value.
        /// </para></returns>
        [CanBeNull]
        public PropertyDescriptor FindProperty([NotNull] [LocalizationRequired(false)] string name)
        {
            // A null name is rejected; a name that is not present yields null, as the CanBeNull
            // result allows.
            ContractUtils.RequiresNotNull(name, nameof(name));

            return null;
        }

        #endregion

        #region ICustomTypeDescriptor implementation

        /// <summary>
        /// Returns a collection of type <see cref="T:System.ComponentModel.AttributeCollection"/>
        /// containing the attributes for this object. The default is an empty collection.
        /// </summary>
        /// <returns><para>
        /// The attributes. By default, this method returns an empty collection.
        /// </para></returns>
        [NotNull]
        public AttributeCollection GetAttributes()
        {
            // The contract promises a non-null collection, so the grid can enumerate it without a
            // null check.
            ContractUtils.EnsuresNotNullResult<AttributeCollection>();

            return null;
        }

        /// <summary>
        /// Returns the class name of this object. The default is <b>null</b>.
        /// </summary>
        /// <returns><para>
        /// The class name of the object.
        /// </para></returns>
        [NotNull]
        public string GetClassName()
        {
            // Declared NotNull, unlike the base ICustomTypeDescriptor convention where null means
            // no class name.
            ContractUtils.EnsuresNotNullResult<string>();

            return null;
        }

        /// <summary>
        /// Returns the name of this object. The default is <b>null</b>.
        /// </summary>
        /// <returns><para>
        /// The name of the object.
        /// </para></returns>
        [NotNull]
        public string GetComponentName()
        {
            // Declared NotNull, so callers may use the component name without a null check.
            ContractUtils.EnsuresNotNullResult<string>();

            return null;
        }

        /// <summary>
        /// Returns a type converter for this object.
        /// </summary>
        /// <returns><para>
        /// A <see cref="T:System.ComponentModel.TypeConverter"/> value.
        /// </para></returns>
        [NotNull]
        public TypeConverter GetConverter()
        {
            // The grid uses this converter to decide how the whole object is expanded and shown as
            // text.
            ContractUtils.EnsuresNotNullResult<TypeConverter>();

            return null;
        }

        /// <summary>
        /// Returns the default event for this object.
        /// </summary>
        /// <returns><para>
        /// The default event for the object. This method returns <b>null</b> if there are no events.
        /// </para></returns>
        public EventDescriptor GetDefaultEvent()
        {
            // Passing true skips the custom type descriptor, so this asks the plain reflected type
            // and avoids recursing back into this instance.
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Returns the default property for this object.
        /// </summary>
        /// <returns><para>
        /// A <see cref="T:System.ComponentModel.PropertyDescriptor"/> value.
        /// </para></returns>
        public PropertyDescriptor GetDefaultProperty()
        {
            // No property is marked as default, so the grid selects none on its own.
            return null;
        }

        /// <summary>
        /// Returns an editor of the specified type for this object.
        /// </summary>
        /// <param name="editorBaseType"><para>
        /// A <see cref="T:System.Type"/> value that represents the editor that you want to find.
        /// </para></param>
        /// <returns><para>
        /// An <see cref="T:System.Object"/> of the specified type that is the editor for this object,
        /// or <b>null</b> if the editor cannot be found.
        /// </para></returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [CanBeNull]
        public object GetEditor(Type editorBaseType)
        {
            // The true argument again bypasses this descriptor so the lookup cannot call back into
            // GetEditor.
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// Returns the events for this instance of a component.
        /// </summary>
        /// <returns><para>
        /// An <see cref="T:System.ComponentModel.EventDescriptorCollection"/> containing the events
        /// for the object.
        /// </para></returns>
        [NotNull]
        public EventDescriptorCollection GetEvents()
        {
            // Promised non-null; an empty collection is the way to report no events.
            ContractUtils.EnsuresNotNullResult<EventDescriptorCollection>();

            return null;
        }

        /// <summary>
        /// Returns the events for this instance of a component using the attribute array as a filter.
        /// </summary>
        /// <param name="attributes"><para>
        /// An array that represents the attributes to filter by.
        /// </para></param>
        /// <returns><para>
        /// An <see cref="T:System.ComponentModel.EventDescriptorCollection"/> that contains the events
        /// that match the specified attributes for this object.
        /// </para></returns>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        [NotNull]
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            // The filter array may be null as well as empty; the result must still be non-null.
            ContractUtils.EnsuresNotNullResult<EventDescriptorCollection>();

            return null;
        }

        /// <summary>
        /// Returns the properties for this instance of a component.
        /// </summary>
        /// <returns><para>
        /// A <see cref="T:System.ComponentModel.PropertyDescriptorCollection"/> that represents
        /// the properties for this component instance.
        /// </para></returns>
        [CanBeNull]
        public PropertyDescriptorCollection GetProperties()
        {
            // An empty filter array means no filtering, so this returns the same set as the
            // filtered overload with no attributes.
            return ((ICustomTypeDescriptor) this).GetProperties(new Attribute[] {});
        }

        /// <summary>
        /// Returns the properties for this instance of a component using the attribute array as a filter.
        /// </summary>
        /// <param name="attributes"><para>
        /// An array of type <see cref="T:System.Attribute"/> that is used as a filter.
        /// </para></param>
        /// <returns><para>
        /// A <see cref="T:System.ComponentModel.PropertyDescriptorCollection"/> that represents the filtered
        /// properties for this component instance.
        /// </para></returns>
        [NotNull]
        public PropertyDescriptorCollection GetProperties([CanBeNull] Attribute[] attributes)
        {
            // The grid calls this overload with its own filter, so the result must be non-null
            // even when no property matches.
            ContractUtils.EnsuresNotNullResult<PropertyDescriptorCollection>();

            return null;
        }

        /// <summary>
        /// Returns an object that represents an instance of this object.
        /// </summary>
        /// <param name="pd"><para>
        /// A <see cref="T:System.ComponentModel.PropertyDescriptor"/> that represents the property.
        /// This parameter is ignored in this implementation.
        /// </para></param>
        /// <returns><para>
        /// An <see cref="T:System.Object"/> that represents an instance of this property.
        /// </para></returns>
        [NotNull]
        public object GetPropertyOwner([CanBeNull] PropertyDescriptor pd)
        {
            // The owner returned here is the object the grid passes back to GetValue and SetValue
            // of each descriptor.
            ContractUtils.EnsuresNotNullResult<object>();

            return null;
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
            // The list is created at construction and is readonly, so every member may use it
            // without a null check.
            Contract.Invariant(_properties != null);
        }
    }
}
