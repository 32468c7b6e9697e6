/*
 * Turns DAPropertyDescriptor values into InstanceDescriptor objects naming a constructor and its
 * arguments for designer code generation, and maps an empty string back to a default descriptor.
 * ConvertTo checks the value's type, then chooses an overload taking the qualified name, the
 * property id, or both, depending on which of them is set. Other conversions go to
 * ExpandableObjectConverter.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    internal class DAPropertyDescriptorConverter : System.ComponentModel.ExpandableObjectConverter
    {
        /// <summary>
        /// InstanceDescriptor is always reported as a supported target; other targets are the base
        /// converter's decision.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value)
        {
            // Only the exact empty string maps to a parameterless-constructed descriptor;
            // everything else goes to the base converter.
            if (value is string stringValue && stringValue == "")
            {
                return new DAPropertyDescriptor();
            }
            return base.ConvertFrom(context, culture, value);
        }

        [System.Security.SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] System.ComponentModel.ITypeDescriptorContext context, [CanBeNull] System.Globalization.CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            // Verify the type of the value
            if (value != null)
            {
                // Checked before the destination, so a foreign type throws ArgumentException for
                // every destination; null passes.
                if (!(value is DAPropertyDescriptor))
                {
                    throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        Resource1.DAPropertyDescriptorConverter_ConvertTo_NotADAPropertyDescriptor,
                        value.GetType()), nameof(value));
                }
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                {
                    // A null value yields an empty string instead of an InstanceDescriptor.
                    return string.Empty;
                }
                var daPropertyDescriptor = (DAPropertyDescriptor)value;

                // A descriptor reporting IsNull is rebuilt with the parameterless constructor.
                if (daPropertyDescriptor.IsNull == true)
                {
                    var constructorInfo = typeof(DAPropertyDescriptor).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(constructorInfo, new object[] { });
                }

                // The property id test comes first, so a null id selects the string overload even
                // when the qualified name is empty; the name is passed in its ToString form.
                if (daPropertyDescriptor.PropertyId.IsNull)
                {
                    var constructorInfo = typeof(DAPropertyDescriptor).GetConstructor(new Type[]
                    { typeof(string) });
                    return new InstanceDescriptor(constructorInfo, new object[]
                    { daPropertyDescriptor.QualifiedName.ToString() });
                }

                // Reached only with a non-null property id, so an empty qualified name lets the
                // id-only overload carry everything needed.
                if (daPropertyDescriptor.QualifiedName.IsEmpty)
                {
                    var constructorInfo = typeof(DAPropertyDescriptor).GetConstructor(new Type[]
                    { typeof(DAPropertyId) });
                    return new InstanceDescriptor(constructorInfo, new object[]
                    { daPropertyDescriptor.PropertyId });
                }
                {
                    // Both members are set here, so the two-argument overload passes the id and
                    // the name's string form.
                    var constructorInfo = typeof(DAPropertyDescriptor).GetConstructor(new Type[]
                    { typeof(DAPropertyId), typeof(string) });
                    return new InstanceDescriptor(constructorInfo, new object[]
                    { daPropertyDescriptor.PropertyId, daPropertyDescriptor.QualifiedName.ToString() });
                }
            }

            // Other destinations are handled by the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
