using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using Testing = BriviNex.BaseLib.Testing;
namespace BriviNex.EasyOpc.UA.Implementation;

/// <summary>
/// A type converter for <see cref="UAEventFilter">UAEventFilter</see>; used internally
/// by the <see cref="BaseLib.Runtime.SettingsCollection">SettingsCollection</see> class.
/// </summary>
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
class UAEventFilterConverter : ExpandableObjectConverter
{
    /// <summary>
    /// Returns a value indicating whether this converter can convert an object to the given destination type using
    /// the context.
    /// </summary>
    /// <param name="context">
    /// An <see cref="ITypeDescriptorContext" /> that provides a format context.
    /// </param>
    /// <param name="destinationType">
    /// A <see cref="Type" /> value that represents the type you want to convert to.
    /// </param>
    /// <returns>
    /// True if this converter can perform the conversion; otherwise, False.
    /// </returns>
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        // InstanceDescriptor is claimed so that designer code generation can rebuild the filter
        // through its constructor.
        if (destinationType == typeof(InstanceDescriptor)) 
            return true;

        return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Converts the given value object to the specified type, using the specified context and culture information.
    /// </summary>
    /// <param name="context">
    /// An <see cref="ITypeDescriptorContext" /> that provides a format context.
    /// </param>
    /// <param name="culture">
    /// A <see cref="CultureInfo" /> instance.
    /// </param>
    /// <param name="value">
    /// The <see cref="object" /> to convert.
    /// </param>
    /// <returns>An <see cref="object" /> that represents the converted value.</returns>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // empty value is also recognized
        if (value is string stringValue && (stringValue == String.Empty))
        {
            // An empty string yields a default event filter instead of reaching the base
            // converter.
            return new UAEventFilter();
        }
        // Non-empty strings and other source types go to the base converter.
        return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// Converts the specified value object to a <see cref="UAEventFilter" /> object.
    /// </summary>
    /// <param name="context">
    /// An <see cref="ITypeDescriptorContext" /> that provides a format context.
    /// </param>
    /// <param name="culture">
    /// A <see cref="CultureInfo" /> instance.
    /// </param>
    /// <param name="value">
    /// The <see cref="object" /> to convert.
    /// </param>
    /// <param name="destinationType">
    /// The <see cref="Type" /> to convert the <paramref name="value">value</paramref> parameter to.
    /// </param>
    /// <returns>
    /// An <see cref="object" /> that represents the converted value.
    /// </returns>
    public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value,
        Type destinationType)
    {
        // We allow null value here - it is used when we need to serialize to XML... but let's
        // make sure it really is an event filter.
        if ((value != null) && !(value is UAEventFilter itemValue))
        {
            // Only null or an event filter may pass; any other type is rejected with its actual
            // type named.
            throw ExceptionExtension.SetErrorId(
                new ArgumentException($"The value passed to a type converter is not a {nameof(UAEventFilter)}, but a '{value.GetType()}'.", nameof(value)),
                "BriviNex.{DB1102EC}");
        }

        if (destinationType == typeof(InstanceDescriptor))
        {
            // Do not allow conversion from null to an empty string, which could happen
            // through the expandable object converter.
            if (value == null)
            {
                // A null value becomes an empty string, which ConvertFrom maps back to a default
                // filter.
                return string.Empty;
            }

            // The filter is built with its parameterless constructor and marked incomplete, so its
            // properties are emitted separately.
            return new InstanceDescriptor(typeof(UAEventFilter).GetConstructor(Type.EmptyTypes), null, false);
        }

        // Other destinations use the expandable object behaviour.
        return base.ConvertTo(context, culture, value, destinationType);
    }
}
