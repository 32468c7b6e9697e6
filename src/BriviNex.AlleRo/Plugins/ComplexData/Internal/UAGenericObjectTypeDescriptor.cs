using System;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.ComplexData;

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData.Internal
{
    /// <summary>
    /// A type descriptor for <see cref="UAGenericObject"/> that shows the members of its generic data in place of the
    /// generic data property itself, so that a property grid presents the object by its contents.
    /// </summary>
    internal sealed class UAGenericObjectTypeDescriptor : CustomTypeDescriptor
    {
        public UAGenericObjectTypeDescriptor([NotNull] ICustomTypeDescriptor parent, [CanBeNull] object instance)
            : base(Check.PassThroughNonNull(parent, nameof(parent)))
        {
            _instance = instance;
        }

        [NotNull]
        public override PropertyDescriptorCollection GetProperties() => GetProperties(null);

        [NotNull]
        public override PropertyDescriptorCollection GetProperties([CanBeNull] Attribute[] attributes)
        {
            PropertyDescriptorCollection ownProperties = base.GetProperties(attributes);
            // Without generic data there is nothing to show in its place.
            if (!(_instance is UAGenericObject { GenericData: { } genericData }))
                return ownProperties;

            var properties = ownProperties.Cast<PropertyDescriptor>()
                .Where(property => property.Name != nameof(UAGenericObject.GenericData))
                .Concat(TypeDescriptor.GetProperties(genericData, attributes).Cast<PropertyDescriptor>())
                .ToArray();
            return new PropertyDescriptorCollection(properties);
        }

        [CanBeNull]
        public override object GetPropertyOwner([CanBeNull] PropertyDescriptor pd)
        {
            // The members of the generic data are read from the generic data; the object's own ones from the object.
            if ((pd != null) && (_instance is UAGenericObject { GenericData: { } genericData }) &&
                (pd.ComponentType.IsInstanceOfType(genericData)) && !pd.ComponentType.IsInstanceOfType(_instance))
                return genericData;
            return _instance;
        }

        [CanBeNull]
        private readonly object _instance;
    }
}
