/*
 * Shows and edits the identifier of a UANodeId as text. An empty string becomes null, and any
 * value requested as a string is formatted by UANodeId.GetIdentifierString. CanConvertTo reports
 * the string target. Other conversions use the expandable object base.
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
    /// A generic type converter for the identifier of a UA Node Id.
    /// </summary>

    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UAIdentifierConverter : ExpandableObjectConverter
    {
        #region Operations (overridden)

        /// <summary>
        /// String is reported as convertible whatever the context.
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
            // Only the exact empty string maps to null; other input goes to the base ConvertFrom.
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
            if (destinationType == typeof(string))
            {
                // All formatting, null included, is left to UANodeId.GetIdentifierString; context
                // and culture are not used for this target.
                return UANodeId.GetIdentifierString(value);
            }

            // Non-string targets follow the expandable object base behavior.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion
    }
}
