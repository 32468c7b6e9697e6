/*
 * Converts VarType values for designers and string input. CanConvertTo claims InstanceDescriptor,
 * and ConvertTo then builds a descriptor naming the VarType constructor to call: the parameterless
 * one for an empty value, otherwise the Int32 one with the value's number. ConvertFrom maps the
 * string "Empty" to a new VarType. Other conversions go to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;

using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.ComInterop.Internal
{
    internal class VarTypeConverter : ExpandableObjectConverter
    {
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "Declared in base class with null annotation.")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Designer serialization asks for an InstanceDescriptor, and answering true here sends
            // that request to ConvertTo below.
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "Declared in base class with null annotation.")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var stringValue = value as string;
            if (stringValue != null)
            {
                // Only the exact, case-sensitive text "Empty" is handled here. Other strings and
                // non-strings fall through to the base converter.
                if (stringValue == "Empty")
                    return new VarType();
            }
            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "Declared in base class with null annotation.")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            var varTypeValue = value as VarType;
            // A null value passes this check. A non-null object that is not a VarType is rejected
            // before the destination type is examined.
            if ((value != null)  && (varTypeValue == null))
            {
                throw new ArgumentException(String.Format(provider: CultureInfo.CurrentCulture, format: Resource1.VarTypeConverter_ConvertTo_NotAVarType, args: new object[] { value.GetType() }), paramName: nameof(value));
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                // For a null value the result is an empty string, not an InstanceDescriptor.
                if (value == null)
                    return String.Empty;

                // An empty value is rebuilt with the parameterless constructor, so no arguments
                // are passed.
                if (varTypeValue.InternalValue == VarTypes.Empty)
                {
                    ConstructorInfo ctor = typeof(VarType).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(ctor, new object[] { });
                }
                else
                {
                    // Any other value is rebuilt through the Int32 constructor, with
                    // NumericalValue as its single argument.
                    ConstructorInfo ctor = typeof(VarType).GetConstructor(new[] { typeof(Int32) });
#pragma warning disable 618 // Obsolete, but no other way to pass VarType in constructor 
                    return new InstanceDescriptor(ctor, new object[] { varTypeValue.NumericalValue });
#pragma warning restore 618
                }
            }
            // Destinations other than InstanceDescriptor, including string, are handled by the
            // base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
