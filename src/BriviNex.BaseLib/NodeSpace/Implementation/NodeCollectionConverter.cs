/*
 * Type converter for NodeCollection that shows the collection as a single line of text and still
 * lets it expand into its properties. Only conversion to string is handled here. Every other
 * destination type goes to ExpandableObjectConverter, after the value's type has been checked.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.NodeSpace.Implementation
{
    internal class NodeCollectionConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext? context, Type destinationType)
        {
            if (destinationType == typeof (string))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
        {
            // Null is allowed through, but any other value that is not a NodeCollection throws
            // before the destination type is looked at, so the base conversions never see it
            // either.
            if (value is not null and not NodeCollection)
            {
                throw new ArgumentException($"The value passed to a type converter is not a {nameof(NodeCollection)}, but a '{value.GetType()}'.", nameof(value)).SetErrorId("BriviNex.{B88801C8}");
            }

            // For string, the text comes from the collection's own ToString, so its format is set
            // there and not in this converter.
            if (destinationType == typeof (string))
            {
                // The null value is handled as empty string.
                return value is null ? string.Empty : ((NodeCollection) value).ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
