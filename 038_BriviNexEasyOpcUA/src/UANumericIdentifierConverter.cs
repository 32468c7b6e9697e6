/*
 * Converts the numeric identifier shown inside a UANodeId, building on the Int64 converter. An
 * empty string becomes null. A zero value becomes an empty string when the owning node id, read
 * from context.Instance, is not Numeric-typed. Without a UANodeId in the context, the base
 * Int64Converter handles every conversion.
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
    /// A type converter for a numeric identifier of a UA Node Id.
    /// </summary>

    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UANumericIdentifierConverter : Int64Converter
    {
        #region Operations (overridden)

        /// <summary>
        /// String is always reported as a valid target, whatever the context.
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
            // A cleared field becomes null and is not passed to the base Int64 parsing.
            if (valueAsString != null && valueAsString == string.Empty)
            {
                return null;
            }

            return base.ConvertFrom(context, culture, value);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            // The cast succeeds only for a boxed long; any other type, including a boxed int,
            // gives null and skips the zero check.
            long? valueAsType = value as long?;

            if (destinationType == typeof(string))
            {
                // When the container is UANodeId type, and the value is zero, but
                // the identifier type is not Numeric, leave it empty.
                UANodeId parentValue = (context == null) ? null : context.Instance as UANodeId;
                if (parentValue != null)
                {
                    if (parentValue.NodeIdType != UANodeIdType.Numeric)
                    {
                        // For example, a String-typed node id whose numeric slot is 0 shows "". A
                        // Numeric node id holding 0 falls through, and the base formats it.
                        if ((valueAsType != null) && (valueAsType.Value == 0))
                        {
                            return string.Empty;
                        }
                    }
                }
            }

            // Unblanked values and all non-string targets get the base Int64Converter result.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion
    }
}
