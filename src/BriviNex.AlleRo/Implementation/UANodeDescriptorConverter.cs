using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using Testing = BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Implementation;

/// <summary>
/// A type converter for <see cref="UANodeDescriptor">UANodeDescriptor</see>; used internally
/// by the <see cref="BaseLib.Runtime.SettingsCollection">SettingsCollection</see> class.
/// </summary>
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
class UANodeDescriptorConverter : ExpandableObjectConverter
{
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
        // InstanceDescriptor is claimed so that designer code generation can pick the constructor
        // that matches which parts the descriptor holds.
        if (destinationType == typeof(InstanceDescriptor)) 
            return true;

        return base.CanConvertTo(context, destinationType);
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
    /// <returns>An <see cref="T:System.Object" /> that represents the converted value.</returns>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // empty value is also recognized
        if (value is string stringValue && (stringValue == String.Empty))
        {
            // An empty string yields a default node descriptor instead of reaching the base
            // converter.
            return new UANodeDescriptor();
        }
        return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// Converts the specified value object to a <see cref="UANodeDescriptor" /> object.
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
        // We allow null value here - it is used when we need to serialize to XML... but let's
        // make sure it really is a node descriptor.
        UANodeDescriptor itemValue = value as UANodeDescriptor;
        // A non-null value that is not a node descriptor is rejected; past this point itemValue is
        // non-null whenever value is.
        if ((value != null) && (itemValue == null))
        {
            throw ExceptionExtension.SetErrorId(
                new ArgumentException($"The value passed to a type converter is not a UANodeDescriptor, but a '{value.GetType()}'.", nameof(value)),
                "BriviNex.{AEBAA464}");
        }

        if (destinationType == typeof(InstanceDescriptor))
        {
            // Do not allow conversion from null to an empty string, which could happen
            // through the expandable object converter.
            if (value == null)
            {
                // A null value becomes an empty string, which ConvertFrom maps back to a default
                // descriptor.
                return string.Empty;
            }

            // Special handling for null and aliased to express it precisely
            if (itemValue.IsNull || itemValue.IsAliased)
            {
                // Null and aliased descriptors use the parameterless constructor; the descriptor
                // is complete only when not aliased, so an aliased one still has its properties
                // emitted.
                return new InstanceDescriptor(typeof(UANodeDescriptor).GetConstructor(Type.EmptyTypes), Array.Empty<object>(), !itemValue.IsAliased);
            }
            if (!itemValue.HasBrowsePath)
            {
                // With no browse path, the node ID alone is passed to the node ID constructor.
                return new InstanceDescriptor(typeof(UANodeDescriptor).GetConstructor(new[] { typeof(UANodeId) }),
                    new object[] { itemValue.NodeId });
            }
            if (!itemValue.HasNodeId)
            {
                // With a browse path but no node ID, only the browse path is passed.
                return new InstanceDescriptor(typeof(UANodeDescriptor).GetConstructor(new[] { typeof(UABrowsePath) }),
                    new object[] { itemValue.BrowsePath });
            }
            // With both parts present, both are passed, node ID first, to the two-argument
            // constructor.
            return new InstanceDescriptor(typeof(UANodeDescriptor).GetConstructor(new[] { typeof(UANodeId), typeof(UABrowsePath) }),
                new object[] { itemValue.NodeId, itemValue.BrowsePath });
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }
}
