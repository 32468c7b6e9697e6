/*
 * Supplies two expandable type converters for the Alarms&Events descriptor and event-type types.
 * Each turns one exact string into a default instance and leaves all other input to
 * ExpandableObjectConverter. The event-type converter also produces InstanceDescriptor values so
 * an instance can be rebuilt from a constructor call.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{
    #region Specific converter classes




    /// <exclude/>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class AENodeDescriptorConverter : ExpandableObjectConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string stringValue = value as string;
            if (stringValue != null)
            {
                // Only the exact empty string maps to a default descriptor; other strings and
                // non-strings go to the base converter.
                if (stringValue == "")
                {
                    return new AENodeDescriptor();
                }
            }

            return base.ConvertFrom(context, culture, value);
        }
    }




    /// <exclude/>
    internal class AEEventTypeConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Advertising InstanceDescriptor lets ConvertTo below describe a value as a
            // constructor call.
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string stringValue = value as string;
            if (stringValue != null)
            {
                // The comparison is exact and case-sensitive, so "all" is not matched and goes to
                // the base converter.
                if (stringValue == "All")
                {
                    return new AEEventType();
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        [System.Security.SecuritySafeCritical]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            AEEventType aeEventType = value as AEEventType;
            // Null passes this check, while a non-null value of any other type is rejected before
            // any destination is considered.
            if (value != null && aeEventType == null)
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, Resource1.AEEventTypeConverter_ConvertTo_NotAEEventType, value.GetType()),
                    nameof(value)).SetErrorId("BriviNex.{B709C296}");
            }
            if (destinationType == typeof(InstanceDescriptor))
            {
                // For a null value, an empty string is returned in place of an InstanceDescriptor.
                if (value == null)
                {
                    return string.Empty;
                }
                AEEventType instance = aeEventType;
                // The All value is described with the parameterless constructor, the same one
                // ConvertFrom uses for "All".
                if (instance.InternalValue == AEEventTypes.All)
                {
                    return new InstanceDescriptor(typeof(AEEventType).GetConstructor(Type.EmptyTypes), Array.Empty<object>());
                }
                // Any other value is rebuilt through the constructor taking a long, passed its
                // NumericalValue.
                return new InstanceDescriptor(typeof(AEEventType).GetConstructor(new[] { typeof(long) }), new object[] { instance.NumericalValue });
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    #endregion
}
