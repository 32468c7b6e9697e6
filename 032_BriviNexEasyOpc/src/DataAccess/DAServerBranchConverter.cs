/*
 * Lets designers and serializers turn a DAServerBranch into constructor code and back. ConvertTo
 * builds an InstanceDescriptor for the parameterless or the string constructor, depending on
 * whether the branch has a name. ConvertFrom maps an empty string to a new unnamed branch. Every
 * other case falls through to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Deriving from ExpandableObjectConverter lets a property grid expand the branch's own
    /// properties.
    /// </summary>
    internal class DAServerBranchConverter : ExpandableObjectConverter
    {
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Advertising InstanceDescriptor support is what makes designer code serialization
            // call ConvertTo below; other targets keep the base answer.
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

            // Only an empty string qualifies: null and non-string values fail the as-cast, and a
            // non-empty string such as "Tags" goes to the base converter.
            if ((strValue != null) && string.IsNullOrEmpty(strValue))
            {
                // The result matches what ConvertTo emits for an unnamed branch, so the two
                // directions agree.
                return new DAServerBranch();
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
            DAServerBranch component = value as DAServerBranch;

            // A null value passes this check; any other object that is not a DAServerBranch is
            // rejected, whatever the destination type.
            if (value != null && component == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.DAServerBranchConverter_ConvertTo_NotADAServerBranch, value.GetType()),
                    "value");
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null branch yields an empty string rather than a descriptor.
                if (value == null)
                    return string.Empty;

                // Picks the shortest constructor that rebuilds the branch: a null or empty Name
                // gives new DAServerBranch(), while a Name of "Tags" gives new
                // DAServerBranch("Tags").
                if (String.IsNullOrEmpty(component.Name))
                {
                    ConstructorInfo constructorInfo = typeof(DAServerBranch).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(constructorInfo, new object[0]);
                }
                else
                {
                    ConstructorInfo constructorInfo =
                        typeof(DAServerBranch).GetConstructor(new Type[] {typeof(string)});
                    return new InstanceDescriptor(constructorInfo, new object[] {component.Name});
                }
            }

            // Other destination types, such as string, are handled by the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
