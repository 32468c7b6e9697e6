/*
 * Turns an empty string into a new default UAEndpointDescriptor and leaves every other conversion,
 * in either direction, to the expandable object base. Unlike the path converters, it defines no
 * InstanceDescriptor output.
 */
#region Use Directives

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// A type converter for <see cref="UAEndpointDescriptor"/>.
    /// </summary>

    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UAEndpointDescriptorConverter : ExpandableObjectConverter
    {
        #region Operations (overridden)

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string valueAsString = value as string;
            // Null, non-empty strings and non-string values skip this branch and go to the base
            // ConvertFrom.
            if (valueAsString != null && valueAsString == "")
            {
                return new UAEndpointDescriptor();
            }

            return base.ConvertFrom(context, culture, value);
        }

        #endregion
    }
}
