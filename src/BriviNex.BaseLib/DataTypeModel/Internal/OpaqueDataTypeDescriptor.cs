/*
 * Gives component-model consumers, such as a property grid, one property for each bit of an
 * OpaqueData instance's Value. The constructor only stores the parent descriptor and the instance.
 * Both GetProperties overloads end in the one that takes attributes. That overload ignores the
 * attribute filter and creates a BitArrayPropertyDescriptor for each bit index.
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
    class OpaqueDataTypeDescriptor: CustomTypeDescriptor
    {
        public OpaqueDataTypeDescriptor([NotNull] ICustomTypeDescriptor parent, [CanBeNull] object instance): base(Check.PassThroughNonNull(parent, nameof(parent)))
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
            // A null instance, or an instance of another type, fails the pattern match and gets
            // the shared empty collection rather than null.
            if (!(_instance is OpaqueData opaqueData))
            {
                return PropertyDescriptorCollection.Empty;
            }
            ArrayList propertyDescriptors = new ArrayList();

            var bitArray = opaqueData.Value;
            // Indexes run from 0 to Count-1, so an empty bit array gives an empty collection, and
            // a 3-bit value gives descriptors for indexes 0, 1 and 2.
            for (int i = 0; i < bitArray.Count; i++)
            {
                PropertyDescriptor propertyDescriptor = new BitArrayPropertyDescriptor(bitArray, i, false);
                propertyDescriptors.Add(propertyDescriptor);
            }

            return new PropertyDescriptorCollection((PropertyDescriptor[]) propertyDescriptors.ToArray(typeof (PropertyDescriptor)));
        }


        [NotNull]
        readonly ICustomTypeDescriptor _parent;
        [CanBeNull]
        readonly object _instance;


        [UsedImplicitlyAttribute]
        void ObjectInvariant()
        {
        }
    }
}
