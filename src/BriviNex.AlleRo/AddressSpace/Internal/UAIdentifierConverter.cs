/*
 * Converts a node id's Identifier value for type-descriptor based editing. Conversion to string is
 * always declared possible and is produced by UANodeId.GetIdentifierString, while other targets
 * fall back to ExpandableObjectConverter. In the other direction, an empty string becomes null so
 * the value can be cleared, and any other input is handed to the base converter.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.AddressSpace.Internal
{
    /// <summary>
    /// <see cref="UANodeId.Identifier"/> converter data for <see cref="PropertyDescriptor"/> attributes.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class UAIdentifierConverter : ExpandableObjectConverter
    {
        /// <inheritdoc />
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext? context, Type destinationType)
        {
            // String is accepted unconditionally, whatever the context, because ConvertTo handles
            // that target itself.
            if (destinationType == typeof(string))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object? ConvertFrom(ITypeDescriptorContext? context, System.Globalization.CultureInfo? culture, object value)
        {
            // Allow empty string to be interpreted as null
            if ((value is string text) && (text == string.Empty))
            {
                return null;
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object? ConvertTo(
            [CanBeNull] ITypeDescriptorContext? context, [CanBeNull] System.Globalization.CultureInfo? culture,
            [CanBeNull] object? value, Type destinationType)
        {
            // We need a special-case for converting to string
            if (destinationType == typeof(string))
            {
                // Every value, null included, goes to UANodeId.GetIdentifierString, so the string
                // form never comes from the base converter, which would use the value's ToString.
                return UANodeId.GetIdentifierString(value);
            }

            // Every non-string target keeps ExpandableObjectConverter's behaviour unchanged.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
