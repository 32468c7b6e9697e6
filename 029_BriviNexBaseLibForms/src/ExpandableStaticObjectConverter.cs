using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms
{
    #region Class ExpandableStaticObjectConverter

    /// <summary>
    /// A type converter used with <see cref="StaticObject2"/> class.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This PropertyGrid supports expansion of properties for this class,
    /// due to implementation of <see cref="GetProperties(ITypeDescriptorContext, Object, Attribute[])"/>
    /// method.
    /// </para>
    /// </remarks>
    [HostProtection(SecurityAction.LinkDemand, SharedState = true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ExpandableStaticObjectConverter : TypeConverter
    {
        /// <summary>
        /// Returns a collection of properties for the given object value.
        /// </summary>
        /// <returns>
        /// The property descriptor collection.
        /// </returns>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> object, representing the context to which the
        /// property belongs.</param>
        /// <param name="value">The object value to get the properties of.</param>
        /// <param name="attributes">An <see cref="Attribute"/> array that specifies the property attributes to
        /// include in the property collection.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override PropertyDescriptorCollection GetProperties([CanBeNull] ITypeDescriptorContext context, Object value, Attribute[] attributes)
        {
            // A value that is not a StaticObject2 yields a null type and therefore an empty
            // collection, not an exception.
            StaticObject2 obj = value as StaticObject2;
            // Members are editable, setReadOnly being false, and constants are skipped.
            return PropertyDescriptorExtension.GetStaticPropertiesAndFields(obj != null ? obj.ObjectType : null,
                attributes, false, true);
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
