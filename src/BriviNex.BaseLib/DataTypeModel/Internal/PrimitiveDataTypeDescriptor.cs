/*
 * Exposes the properties of the value wrapped by a PrimitiveData instance, so it can be expanded
 * like that underlying object. GetProperties asks the value's own type descriptor for a property
 * list and prefers the list from its TypeConverter. It wraps each property in a
 * ChildComponentPropertyDescriptor that receives GetChildComponent, which turns a PrimitiveData
 * back into its value. GetPropertyOwner uses the same unwrapping, so both paths agree on which
 * object owns the properties.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.DataTypeModel.Internal
{
    class PrimitiveDataTypeDescriptor: CustomTypeDescriptor
    {
        public PrimitiveDataTypeDescriptor([NotNull] ICustomTypeDescriptor parent, [CanBeNull] object instance): base(Check.PassThroughNonNull(parent, nameof(parent)))
        {
            _parent = parent;
            _instance = instance;
        }


        [CanBeNull]
        [ItemNotNull]
        public override PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }


        [CanBeNull]
        [ItemNotNull]
        public override PropertyDescriptorCollection GetProperties([CanBeNull] [ItemNotNull] Attribute[] attributes)
        {
            if (_instance is PrimitiveData primitiveData)
            {
                object component = primitiveData.Value;
                if (component != null)
                {
                    var type = component.GetType();
                    // The provider is looked up from the value instance, not only from its type,
                    // so providers registered for that instance also take part.
                    var descriptor = TypeDescriptor.GetProvider(component).GetTypeDescriptor(type, component);
                    if (descriptor != null)
                    {
                        var propertyDescriptors = new ArrayList();

                        PropertyDescriptorCollection properties = null;
                        var converter = descriptor.GetConverter();
                        // A converter that exists but does not support properties leaves
                        // properties null, and the value then gets no children. The descriptor's
                        // own GetProperties(attributes) is used only when there is no converter at
                        // all. For example, a boxed int, whose standard converter does not support
                        // properties, yields an empty collection.
                        if (converter != null)
                        {
                            if (converter.GetPropertiesSupported())
                            {
                                // The converter is asked with a null context, and the caller's
                                // attribute filter is not passed on in this branch.
                                properties = converter.GetProperties(null, component);
                            }
                        }
                        else
                        {
                            properties = descriptor.GetProperties(attributes);
                        }

                        if (properties != null)
                        {
                            foreach (PropertyDescriptor property in properties)
                            {
                                propertyDescriptors.Add(new ChildComponentPropertyDescriptor(property, GetChildComponent));
                            }
                        }

                        return new PropertyDescriptorCollection(
                            (PropertyDescriptor[]) propertyDescriptors.ToArray(typeof (PropertyDescriptor)));
                    }
                }
            }
            // This is reached when the instance is not PrimitiveData, when its Value is null, or
            // when no type descriptor is returned.
            return PropertyDescriptorCollection.Empty;
        }


        public override object GetPropertyOwner([CanBeNull] PropertyDescriptor pd)
        {
            // Without this override, user could be displaying read-only properties of the child type while editing primitive data.
            return GetChildComponent(_instance) ?? base.GetPropertyOwner(pd);
        }


        /// <summary>
        /// Anything that is not PrimitiveData, including null, is returned unchanged. For a
        /// PrimitiveData the result is its Value, which may itself be null; GetPropertyOwner then
        /// falls back to the base owner.
        /// </summary>
        [CanBeNull]
        object GetChildComponent([CanBeNull] object component)
        {
            if (component is PrimitiveData primitiveData)
            {
                return primitiveData.Value;
            }
            return component;
        }


        [NotNull]
        readonly ICustomTypeDescriptor _parent;
        [CanBeNull]
        readonly object _instance;


        [UsedImplicitly]
        void ObjectInvariant()
        {
        }
    }
}
