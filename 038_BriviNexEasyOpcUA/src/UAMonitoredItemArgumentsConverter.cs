/*
 * Lets designers handle UAMonitoredItemArguments: an empty string becomes a new default instance,
 * and an instance becomes an InstanceDescriptor for the parameterless constructor. ConvertTo
 * checks the value's type before the target type. CanConvertTo reports the InstanceDescriptor
 * target. Everything else goes to the expandable object base.
 */
#region Use Directives

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

#endregion

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// A type converter for <see cref="UAMonitoredItemArguments"/>.
    /// </summary>

    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UAMonitoredItemArgumentsConverter : ExpandableObjectConverter
    {
        #region Operations (overridden)

        /// <summary>
        /// Returns true for InstanceDescriptor because ConvertTo builds it directly.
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
            string valueAsString = value as string;
            // Only the exact empty string gives a new default instance; null and other strings go
            // to the base.
            if (valueAsString != null && valueAsString == "")
            {
                return new UAMonitoredItemArguments();
            }

            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            // Check if not null, but cannot be converted
            UAMonitoredItemArguments valueAsType = value as UAMonitoredItemArguments;
            // A non-null value of any other type throws, even for targets other than
            // InstanceDescriptor.
            if ((value != null) && (valueAsType == null))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.UAMonitoredItemArgumentsConverter_ConvertTo_NotAUAMonitoredItemArguments, value.GetType()), "value");
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null value gives an empty string instead of a descriptor.
                if (value == null)
                {
                    return string.Empty;
                }

                ConstructorInfo constructorInfo = typeof(UAMonitoredItemArguments).GetConstructor(Type.EmptyTypes);
                // The same parameterless-constructor descriptor is returned whatever the value
                // holds. The false isComplete flag marks the constructor call as not fully
                // describing the object, so a serializer must still write the remaining state
                // separately.
                return new InstanceDescriptor(constructorInfo, new object[0], false);
            }

            // Other targets use the base conversion.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion
    }
}
