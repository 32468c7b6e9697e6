/*
 * Exposes the static properties and fields of a given type as the property set of one object,
 * which the converter attribute lets type descriptors expand as sub-properties.
 */
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Utilities;


namespace BriviNex.BaseLib.Forms.Common.ComponentModel
{
    /// <summary>Represents an object corresponding to a type.</summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    internal class StaticObject : DynamicProperties
    {
        /// <summary>Constructor.</summary>
        public StaticObject([NotNull] System.Type type)
        {
            // The members found are cast to PropertyDescriptor and added once, at construction;
            // the instance keeps no reference to the type itself.
            AddProperties(PropertyDescriptorUtilities.GetStaticPropertiesAndFields(type, null, false, false).Cast<PropertyDescriptor>());
        }
    }
}
