using System;
using System.Globalization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

// ReSharper disable PartialTypeWithSinglePart

namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// Type converter for UANodeDescriptor: picks the constructor for generated code from whether a
    /// node ID, a browse path or both are set.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class UANodeDescriptorConverter : System.ComponentModel.ExpandableObjectConverter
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
                // generate code recreating the descriptor.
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

            // For empty node descriptor, use the null object.
            if (stringValue != null && stringValue == "")
            {
                // Only the exact empty string gives the null descriptor; other strings go to the
                // base converter.
                return new UANodeDescriptor();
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
            var instance = value as UANodeDescriptor;
            if (value != null && instance == null)
            {
                // Any value that is neither null nor a UANodeDescriptor is rejected before the
                // destination type is looked at.
                throw new ArgumentException("The value passed to a type converter is not a UANodeDescriptor, but a '" + value!.GetType() + "'.", nameof(value)).SetErrorId("BriviNex.{AEBAA464}");
            }

            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                if (value == null)
                {
                    // A null value gives an empty string instead of an InstanceDescriptor.
                    return string.Empty;
                }

                // Null and aliased descriptors both use the parameterless constructor; an aliased
                // one is marked incomplete, so its properties are serialized separately.
                if (instance!.IsNull || instance.IsAliased)
                {
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(UANodeDescriptor).GetConstructor(Type.EmptyTypes), new object[] { }, !instance.IsAliased);
                }
                // Each later check relies on the earlier ones having failed: this branch means a
                // node ID only, the next a browse path only, the last both.
                if (!instance.HasBrowsePath)
                {
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(UANodeDescriptor).GetConstructor(new[] { typeof(UANodeId) }), new object[] { instance.NodeId });
                }
                if (!instance.HasNodeId)
                {
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(UANodeDescriptor).GetConstructor(new[] { typeof(Navigation.UABrowsePath) }), new object[] { instance.BrowsePath });
                }
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(UANodeDescriptor).GetConstructor(new[] { typeof(UANodeId), typeof(Navigation.UABrowsePath) }), new object[] { instance.NodeId, instance.BrowsePath });
            }

            return base.ConvertTo(context, culture, value, destinationType!);
        }
    }
}
