using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// A type converter class to support storing of <see cref="BindingBag"/> as part of a persisted component.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BindingBagConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Indicates whether this converter can convert an object to the given destination type using the context.
        /// </summary>
        /// <param name="context">
        /// A <see cref="ITypeDescriptorContext"/> that provides a format context.
        /// </param>
        /// <param name="destinationType">
        /// A <see cref="Type"/> that represents the type you want to convert to.
        /// </param>
        /// <returns>
        /// True if this converter can perform the conversion; otherwise, false.
        /// </returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // A null destination type is rejected up front rather than passed on to the base
            // converter.
            PublicNoContract.RequiresNotNull(destinationType, "destinationType");

            // Claiming InstanceDescriptor lets the designer code serializer emit a constructor
            // call for the bag instead of a resource blob.
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given value object to the specified destination type.
        /// </summary>
        /// <param name="context">
        /// A <see cref="ITypeDescriptorContext"/> that provides a format context.
        /// </param>
        /// <param name="culture">
        /// A <see cref="CultureInfo"/> that specifies the culture to represent the number.
        /// </param>
        /// <param name="value">
        /// The <see cref="Object"/> to convert.
        /// </param>
        /// <param name="destinationType">
        /// The <see cref="Type"/> to convert the value parameter to.
        /// </param>
        /// <returns>
        /// An <see cref="Object"/> that represents the converted value.
        /// </returns>
        [SecuritySafeCritical] // for InstanceDescriptor
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value,
            Type destinationType)
        {
            // destinationType is checked before anything else, so a null type throws even when the
            // value would be rejected as well.
            PublicNoContract.RequiresNotNull(destinationType, "destinationType");

            var bindingBag = value as BindingBag;
            // A null value is let through on purpose and handled per destination below; only a
            // non-null value of another type is an error.
            if ((value != null) && (bindingBag == null))
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, Resource1.BindingBagConverter_ConvertTo_NotABindingBag, value.GetType()), "value");

            if (destinationType == typeof(InstanceDescriptor))
            {
                // With no bag to describe, an empty string is returned in place of an
                // InstanceDescriptor.
                if (value == null)
                    return string.Empty;
                // An empty bag is written as a call to the parameterless constructor, so no empty
                // array literal appears in the generated code.
                if (bindingBag.Bindings.Length == 0)
                {
                    ConstructorInfo emptyConstructorInfo = typeof(BindingBag).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(emptyConstructorInfo, null);
                }
                else
                {
                    // Any other bag is rebuilt through the constructor that takes the
                    // IAbstractBinding array, passing the current Bindings array as its only
                    // argument.
                    ConstructorInfo constructorInfo = typeof(BindingBag).GetConstructor(new Type[] { typeof(IAbstractBinding[]) });
                    return new InstanceDescriptor(constructorInfo, new object[] { bindingBag.Bindings });
                }
            }
            // Every destination other than InstanceDescriptor goes to the expandable-object
            // converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

}
