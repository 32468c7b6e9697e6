using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms
{
    #region Class ExpandableInstanceObjectConverter

    /// <summary>
    /// A type converter for objects. But instead of as StaticObject2, it returns their instance members.
    /// </summary>
    /// <seealso cref="ExpandableStaticObjectConverter" />
    [HostProtection(SecurityAction.LinkDemand, SharedState = true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ExpandableInstanceObjectConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Returns a collection of properties for the given object value.
        /// </summary>
        /// <returns>
        /// The property descriptor collection.
        /// </returns>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> object, representing
        /// the context to which the property belongs.</param>
        /// <param name="value">The object value to get the properties of.</param>
        /// <param name="attributes">An <see cref="T:System.Attribute"/> array that specifies the property attributes
        /// to include in the property collection.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value,
            Attribute[] attributes)
        {
            // Members come from the value's runtime type, not from the declared property type.
            ContractUtils.EnsuresNotNullResult<PropertyDescriptorCollection>();
            // Here !true means setReadOnly is false, so members are always editable. A null value
            // throws.
            return PropertyDescriptorExtension.GetInstancePropertiesAndFields(value.GetType(), attributes, !true);
        }

        /// <summary>
        /// Returns a value indicating whether this object supports properties.
        /// By default, this is false.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool GetPropertiesSupported([CanBeNull] ITypeDescriptorContext context)
        {
            return true;
        }
    }

    #endregion
}
