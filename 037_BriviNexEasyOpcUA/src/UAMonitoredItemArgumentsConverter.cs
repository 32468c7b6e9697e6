/*
 * Converts monitored item argument objects for designers and property grids. As an expandable
 * converter it lets their properties be edited one by one. Its own additions are that an empty
 * string becomes a default-constructed UAMonitoredItemArguments, and that a value converts to an
 * InstanceDescriptor naming the parameterless constructor; every other type or direction falls
 * through to the base converter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA
{
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UAMonitoredItemArgumentsConverter : ExpandableObjectConverter
    {
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            Justification = "Added [CanBeNull]")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context,
            Type destinationType)
        {
            // Reporting InstanceDescriptor support lets design-time serializers ask ConvertTo for
            // construction code instead of a string.
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            Justification = "Added [CanBeNull]")]
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength",
            Justification = "Performance, this is faster, and clearer.")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture,
            object value)
        {
            // Deserialize the object
            if ((value as string) == "")
                return new UAMonitoredItemArguments();

            // Null, any non-string value and any non-empty string end up here; only "" is handled
            // above.
            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            Justification = "Added [CanBeNull]")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            // Serialize the object

            UAMonitoredItemArguments valueAs =
                value as UAMonitoredItemArguments;
            // Null passes this check and is handled per destination below, while any value that is
            // not UAMonitoredItemArguments is rejected before conversion.
            if ((value != null) && (valueAs == null))
            {
                throw new ArgumentException(
                    String.Format(CultureInfo.CurrentCulture,
                        Resource1.UAMonitoredItemArgumentsConverter_ConvertTo_NotAUAMonitoredItemArguments,
                        value.GetType()),
                    "value");
            }

            // Instance descriptor
            if (destinationType == typeof(InstanceDescriptor))
            {
                // Null becomes an empty string, which ConvertFrom turns back into a fresh default
                // instance.
                if (value == null)
                    return String.Empty;
                ConstructorInfo constructorInfo =
                    typeof(UAMonitoredItemArguments).GetConstructor(Type.EmptyTypes);
                // No constructor arguments, and isComplete false tells the serializer that the
                // constructor alone does not fully describe the object, so its properties are
                // serialized after it.
                return new InstanceDescriptor(constructorInfo, new object[0], false);
            }

            // Otherwise pass it to the base.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
