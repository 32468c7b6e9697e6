/*
 * Lets designers edit and serialize UABrowsePathElement values: the string "/" becomes a default
 * element, and an element becomes an InstanceDescriptor whose constructor depends on which of its
 * properties matter. ConvertTo checks the value's type first and then picks one of three
 * constructors. CanConvertTo reports the InstanceDescriptor target that this relies on. Everything
 * else goes to the expandable object base.
 */
#region Use Directives

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.AddressSpace;

#endregion

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// A type converter for <see cref="UABrowsePathElement"/>.
    /// </summary>

    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UABrowsePathElementConverter : ExpandableObjectConverter
    {
        #region Operations (overridden)

        /// <summary>
        /// Returns true for InstanceDescriptor because ConvertTo handles that target directly.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string valueAsString = value as string;
            // Unlike the sibling converters, this one matches "/" rather than the empty string; an
            // empty string falls through to the base.
            if (valueAsString != null && valueAsString == "/")
            {
                return new UABrowsePathElement();
            }

            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            // Check if not null, but cannot be converted
            UABrowsePathElement valueAsType = value as UABrowsePathElement;
            // Any non-null value that is not an element throws before the target type is checked;
            // null is allowed.
            if ((value != null) && (valueAsType == null))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.UABrowsePathElementConverter_ConvertTo_NotAUABrowsePathElement, value.GetType()), "value");
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null element gives an empty string rather than a descriptor.
                if (value == null)
                {
                    return string.Empty;
                }

                // When the reference type is not implied, the four-argument constructor is used,
                // so ReferenceTypeId and IncludeSubtypes are kept along with the element type and
                // the target name.
                if (!valueAsType.ReferenceTypeImplied)
                {
                    ConstructorInfo constructorInfo = typeof(UABrowsePathElement).GetConstructor(
                        new[] { typeof(UABrowsePathElementType), typeof(UAQualifiedName), typeof(UANodeId), typeof(bool) });
                    return new InstanceDescriptor(constructorInfo, new object[] { valueAsType.ElementType, valueAsType.TargetName,
                        valueAsType.ReferenceTypeId, valueAsType.IncludeSubtypes});
                }

                // The reference type is implied and the element is not null: only the element type
                // and the target name are passed, through the two-argument constructor.
                if (!valueAsType.IsNull)
                {
                    ConstructorInfo constructorInfo = typeof(UABrowsePathElement).GetConstructor(
                        new[] { typeof(UABrowsePathElementType), typeof(UAQualifiedName) });
                    return new InstanceDescriptor(constructorInfo, new object[] { valueAsType.ElementType, valueAsType.TargetName });
                }

                // The reference type is implied and IsNull is true: the parameterless constructor,
                // with no arguments.
                ConstructorInfo constructorInfo2 = typeof(UABrowsePathElement).GetConstructor(Type.EmptyTypes);
                return new InstanceDescriptor(constructorInfo2, new object[0]);
            }

            // Targets other than InstanceDescriptor are left to the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion
    }
}
