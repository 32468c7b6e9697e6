using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    #region Type Converter

    /// <summary>
    /// Provides a type converter to convert <see cref="AEEventType"/> objects to and from various other representations.
    /// </summary>
    internal class AEEventTypeConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Determines if converting to a specific type is supported by this converter.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="destinationType">A <see cref="Type"/> that represents the type to convert to.</param>
        /// <returns><c>true</c> if the converter can perform the requested operation, otherwise <c>false</c>.</returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor support lets designers emit code that constructs this object.
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given object to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <param name="context">A <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">A <see cref="CultureInfo"/> object containing information about the culture of the source.</param>
        /// <param name="value">An object to be converted.</param>
        /// <returns>An object that represents the converted value.</returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var source = value as string;
            // Only the exact, case-sensitive text "All" is handled here. Any other string falls
            // through to the base converter.
            if ((source != null) && (source == AEEventType.DefaultAsString))
                return new AEEventType();
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">A <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">A <see cref="CultureInfo"/> object containing information about the culture of the destination.</param>
        /// <param name="value">The object to convert.</param>
        /// <param name="destinationType">The <see cref="Type"/> to convert the object to.</param>
        /// <returns>An object that represents the converted value.</returns>
        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            var source = value as AEEventType;
            // A non-null value of any other type is rejected up front, so the cast result can be
            // relied on from here onward.
            if ((value != null) && (source == null))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, Resource1.AEEventTypeConverter_ConvertTo_NotAEEventType, value.GetType()),
                    "value");
            }
            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null value turns into an empty string, not an InstanceDescriptor, even when
                // one was requested.
                if (value == null)
                    return string.Empty;
                // The default value is emitted as a call to the parameterless constructor, which
                // gives shorter generated code.
                if (source.InternalValue == AEEventTypes.All)
                {
                    ConstructorInfo ctorAll = typeof(AEEventType).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(ctorAll, new object[] { });
                }
                ConstructorInfo ctor = typeof(AEEventType).GetConstructor(new[] { typeof(long) });
                // Any other value goes through the long constructor, which keeps every bit,
                // including bits outside the named flags.
                return new InstanceDescriptor(ctor, new object[] { source.NumericalValue });
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    #endregion
}
