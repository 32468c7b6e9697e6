using System;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// Type converter for UAEventFilter: maps an empty string to a default filter and emits a
    /// parameterless constructor call for designer serialization.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class UAEventFilterConverter : System.ComponentModel.ExpandableObjectConverter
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
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                // InstanceDescriptor is claimed here because without it the designer could not
                // generate code recreating the filter.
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
            var stringValue = value as string;

            // For empty event filter, use the null object.
            if (stringValue != null && stringValue == "")
            {
                // Only the exact empty string gives a default filter; other strings go to the base
                // converter.
                return new UAEventFilter();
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
            var instance = value as UAEventFilter;
            if (value != null && instance == null)
            {
                // Any value that is neither null nor a UAEventFilter is rejected before the
                // destination type is looked at.
                throw new ArgumentException("The value passed to a type converter is not a " + nameof(UAEventFilter) + ", but a '" + value!.GetType() + "'.", nameof(value)).SetErrorId("BriviNex.{DB1102EC}");
            }

            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                if (value == null)
                {
                    // A null value gives an empty string instead of an InstanceDescriptor.
                    return string.Empty;
                }

                // The filter is always recreated through its parameterless constructor; false
                // marks it incomplete, so its properties are serialized separately.
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(UAEventFilter).GetConstructor(Type.EmptyTypes), null, false);
            }

            return base.ConvertTo(context, culture, value, destinationType!);
        }
    }
}
