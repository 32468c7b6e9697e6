/*
 * Lets design-time serialization handle UAMonitoredItemArguments through a TypeConverter.
 * CanConvertTo adds InstanceDescriptor as a target. ConvertTo then describes a non-null value as a
 * call to the parameterless constructor with isComplete false, and turns null into an empty
 * string. ConvertFrom reverses that last case: an empty string becomes a new default
 * UAMonitoredItemArguments. So ConvertTo(null, InstanceDescriptor) yields "", and ConvertFrom("")
 * yields a fresh instance. Every other conversion goes to ExpandableObjectConverter.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.Internal
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Reflection;
    using System.Security;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Testing;

    /// <summary>
    /// Converts <see cref="UAMonitoredItemArguments"/> for design-time serialization.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class UAMonitoredItemArgumentsConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// InstanceDescriptor is accepted whatever the context. Every other destination type is
        /// left to the base converter.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Only the exact empty string is handled here. A null, a non-empty string or a
            // non-string value falls through to the base class.
            var stringValue = value as string;
            if (stringValue != null && stringValue == "")
            {
                return new UAMonitoredItemArguments();
            }
            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            var monitoredItemArguments = value as UAMonitoredItemArguments;
            // A non-null value of another type is rejected before any conversion. The message is
            // formatted with that value's runtime type. A null value is let through.
            if (value != null && monitoredItemArguments == null)
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, Resource1.UAMonitoredItemArgumentsConverter_ConvertTo_NotAUAMonitoredItemArguments, value.GetType()),
                    "value");
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                // Null is written as an empty string so that ConvertFrom can turn it back into a
                // default instance.
                if (value == null)
                {
                    return string.Empty;
                }
                // The descriptor has no constructor arguments, and isComplete is false. A
                // serializer therefore has to write the instance's property values separately.
                ConstructorInfo constructorInfo = typeof(UAMonitoredItemArguments).GetConstructor(Type.EmptyTypes);
                return new InstanceDescriptor(constructorInfo, new object[0], false);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
