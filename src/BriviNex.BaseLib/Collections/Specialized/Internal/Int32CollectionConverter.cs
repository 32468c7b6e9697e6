/*
 * Turns an Int32Collection into a string and parses such a string back, leaving every other type
 * pair to ExpandableObjectConverter. ConvertTo joins the elements with ", " and ConvertFrom splits
 * on ",". The two round-trip because int.Parse accepts the leading space on each piece: the
 * elements 1, 2, 3 become "1, 2, 3", which splits into "1", " 2" and " 3". A null value becomes
 * the empty string, and the empty string parses to an empty collection.
 */
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.Specialized.Internal
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Converts an <see cref="Int32Collection"/> to and from its comma-separated string representation.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class Int32CollectionConverter : ExpandableObjectConverter
{
    //==================================================================================================================
    // Methods

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
        Always.RequiresNotNull(sourceType, nameof(sourceType));

        // String is the only source type added here; any other type is answered by the base
        // converter.
        if (sourceType == typeof(string))
            return true;
        return base.CanConvertFrom(context, sourceType);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns whether this converter can convert an object to the given destination type using the
    /// context.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public override bool CanConvertTo([CanBeNull /* always */] ITypeDescriptorContext context, Type destinationType)
    {
        Always.RequiresNotNull(destinationType, nameof(destinationType));

        if (destinationType == typeof(string))
            return true;
        return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertFrom(
        ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // The empty string is handled separately because Split would return one empty element,
        // which int.Parse rejects. Any other empty piece, as in "1,,2", still makes int.Parse
        // throw FormatException, and a number outside the int range throws OverflowException.
        if (value is string valueText)
            return new Int32Collection(
                from element in (valueText.Length == 0 ? new string[0] : valueText.Split(','))
                select int.Parse(element));
        return base.ConvertFrom(context, culture, value);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Converts the given value object to the specified destination type using the specified context and
    /// arguments.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [SecuritySafeCritical]
    public override object ConvertTo([CanBeNull] ITypeDescriptorContext context,
                                     [CanBeNull] CultureInfo culture,
                                     [CanBeNull] object value, Type destinationType)
    {
        Always.RequiresNotNull(destinationType, nameof(destinationType));

        // The type check runs before the destination type is examined. A non-null value of another
        // type therefore throws ArgumentException for every destination, including ones the base
        // converter could handle.
        Int32Collection valueAsInt32Collection = value as Int32Collection;
        if (value != null && valueAsInt32Collection is null)
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                "The value passed to a type converter is not an Iny32Collection, but a '{0}'.", value.GetType()), nameof(value)).SetErrorId("BriviNex.{F218FE0A}");

        if (destinationType == typeof(string))
        {
            // string.Join calls ToString on each int, and the ", " separator is what ConvertFrom's
            // split and int.Parse undo.
            if (value != null)
                return string.Join(", ", valueAsInt32Collection);
            // Null gives the empty string; fed back to ConvertFrom that yields an empty
            // collection.
            return string.Empty;
        }

        // Other destination types, with a null value or an Int32Collection, are passed to the base
        // converter.
        return base.ConvertTo(context, culture, value, destinationType);
    }
}
}
