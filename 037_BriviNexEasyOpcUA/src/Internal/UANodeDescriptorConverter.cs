/*
 * Converts values into UANodeDescriptor instances. The empty string yields a new default
 * descriptor, and any other value, including null, is handed to the ExpandableObjectConverter base
 * conversion.
 */
using System.ComponentModel;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Internal
{
    /// <summary>
    /// Type converter to/from <see cref="UANodeDescriptor"/>.
    /// </summary>
    /// <seealso cref="UANodeDescriptor"/>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.54.1311.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class UANodeDescriptorConverter : ExpandableObjectConverter
    {
        /// <inheritdoc/>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            switch (value as string)
            {
                case "":
                    return new UANodeDescriptor();
            }
            // Non-empty strings and non-string values reach here, so how they are handled is left
            // entirely to the base converter.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
