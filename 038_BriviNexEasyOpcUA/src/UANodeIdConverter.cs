/*
 * Lets designers handle UANodeId values: an empty string becomes a new default node id, and a node
 * id becomes an InstanceDescriptor for one of two public constructors, depending on IsNull.
 * ConvertTo checks the value's type before it looks at the target type. CanConvertTo reports the
 * InstanceDescriptor target that this output needs. Other conversions go to the expandable object
 * base.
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
    /// A type converter for <see cref="UANodeId"/>.
    /// </summary>

    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UANodeIdConverter : ExpandableObjectConverter
    {
        #region Operations (overridden)

        /// <summary>
        /// Returns true for InstanceDescriptor in any context, because ConvertTo handles it.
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
            // Only the exact empty string is matched; everything else, including null, goes to the
            // base.
            if (valueAsString != null && valueAsString == "")
            {
                return new UANodeId();
            }

            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            // Check if not null, but cannot be converted
            UANodeId valueAsType = value as UANodeId;
            // Any non-null value that is not a UANodeId throws before the target is checked.
            if ((value != null) && (valueAsType == null))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.UANodeIdConverter_ConvertTo_NotAUANodeId, value.GetType()), "value");
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null value gives an empty string instead of a descriptor.
                if (value == null)
                {
                    return string.Empty;
                }

                // A non-null node id is rebuilt from its namespace index, its namespace URI string and
                // its identifier object through the (int, string, object) constructor.
                if (!valueAsType.IsNull)
                {
                    ConstructorInfo constructorInfo = typeof(UANodeId).GetConstructor(new[] { typeof(int), typeof(string), typeof(object) });
                    // The argument order must match the (int, string, object) parameter list.
                    // GetConstructor returns null if no public constructor has that exact
                    // signature.
                    return new InstanceDescriptor(constructorInfo, new object[] { valueAsType.NamespaceIndex, valueAsType.NamespaceUriString, valueAsType.Identifier });
                }

                // A node id whose IsNull is true is rebuilt with the parameterless constructor and
                // no arguments.
                ConstructorInfo constructorInfo2 = typeof(UANodeId).GetConstructor(Type.EmptyTypes);
                return new InstanceDescriptor(constructorInfo2, new object[0]);
            }

            // Targets other than InstanceDescriptor use the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion
    }
}
