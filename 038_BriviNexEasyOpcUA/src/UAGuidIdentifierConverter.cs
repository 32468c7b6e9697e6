/*
 * Converts the Guid identifier shown inside a UANodeId. An empty string becomes null. When the
 * owning node id is not Guid-typed, an empty Guid is shown as an empty string, so unused
 * identifier slots look blank. The owning node id is read from context.Instance. With no context,
 * or an instance that is not a UANodeId, the base GuidConverter handles the conversion.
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
    /// A type converter for a GUID identifier of a UA Node Id.
    /// </summary>

    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UAGuidIdentifierConverter : GuidConverter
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
            // A cleared field yields null and is never passed to the base Guid parsing.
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
            // The cast yields null for anything that is not a boxed Guid, and such values skip the
            // blanking check below.
            Guid? valueAsType = value as Guid?;

            if (destinationType == typeof(string))
            {
                // When the container is UANodeId type, and the value is an empty guid, but
                // the identifier type is not Guid, leave it empty.
                UANodeId parentValue = (context == null) ? null : context.Instance as UANodeId;
                if (parentValue != null)
                {
                    // For example, a Numeric node id whose Guid slot holds Guid.Empty shows "". A
                    // Guid-typed node id holding Guid.Empty goes to the base and is shown in full.
                    if (parentValue.NodeIdType != UANodeIdType.Guid)
                    {
                        if ((valueAsType != null) && (valueAsType.Value == Guid.Empty))
                        {
                            return string.Empty;
                        }
                    }
                }
            }

            // Every case not blanked above, including non-string targets, gets the base
            // GuidConverter's result.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion
    }
}
