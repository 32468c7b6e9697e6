using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.ComponentModel.Referencing.Internal
{
    /// <summary>Type converter for the <see cref="EventSource"/> type.</summary>
    internal class EventSourceConverter : ExpandableObjectConverter
    {
        /// <summary>Converts the given value object to a string.</summary>
        [CanBeNull]
        static private object ConvertToString([NotNull] EventSource eventSource)
        {
            // System.Convert.ToString on an object falls back to that object's own ToString.
            ContractUtils.RequiresNotNull(eventSource, nameof(eventSource));
            return System.Convert.ToString(eventSource);
        }

        /// <summary>Converts the given value object to the specified type, using the specified context and culture information.</summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context. You can pass a null reference.</param>
        /// <param name="culture">A CultureInfo. If a null reference is passed, the current culture is assumed.</param>
        /// <param name="value">The object to convert.</param>
        /// <param name="destinationType">The type to convert the object to.</param>
        /// <returns>An Object that represents the converted value.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, [NotNull] Type destinationType)
        {
            // The destination type is checked first; every other pair of value and destination
            // type goes to the base converter.
            PublicNoContract.RequiresNotNull(destinationType, nameof(destinationType));
            // Only a string destination with an EventSource value is handled here.
            if ((destinationType == typeof(string)) && (value is EventSource))
            {
                var eventLogValueSource = (EventSource)value;
                return ConvertToString(eventLogValueSource);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
