using BriviNex.EasyOpc.UA.Utilities;
using System.ComponentModel;
using System.Globalization;

namespace BriviNex.EasyOpc.UA.Implementation;

/// <summary>
/// A type converter for <see cref="UAStatusCode">UAStatusCode</see>; used internally
/// by the <see cref="BaseLib.Runtime.SettingsCollection">SettingsCollection</see> class.
/// </summary>
class UAStatusCodeTypeConverter : ExpandableObjectConverter
{
    /// <summary>
    /// Returns a value indicating whether this converter can convert an object from the given source type to
    /// an object of the <see cref="UAStatusCode" /> type using the context.
    /// </summary>
    /// <param name="context">
    /// An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.
    /// </param>
    /// <param name="sourceType">
    /// A <see cref="T:System.Type" /> value that represents the type you want to convert from.
    /// </param>
    /// <returns>
    /// True if this converter can perform the conversion; otherwise, false.
    /// </returns>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
        // Strings are accepted as a source so that symbolic names and numbers can both be parsed
        // in ConvertFrom.
        if (sourceType == typeof(string))
            return true;

        return base.CanConvertFrom(context, sourceType);
    }

    /// <summary>
    /// Returns a value indicating whether this converter can convert an object to the given destination type using
    /// the context.
    /// </summary>
    /// <param name="context">
    /// An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.
    /// </param>
    /// <param name="destinationType">
    /// A <see cref="T:System.Type" /> value that represents the type you want to convert to.
    /// </param>
    /// <returns>
    /// True if this converter can perform the conversion; otherwise, False.
    /// </returns>
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        // No extra destination types are added; conversion to other types is left to the base
        // converter.
        return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Converts the given value object to an object of the <see cref="UAStatusCode" /> class, using the specified
    /// context and culture information.
    /// </summary>
    /// <param name="context">
    /// An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.
    /// </param>
    /// <param name="culture">
    /// A <see cref="T:System.Globalization.CultureInfo" /> instance. If null is passed, the current culture is
    /// assumed.
    /// </param>
    /// <param name="value">
    /// The <see cref="T:System.Object" /> to convert.
    /// </param>
    /// <returns>An <see cref="T:System.Object" /> that represents the converted value.</returns>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // Parse either text representation or number
        if (value is string valueString)
        {
            // empty value is interpreted as a good/default status
            if (valueString == string.Empty)
            {
                // An empty string gives a default status code, described here as good.
                return new UAStatusCode();
            }

            UACodeBits codeBits;
            // A symbolic code-bits name is tried first, so text that names code bits never reaches
            // numeric parsing.
            if (UACodeBitsUtilities.FindCodeBits(valueString, out codeBits))
            {
                return new UAStatusCode(codeBits);
            }

            // Otherwise, only numeric is left
            return new UAStatusCode((long)(uint)UInt32Converter.ConvertFrom(context, culture, value));
 
        }
        // Non-string sources go to the base converter.
        return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// Converts the given value object to the specified type, using the specified context and culture information.
    /// </summary>
    /// <param name="context">
    /// An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.
    /// </param>
    /// <param name="culture">
    /// A <see cref="T:System.Globalization.CultureInfo" /> instance. If null is passed, the current culture is
    /// assumed.
    /// </param>
    /// <param name="value">
    /// The <see cref="T:System.Object" /> to convert.
    /// </param>
    /// <param name="destinationType">
    /// The <see cref="T:System.Type" /> to convert the <paramref name="value">value</paramref> parameter to.
    /// </param>
    /// <returns>
    /// An <see cref="T:System.Object" /> that represents the converted value.
    /// </returns>
    public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
        [CanBeNull] object value, Type destinationType)
    {
        // Output conversion is entirely the base converter's.
        return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>
    /// Object invariant check method.
    /// </summary>
    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    //
    // Private static fields
    //

    [NotNull]
    private static readonly UInt32Converter UInt32Converter = new UInt32Converter();
}
