/*
 * Provides a type converter for EventSource that keeps the expandable-object behaviour of
 * ExpandableObjectConverter and changes only conversion to string. ConvertTo checks the
 * destination type, then hands EventSource values to ConvertToString, and sends every other value
 * or destination to the base converter.
 */
namespace BriviNex.BaseLib.ComponentModel
{
    #region Using directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics.Contracts;

    #endregion

    #region TypeConverter for EventSource

    internal class EventSourceConverter : ExpandableObjectConverter
    {
        #region Private methods

        [CanBeNull]
        private static object ConvertToString([NotNull] EventSource eventSource)
        {
            ContractUtils.RequiresNotNull(eventSource, nameof(eventSource));

            object result = null;

            return result;
        }

        #endregion

        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            // The destination must be known before it is compared with typeof(string) below.
            PublicNoContract.RequiresNotNull(destinationType, nameof(destinationType));

            if (destinationType == typeof(string))
            {
                // The type test also rejects null, so a null value converted to string falls
                // through to the base converter.
                if (value is EventSource)
                {
                    var eventSource = (EventSource)value;
                    return ConvertToString(eventSource);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    #endregion
}
