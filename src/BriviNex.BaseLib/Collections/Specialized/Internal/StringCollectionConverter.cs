/*
 * Lets design-time code serialization rebuild a StringCollection by describing it as a constructor
 * call through an InstanceDescriptor. CanConvertTo adds InstanceDescriptor as a target, and
 * ConvertTo builds it. A non-empty collection maps to the constructor taking IEnumerable<string>,
 * with its elements passed as an array, and an empty one maps to the parameterless constructor.
 * Other targets go to ExpandableObjectConverter.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
namespace BriviNex.BaseLib.Collections.Specialized.Internal
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Converts a <see cref="StringCollection"/> to an <see cref="InstanceDescriptor"/>.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class StringCollectionConverter : ExpandableObjectConverter
{
    public override bool CanConvertTo([CanBeNull /* always */] ITypeDescriptorContext context, Type destinationType)
    {
        if (destinationType == typeof(InstanceDescriptor))
            return true;
        return base.CanConvertTo(context, destinationType);
    }

    [SecuritySafeCritical]
    public override object ConvertTo(
        [CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
        [CanBeNull] object value, Type destinationType)
    {
        // Any non-null value that is not a StringCollection throws before the destination type is
        // looked at, whatever that type is.
        StringCollection valueAsStringCollection = value as StringCollection;
        if (value != null && valueAsStringCollection is null)
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                "The value passed to a type converter is not a StringSet, but a '{0}'.", value.GetType()), nameof(value)).SetErrorId("BriviNex.{7ECB9366}");

        if (destinationType == typeof(InstanceDescriptor))
        {
            // A null value yields an empty string here, not an InstanceDescriptor.
            if (value == null)
                return string.Empty;
            // ToArray takes a snapshot of the elements. For example, a collection holding "a" and
            // "b" is described as a call to the IEnumerable<string> constructor with the array {
            // "a", "b" }.
            if (valueAsStringCollection.Count > 0)
                return new InstanceDescriptor(
                    typeof(StringCollection).GetConstructor(new[] {typeof(IEnumerable<string>)}),
                    new object[] {valueAsStringCollection.ToArray()});
            // An empty collection needs no arguments, so it is described with the parameterless
            // constructor and an empty argument array.
            return new InstanceDescriptor(typeof(StringCollection).GetConstructor(Type.EmptyTypes), Array.Empty<object>());
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }
}
}
