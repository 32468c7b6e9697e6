/*
 * Lets designers and serializers rebuild a DAServerLeaf from constructor code, in the same way as
 * the branch converter but choosing among four constructors. ConvertTo compares the leaf's
 * AccessRights and CanonicalDataType against the DAServerLeaf defaults. It emits the shortest
 * constructor that still carries the name and every non-default value. ConvertFrom maps only an
 * empty string to a new default leaf, and everything else goes to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComInterop;

namespace BriviNex.EasyOpc.DataAccess
{
    internal class DAServerLeafConverter : ExpandableObjectConverter
    {
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo(
            [CanBeNull] ITypeDescriptorContext context,
            Type destinationType
        )
        {
            // Reporting InstanceDescriptor support lets code serialization request the constructor
            // form from ConvertTo.
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value
        )
        {
            // ReSharper disable once UsePatternMatching
            string strValue = value as string;

            // Only an empty string qualifies; null, non-string values and non-empty strings go to
            // the base converter.
            if ((strValue != null) && string.IsNullOrEmpty(strValue))
            {
                return new DAServerLeaf();
            }

            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo(
            [CanBeNull] ITypeDescriptorContext context,
            [CanBeNull] CultureInfo culture,
            [CanBeNull] object value,
            Type destinationType
        )
        {
            DAServerLeaf component = value as DAServerLeaf;

            // Null passes through, but a non-leaf object is rejected before the destination type
            // is looked at.
            if (value != null && component == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.DAServerLeafConverter_ConvertTo_NotADAServerLeaf, value.GetType()),
                    "value");
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null leaf yields an empty string rather than a descriptor.
                if (value == null)
                    return string.Empty;

                // The checks run from the last constructor parameter inward. Once AccessRights
                // differs from its default, all three arguments are emitted even if the data type
                // is the default. The name is dropped only when both other values are default and
                // the name is null or empty.
                if (component.AccessRights == DAServerLeaf.DefaultAccessRights)
                {
                    if (component.CanonicalDataType == DAServerLeaf.DefaultCanonicalDataType)
                    {
                        // With both defaults, a leaf named "Level" becomes new
                        // DAServerLeaf("Level") and an unnamed leaf becomes new DAServerLeaf().
                        if (String.IsNullOrEmpty(component.Name))
                        {
                            ConstructorInfo constructorInfo = typeof(DAServerLeaf).GetConstructor(Type.EmptyTypes);
                            return new InstanceDescriptor(constructorInfo, new object[0]);
                        }
                        else
                        {
                            ConstructorInfo constructorInfo =
                                typeof(DAServerLeaf).GetConstructor(new Type[] {typeof(string)});
                            return new InstanceDescriptor(constructorInfo, new object[] {component.Name});
                        }
                    }
                    else
                    {
                        // Default access rights with a different data type use the two-argument
                        // constructor, which chains to the three-argument one passing
                        // DefaultAccessRights.
                        ConstructorInfo constructorInfo =
                            typeof(DAServerLeaf).GetConstructor(new Type[]
                                {typeof(string), typeof(VarType)});
                        return new InstanceDescriptor(constructorInfo, new object[]
                            {component.Name, component.CanonicalDataType});
                    }
                }
                else
                {
                    // Non-default access rights need the three-argument constructor, and the name
                    // is passed even when it is empty.
                    ConstructorInfo constructorInfo =
                        typeof(DAServerLeaf).GetConstructor(new Type[]
                            {typeof(string), typeof(VarType), typeof(DAAccessRight)});
                    return new InstanceDescriptor(constructorInfo, new object[]
                        {component.Name, component.CanonicalDataType, component.AccessRights});
                }
            }

            // Other destination types are left to the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
