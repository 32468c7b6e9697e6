/*
 * Presents a union value to TypeDescriptor-based consumers as a single property. When the
 * described instance is a UnionData, GetProperties looks up the data field that matches the
 * union's current FieldName in its data type. It copies that field's description and display name
 * into attributes and wraps the UnionData.FieldValue property descriptor in a ValueTypeDescriptor
 * named after the field. Any other instance yields an empty collection.
 */
using System;
using System.ComponentModel;
using System.Collections;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.DataTypeModel.Internal
{
    internal class UnionDataTypeDescriptor : CustomTypeDescriptor
    {
        // Fields

        [NotNull]
        private readonly ICustomTypeDescriptor _parent;

        /// <summary>
        /// The object being described; it is null or a non-union object for descriptors that expose
        /// no properties.
        /// </summary>
        [CanBeNull]
        private readonly object _instance;

        // Construction

        public UnionDataTypeDescriptor([NotNull] ICustomTypeDescriptor parent, [CanBeNull] object instance)
            : base(Check.PassThroughNonNull(parent, nameof(parent)))
        {
            _parent = parent;
            _instance = instance;
        }

        // CustomTypeDescriptor implementation

        [CanBeNull, ItemNotNull]
        public override PropertyDescriptorCollection GetProperties()
        {
            // Delegates to the attribute overload with null, so both overloads build the same
            // collection.
            return GetProperties(null);
        }

        [CanBeNull, ItemNotNull]
        public override PropertyDescriptorCollection GetProperties([CanBeNull, ItemNotNull] Attribute[] attributes)
        {
            // The pattern match also rejects null. For example, a union whose FieldName is "Count"
            // shows one property named Count. If DataType is null, that property still appears,
            // but with no description or display name, and the attribute array passed on is null
            // rather than empty.
            if (_instance is UnionData unionData)
            {
                // Create new collection
                ArrayList propertyDescriptors = new ArrayList();

                // Create derived attribute list
                var attributesList = new System.Collections.Generic.List<Attribute>();

                // Find data field
                DataField dataField = unionData.DataType?.DataFields.Find(unionData.FieldName);

                // Add description from the data field
                if (dataField?.Description != null)
                    attributesList.Add(new DescriptionAttribute(dataField.Description));

                // Add display name from the data field
                if (dataField?.DisplayName != null)
                    attributesList.Add(new DisplayNameAttribute(dataField.DisplayName));

                // Find the union field value property
                PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(typeof(UnionData)).Find(nameof(UnionData.FieldValue), false);

                // Embed original data type property
                var valueTypeDescriptor = new ValueTypeDescriptor(unionData.FieldName, propertyDescriptor, unionData,
                    attributesList.Count > 0 ? attributesList.ToArray() : null);

                // Add the new element to the collection
                propertyDescriptors.Add(valueTypeDescriptor);

                // Return a new one
                return new PropertyDescriptorCollection((
                    PropertyDescriptor[])propertyDescriptors.ToArray(typeof(PropertyDescriptor)));
            }

            // Null and non-union instances expose no properties at all.
            return PropertyDescriptorCollection.Empty;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
