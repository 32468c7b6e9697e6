using System;
using System.Globalization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

// ReSharper disable PartialTypeWithSinglePart

namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// Type converter for UAEndpointDescriptor: maps an empty string to the null descriptor and
    /// lets designer serialization rebuild a descriptor from its URL string alone.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class UAEndpointDescriptorConverter : System.ComponentModel.ExpandableObjectConverter
    {
        /// <summary>
        /// Tells whether the converter can convert a source type to the specified destination type.
        /// </summary>
        /// <param name="context">Type descriptor context.</param>
        /// <param name="destinationType">Destination type.</param>
        /// <returns>
        /// True if the converter can convert from the source to the specified destination type.
        /// False otherwise.
        /// </returns>
        public override bool CanConvertTo([CanBeNull] System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor is claimed here because the base converter does not offer it, and
            // without it designer code generation could not recreate the descriptor.
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Convert from string.
        /// </summary>
        /// <param name="context">Type descriptor context.</param>
        /// <param name="culture"><see cref="CultureInfo"/> in case culture related conversions are needed.</param>
        /// <param name="value">Object to convert.</param>
        /// <returns>Converted object.</returns>
        public override object? ConvertFrom(System.ComponentModel.ITypeDescriptorContext? context, CultureInfo? culture, object? value)
        {
            // A non-string value yields null here, which skips the empty check and goes to the
            // base converter.
            var stringValue = value as string;

            // For empty URL, use the null object.
            if (stringValue != null && stringValue == "")
            {
                // Only the exact empty string maps to the null descriptor; whitespace is not
                // trimmed, so "  " goes to the base converter.
                return new UAEndpointDescriptor();
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Convert to a specified destination type.
        /// </summary>
        /// <param name="context">Type descriptor context.</param>
        /// <param name="culture"><see cref="CultureInfo"/> in case culture related conversions are needed.</param>
        /// <param name="value">Object to convert.</param>
        /// <param name="destinationType">Destination type to convert to.</param>
        /// <returns>Converted object.</returns>
        public override object? ConvertTo([CanBeNull] System.ComponentModel.ITypeDescriptorContext? context, [CanBeNull] CultureInfo? culture, [CanBeNull] object? value, Type? destinationType)
        {
            var instance = value as UAEndpointDescriptor;
            if (value != null && instance == null)
            {
                // Any value other than null or a UAEndpointDescriptor is rejected before the
                // destination type is checked, so even string conversions fail for wrong types.
                throw new ArgumentException("The value passed to a type converter is not a " + nameof(UAEndpointDescriptor) + ", but a '" + value!.GetType() + "'.", nameof(value)).SetErrorId("BriviNex.{DBCC0964}");
            }

            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                if (value == null)
                {
                    // A null value gives an empty string, not an InstanceDescriptor, even when one
                    // was requested.
                    return string.Empty;
                }

                // A null descriptor is emitted as a call to the parameterless constructor, so no
                // URL is written into generated code.
                if (instance!.IsNull)
                {
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(UAEndpointDescriptor).GetConstructor(Type.EmptyTypes), null);
                }

                // Only the URL string is carried over; the trailing false marks the descriptor as
                // incomplete, so the designer also serializes the remaining properties.
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(UAEndpointDescriptor).GetConstructor(new[] { typeof(string) }), new string[] { instance.UrlString }, false);
            }

            return base.ConvertTo(context, culture, value, destinationType!);
        }
    }
}
