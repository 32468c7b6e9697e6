using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.DataTypeModel.Internal
{
    /// <remarks>
    /// Expanding child properties of a "By Property" enumeration is currently not supported.
    /// Support can be added in the future, if requested by users.
    /// </remarks>
    class EnumerationDataTypeDescriptor: CustomTypeDescriptor
    {
        /// <summary>
        /// Child properties of enumeration values are not expanded, so this descriptor always
        /// reports no properties.
        /// </summary>
        public EnumerationDataTypeDescriptor([NotNull] ICustomTypeDescriptor parent, [CanBeNull] object instance): base(Check.PassThroughNonNull(parent, nameof(parent)))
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
            // The attribute filter is ignored because the result is always empty.
            return PropertyDescriptorCollection.Empty;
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
