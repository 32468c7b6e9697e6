/*
 * Converts ServerDescriptor values for the component model: an empty string converts to a default
 * descriptor, and a descriptor converts to an InstanceDescriptor naming the public constructor and
 * arguments that rebuild it. CanConvertTo announces the InstanceDescriptor target, and ConvertTo
 * builds it by choosing the constructor from the descriptor's state. All other conversions are
 * left to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.Internal
{
    /// <summary>
    /// Converter for the <see cref="ServerDescriptor" /> structure.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class ServerDescriptorConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo([CanBeNull]ITypeDescriptorContext context, System.Type destinationType)
        {
            // Reporting InstanceDescriptor here lets callers ask ConvertTo for a constructor-call
            // description; other destination types defer to the base converter.
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var valueAsString = value as string;
            // Only the exact empty string maps to a default-constructed ServerDescriptor;
            // non-empty strings and other values go to the base, which may reject them.
            if ((valueAsString != null) && (valueAsString == ""))
            {
                return new ServerDescriptor();
            }

            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        public override object ConvertTo([CanBeNull]ITypeDescriptorContext context, [CanBeNull]CultureInfo culture, [CanBeNull]object value, System.Type destinationType)
        {
            var valueAsServerDescriptor = value as ServerDescriptor;
            // A null value passes this check, so only a non-null value of some other type raises
            // ArgumentException.
            if ((value != null) && (valueAsServerDescriptor == null))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, Resource1.ServerDescriptorConverter_ConvertTo_NotAServerDescriptor, value.GetType()),
                    nameof(value));
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                {
                    // For null the result is an empty string rather than an InstanceDescriptor.
                    return string.Empty;
                }

                if (!valueAsServerDescriptor.IsNull)
                {
                    // Picks the fullest constructor: URL plus NetworkSecurity when security is
                    // set, otherwise URL only; a descriptor whose IsNull is true falls through to
                    // the parameterless constructor below.
                    if (!valueAsServerDescriptor.NetworkSecurity.IsNull)
                    {
                        return new InstanceDescriptor(
                            typeof (ServerDescriptor).GetConstructor(new System.Type[]{typeof(string), typeof(NetworkSecurity)}),
                            new object[] { valueAsServerDescriptor.UrlString, valueAsServerDescriptor.NetworkSecurity });
                    }

                    return new InstanceDescriptor(
                        typeof(ServerDescriptor).GetConstructor(new System.Type[] { typeof(string) }),
                        new object[] { valueAsServerDescriptor.UrlString });
                }

                return new InstanceDescriptor(typeof(ServerDescriptor).GetConstructor(System.Type.EmptyTypes), Array.Empty<object>());
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
