/*
 * Presents each element of a SequenceData instance as an indexed property for component-model
 * consumers such as a property grid. The parameterless GetProperties forwards to the overload that
 * takes attributes. That overload ignores the attributes and builds one ListPropertyDescriptor per
 * position in the element list. Instances that are not SequenceData get the shared empty
 * collection.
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
    class SequenceDataTypeDescriptor: CustomTypeDescriptor
    {
        public SequenceDataTypeDescriptor([NotNull] ICustomTypeDescriptor parent, [CanBeNull] object instance): base(Check.PassThroughNonNull(parent, nameof(parent)))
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
            if (!(_instance is SequenceData sequenceData))
            {
                return PropertyDescriptorCollection.Empty;
            }
            ArrayList propertyDescriptors = new ArrayList();

            var list = sequenceData.Elements;
            // Each descriptor receives the list itself together with its index. A list of 4
            // elements yields descriptors for indexes 0 to 3, and an empty list yields an empty
            // collection.
            for (int i = 0; i < list.Count; i++)
            {
                PropertyDescriptor propertyDescriptor = new ListPropertyDescriptor(list, i, false);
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
