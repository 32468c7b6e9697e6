namespace BriviNex.BaseLib.ObjectSpace.Implementation
{
    #region Using directives

    using JetBrains.Annotations;

    using System;
    using System.ComponentModel;
    using System.Globalization;

    #endregion

    /// <summary>
    ///   ExpandableObjectConverter for <see cref="NodeCollection"/>.
    /// </summary>
    /// <remarks>
    ///   NodeCollection needs custom converter because some (all?) standard converters add a newline character
    ///   between the elements, which is not desired for this class.
    /// </remarks>
    internal class NodeCollectionConverter : ExpandableObjectConverter
    {
        /// <summary>
        ///   Returns whether this converter can convert the object to the specified type.
        /// </summary>
        /// <param name="context">
        ///   An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="destinationType">The <see cref="Type" /> to convert to.
        /// </param>
        /// <returns>
        ///   <b>true</b> if <paramref name="destinationType" /> is <b>typeof(string)</b>; otherwise the
        ///   <b>base class</b> implementation is called.
        /// </returns>
        public override bool CanConvertTo(
            [CanBeNull] ITypeDescriptorContext context,
            Type destinationType)
        {
            // Always convertible to string.
            if (destinationType == typeof(string))
            {
                // Claiming string here makes the string path below take the call, so the
                // collection's own ToString is used instead of the base converter's joined text.
                return true;
            }

            // If not, rely on base class.
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        ///   Converts a <see cref="NodeCollection"/> to another type.
        /// </summary>
        /// <param name="context">
        ///   An optional <see cref="ITypeDescriptorContext"/> that provides a format context.
        /// </param>
        /// <param name="culture">
        ///   An optional <see cref="CultureInfo"/> to use as the current culture.
        /// </param>
        /// <param name="value">
        ///   The value to convert.  This should be of type <see cref="NodeCollection" />.
        /// </param>
        /// <param name="destinationType">
        ///   The type to convert the source object to.  This method handles
        ///   conversions to type <see cref="String"/> only.
        /// </param>
        /// <returns>
        ///   An object representing the value for the property.
        /// </returns>
        /// <exception cref="ArgumentException">
        ///   <b>value</b> is not a <b>NodeCollection</b>.
        /// </exception>
        /// <seealso cref="ExpandableObjectConverter.ConvertTo(ITypeDescriptorContext, CultureInfo, Object, Type)"/>
        public override object ConvertTo(
            [CanBeNull] ITypeDescriptorContext context,
            [CanBeNull] CultureInfo culture,
            [CanBeNull] object value,
            Type destinationType)
        {
            // If not null, cast
            NodeCollection nodeCollection = value as NodeCollection;
            // The cast to object forces a reference comparison, so no == operator that
            // NodeCollection may define takes part in this null test.
            if ((value != null) && ((object)nodeCollection == null))
            {
                // Only a non-null value of another type is rejected; null goes on to the
                // destination-specific handling below.
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Resource1.NodeCollectionConverter_ConvertTo_NotANodeCollection,
                        value.GetType()),
                    "value");
            }

            // Only process the conversion if the destination type is string.
            if (destinationType == typeof(string))
            {
                // Check null
                if (value != null)
                {
                    // The text comes entirely from NodeCollection.ToString, so any change to that
                    // method changes what designers show.
                    return nodeCollection.ToString();
                }

                // A null collection is shown as an empty string, never as "null".
                return string.Empty;
            }

            // If not string, use the base class.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
