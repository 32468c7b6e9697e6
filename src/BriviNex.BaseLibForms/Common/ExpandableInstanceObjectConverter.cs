/*
 * Type converter that lists an object's normal properties together with its instance fields, so
 * the designer can expand an object and see both. Base-class properties and field descriptors from
 * PropertyDescriptorUtilities are merged, and if either set is empty the other is returned as-is.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Provides the Properties method for the designer.
    /// </summary>
    [Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [HostProtection(SecurityAction.LinkDemand, SharedState = true)]
    internal class ExpandableInstanceObjectConverter : ExpandableObjectConverter
    {
        [ItemNotNull]
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
            object value, [ItemNotNull] Attribute[] attributes)
        {
            var fromBaseClass = base.GetProperties(context, value, attributes);

            // Only fields are requested here (MemberTypes.Field); the base call above already
            // supplies the properties.
            var instanceMembers = PropertyDescriptorUtilities.GetInstanceMembers(value?.GetType(), attributes,
                false, MemberTypes.Field);

            if (fromBaseClass.Count == 0)
                return instanceMembers;
            if (instanceMembers.Count == 0)
                return fromBaseClass;

            // The merged collection lists properties first, then fields, and no duplicate check is
            // made between the two sets.
            var propertyDescriptorCollection = new PropertyDescriptorCollection(Array.Empty<PropertyDescriptor>());

            foreach (PropertyDescriptor propertyDescriptor in fromBaseClass)
            {
                propertyDescriptorCollection.Add(propertyDescriptor);
            }

            foreach (PropertyDescriptor propertyDescriptor in instanceMembers)
            {
                propertyDescriptorCollection.Add(propertyDescriptor);
            }

            return propertyDescriptorCollection;
        }

        /// <summary>
        /// Always true, so expansion is offered even when the value has no properties or fields.
        /// </summary>
        public override bool GetPropertiesSupported([CanBeNull] ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
