/*
 * Converts the opaque byte-array identifier shown inside a UANodeId, building on the array
 * converter. An empty string becomes null. A zero-length array becomes an empty string when the
 * owning node id, read from context.Instance, is not Opaque-typed. With no UANodeId in the
 * context, the base ArrayConverter handles every conversion.
 */
#region Use Directives

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.AddressSpace;

#endregion

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// A type converter for an opaque identifier of a UA Node Id.
    /// </summary>

    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UAOpaqueIdentifierConverter : ArrayConverter
    {
        #region Operations (overridden)

        /// <summary>
        /// String is reported as a valid target in any context.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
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
            // Only the exact empty string becomes null; other input goes to the base
            // ArrayConverter.
            if (valueAsString != null && valueAsString == string.Empty)
            {
                return null;
            }

            return base.ConvertFrom(context, culture, value);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo(ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            object value, Type destinationType)
        {
            // Non-array values and null give a null valueAsType, so they never take the blanking
            // branch.
            byte[] valueAsType = value as byte[];

            if (destinationType == typeof(string))
            {
                // When the container is UANodeId type, and the value is empty, but
                // the identifier type is not Opaque, leave it empty.
                UANodeId parentValue = (context == null) ? null : context.Instance as UANodeId;
                if (parentValue != null)
                {
                    if (parentValue.NodeIdType != UANodeIdType.Opaque)
                    {
                        // Only a zero-length array is blanked. A non-empty array goes to the base
                        // even when the node id is not Opaque, and so does an empty array of an
                        // Opaque node id.
                        if ((valueAsType != null) && (valueAsType.Length == 0))
                        {
                            return string.Empty;
                        }
                    }
                }
            }

            // Everything not blanked above, including non-string targets, gets the base
            // ArrayConverter result.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion
    }
}
