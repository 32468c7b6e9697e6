/*
 * Type converter that lets DAServerLeaf values be written and read back compactly, mainly through
 * InstanceDescriptor. ConvertTo picks the shortest DAServerLeaf constructor that still reproduces
 * the leaf: it omits trailing arguments while they hold default values. A null leaf becomes an
 * empty string, and ConvertFrom turns an empty or null string back into a default leaf, so the two
 * conversions form a round trip. Every other conversion is passed to ExpandableObjectConverter.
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
    /// <summary>
    /// Makes serialization of <see cref="DAServerLeaf"/> more compact than the standard serialization would be.
    /// </summary>
    internal class DAServerLeafConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Advertising InstanceDescriptor here is what lets a serializer ask ConvertTo for
        /// constructor-based output.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "Empty issue")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Always convert to instance descriptor
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }


        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "N/A")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "Empty issue")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // If it is a string, assuming it is an empty string
            if (value is string stringValue)
            {
                // Only null or empty strings are handled here; any other string falls through to
                // the base converter.
                if (string.IsNullOrEmpty(stringValue))
                {
                    // This is the counterpart of ConvertTo returning string.Empty for a null leaf.
                    return new DAServerLeaf();
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "Empty issue")]
        public override object ConvertTo(
            [CanBeNull] ITypeDescriptorContext context,
            [CanBeNull] CultureInfo culture,
            [CanBeNull] object value,
            Type destinationType
            )
        {
            // If not valid data type
            var serverLeaf = value as DAServerLeaf;
            // Null passes this check and is handled separately, but any non-null value of another
            // type is rejected with its actual type in the message.
            if ((value != null) && (serverLeaf == null))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, Resource1.DAServerLeafConverter_ConvertTo_NotADAServerLeaf, value.GetType()),
                    nameof(value)
                    );
            }

            // Exact type
            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                {
                    // A null leaf gives an empty string rather than an InstanceDescriptor, even
                    // though InstanceDescriptor was requested.
                    return string.Empty;
                }

                // If default access rights
                if (serverLeaf.AccessRights == DAServerLeaf.DefaultAccessRights)
                {
                    // If default data type
                    if (serverLeaf.CanonicalDataType == DAServerLeaf.DefaultCanonicalDataType)
                    {
                        // If no name
                        if (string.IsNullOrEmpty(serverLeaf.Name))
                        {
                            // The checks run from the last constructor argument back to the first.
                            // For example, default rights, default data type and name "Tank" use
                            // the one-argument constructor with ("Tank"), while non-default rights
                            // always use the three-argument constructor, even if the name is
                            // empty.
                            return new InstanceDescriptor(typeof(DAServerLeaf).GetConstructor(Type.EmptyTypes), new object[0]);
                        }

                        // Has name
                        return new InstanceDescriptor(typeof(DAServerLeaf).GetConstructor(new[] { typeof(string) }), new object[] { serverLeaf.Name });
                    }

                    // Has data type
                    return new InstanceDescriptor(
                        typeof(DAServerLeaf).GetConstructor(new[] { typeof(string), typeof(VarType) }),
                        new object[] { serverLeaf.Name, serverLeaf.CanonicalDataType }
                        );
                }

                // Non-default access rights
                return new InstanceDescriptor(
                    typeof(DAServerLeaf).GetConstructor(new[] { typeof(string), typeof(VarType), typeof(DAAccessRight) }),
                    new object[] { serverLeaf.Name, serverLeaf.CanonicalDataType, serverLeaf.AccessRights }
                    );
            }
            // Destinations other than InstanceDescriptor, such as string, are left to
            // ExpandableObjectConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
