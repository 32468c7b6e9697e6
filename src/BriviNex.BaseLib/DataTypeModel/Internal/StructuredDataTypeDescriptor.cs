/*
 * Builds one property for each entry in the FieldData dictionary of a StructuredData instance.
 * Each property is given the description and display name that the instance's data type declares
 * for the field of the same name. Each DictionaryPropertyDescriptor receives the dictionary and
 * the key, so it refers to its entry by name. Instances that are not StructuredData get an empty
 * collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.DataTypeModel.Internal
{
    class StructuredDataTypeDescriptor: CustomTypeDescriptor
    {
        public StructuredDataTypeDescriptor([NotNull] ICustomTypeDescriptor parent, [CanBeNull] object instance): base(Check.PassThroughNonNull(parent, nameof(parent)))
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
            if (!(_instance is StructuredData structuredData))
            {
                return PropertyDescriptorCollection.Empty;
            }
            ArrayList propertyDescriptors = new ArrayList();

            // Properties follow the dictionary's enumeration order, and only keys present in
            // FieldData appear. A field declared by the data type that has no entry here gets no
            // property.
            foreach (var pair in structuredData.FieldData)
            {
                string fieldName = pair.Key;
                List<Attribute> fieldAttributes = new List<Attribute>();
                // A null DataType, or a name that is not found, leaves dataField null. Both checks
                // below are then skipped, and the property carries no extra attributes.
                var dataField = structuredData.DataType?.DataFields.Find(fieldName);
                if (dataField?.Description != null)
                {
                    fieldAttributes.Add(new DescriptionAttribute(dataField.Description));
                }
                if (dataField?.DisplayName != null)
                {
                    fieldAttributes.Add(new DisplayNameAttribute(dataField.DisplayName));
                }
                // An empty attribute list is passed as null rather than as an empty array. For
                // example, a field that has only a display name gets a one-element array.
                PropertyDescriptor propertyDescriptor = new DictionaryPropertyDescriptor(structuredData.FieldData, fieldName,
                    fieldAttributes.Count > 0 ? fieldAttributes.ToArray() : null, false);
                propertyDescriptors.Add(propertyDescriptor);
            }

            return new PropertyDescriptorCollection((PropertyDescriptor[]) propertyDescriptors.ToArray(typeof (PropertyDescriptor)));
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
