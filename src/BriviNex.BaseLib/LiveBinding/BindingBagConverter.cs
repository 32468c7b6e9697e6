using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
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
    ///   Converts the value of a <see cref="BindingBag" /> to another type, for example to a
    ///   <see cref="string" />.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BindingBagConverter: ExpandableObjectConverter
    {
        /// <summary>
        ///   Returns whether this converter can convert an object to the given destination type.
        /// </summary>
        /// <returns>
        ///   true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        /// <param name="context">An  <see cref="ITypeDescriptorContext" /> that provides a format context. You can use this object to get additional information about the environment this converter is being invoked from. This may be null, so you should always check. Also, properties on the context object may also return null.</param>
        /// <param name="destinationType">A  <see cref="Type" /> that represents the type you want to convert to.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            PublicNoContract.RequiresNotNull(destinationType, "destinationType");

            // The default InstanceDescriptor implementation.
            if (destinationType == typeof(InstanceDescriptor))
            {
                // An InstanceDescriptor lets the designer serializer write the bag into generated
                // code as a constructor call.
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        ///   Converts an object to the given type.
        /// </summary>
        /// <returns>
        ///   An  <see cref="Object" /> that represents the converted value.
        /// </returns>
        /// <param name="context">An  <see cref="ITypeDescriptorContext" /> that provides a format context. You can use this object to get additional information about the environment this converter is being invoked from. This may be null, so you should always check. Also, properties on the context object may also return null.</param>
        /// <param name="culture">The  <see cref="CultureInfo" /> object to use as the current culture.</param>
        /// <param name="value">The  <see cref="Object" /> to convert.</param>
        /// <param name="destinationType">The  <see cref="Type" /> to convert the <paramref name="value" /> parameter to.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecuritySafeCritical]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            PublicNoContract.RequiresNotNull(destinationType, "destinationType");

            // Null is allowed through. Any other value that is not a BindingBag is rejected before
            // conversion, whatever the destination type, including string.
            BindingBag bindingBag = value as BindingBag;
            if (value != null && bindingBag == null)
            {
                throw new
                    ArgumentException(String.Format(CultureInfo.CurrentCulture,
                    Resource1.BindingBagConverter_ConvertTo_NotABindingBag, value.GetType()), "value");
            }

            // The default InstanceDescriptor implementation.
            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                {
                    return string.Empty;
                }

                // Bindings must not be null here. An empty array is emitted as the parameterless
                // constructor, so the generated code holds no empty array.
                if (bindingBag.Bindings.Length == 0)
                {
                    return new InstanceDescriptor(typeof(BindingBag).GetConstructor(Type.EmptyTypes), null);
                }

                // The designer rebuilds the bag by passing the same array to the
                // IAbstractBinding[] constructor. GetConstructor finds only public constructors,
                // so both constructors looked up here must stay public on BindingBag.
                return new InstanceDescriptor(typeof(BindingBag).GetConstructor(new Type[] { typeof(IAbstractBinding[]) }), new object[] { bindingBag.Bindings });
            }

            // Other destinations, such as string, use ExpandableObjectConverter's handling.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
