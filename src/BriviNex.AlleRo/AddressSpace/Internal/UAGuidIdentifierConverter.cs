using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.AddressSpace.Internal
{
    /// <summary>
    /// <see cref="UANodeId.GuidIdentifier"/> converter data for <see cref="PropertyDescriptor"/> attributes.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class UAGuidIdentifierConverter : GuidConverter
    {
        /// <inheritdoc />
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext? context, Type destinationType)
        {
            // Claiming string support lets a property grid show this identifier as editable text
            // even when the base converter would not report it.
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
                // An empty edit clears the value instead of failing to parse as a Guid.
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
            var nullableGuidValue = value as Guid?;

            // We need a special-case for converting to string in order to handle setting
            // properties to empty string
            if (destinationType == typeof(string))
            {
                // The owning node id is only known when the grid passes it as the context
                // instance; without a context the base formatting applies.
                var uaNodeId = (context == null ? null : context.Instance) as UANodeId;

                // In a string-based representation, empty string value is empty -- this makes the value settable.
                if ((uaNodeId != null) && (uaNodeId.NodeIdType != UANodeIdType.Guid) &&
                    (nullableGuidValue.HasValue) && (nullableGuidValue.Value == default(Guid)))
                {
                    return string.Empty;
                }
            }

            // Other destinations, and the Guid-typed node id case, fall through to the standard
            // Guid formatting.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
