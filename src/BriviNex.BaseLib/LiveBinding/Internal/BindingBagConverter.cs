using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveBinding.Internal;

////<summary>
//// Type converter for <see cref="BindingBag"/> that supports conversion to <see cref="InstanceDescriptor"/>.
////</summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class BindingBagConverter : ExpandableObjectConverter
{
    ////<summary>
    //// Returns whether this converter can convert the object to the specified type, using the specified context.
    ////</summary>
    ////<param name="context">
    //// An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.
    ////</param>
    ////<param name="destinationType">
    //// The <see cref="System.Type"/> to convert the value to. Cannot be <c>null</c> (<c>Nothing</c> in Visual Basic).
    ////</param>
    ////<returns>
    //// true if this converter can convert the object to the specified type, otherwise false.
    ////</returns>
    ////<exception cref="AbLeArgumentNullException"><paramref name="destinationType"/> is <c>null</c> (<c>Nothing</c> in Visual Basic).</exception>
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext? context, Type destinationType)
    {
        // The null check comes first, because the base converter would otherwise get a null
        // destination type.
        Always.RequiresNotNull(destinationType, nameof(destinationType));

        // Announcing InstanceDescriptor support lets design-time code serializers emit a
        // constructor call for a BindingBag.
        if (destinationType == typeof(InstanceDescriptor))
        {
            return true;
        }
        return base.CanConvertTo(context, destinationType);
    }

    ////<summary>
    //// Converts the given value object to the specified type, using the specified context.
    ////</summary>
    ////<param name="context">
    //// An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.
    ////</param>
    ////<param name="culture">
    //// An <see cref="System.Globalization.CultureInfo"/>. If <c>null</c> (<c>Nothing</c> in Visual Basic),
    //// then the current culture is assumed.
    ////</param>
    ////<param name="value">The <see cref="System.Object"/> to convert.</param>
    ////<param name="destinationType">The <see cref="System.Type"/> to convert the value to. Cannot be <c>null</c> (<c>Nothing</c> in Visual Basic).</param>
    ////<returns>
    //// An <see cref="System.Object"/> that represents the converted value.
    ////</returns>
    ////<exception cref="System.ArgumentException">
    //// <paramref name="value"/> is not a <see cref="BindingBag"/>.
    ////</exception>
    ////<exception cref="AbLeArgumentNullException"><paramref name="destinationType"/> is <c>null</c> (<c>Nothing</c> in Visual Basic).</exception>
    [SecuritySafeCritical]
    public override object? ConvertTo([CanBeNull] ITypeDescriptorContext? context, [CanBeNull] CultureInfo? culture, [CanBeNull] object? value, Type destinationType)
    {
        Always.RequiresNotNull(destinationType, nameof(destinationType));

        BindingBag? bindingBag = value as BindingBag;
        // A null value goes through; it is handled below for InstanceDescriptor and otherwise by
        // the base converter.
        if ((value != null) && (bindingBag == null))
        {
            Type valueType = value.GetType();
            // The message gives both assembly-qualified names, so a type loaded from a different
            // assembly version can be told apart from the expected one.
            throw new ArgumentException(
                string.Format(CultureInfo.CurrentCulture,
                    "The value passed to type converter is not a BindingBag, but a '{0}'.\nExpected: {1}\nActual: {2}",
                    valueType, typeof(BindingBag).AssemblyQualifiedName, valueType.AssemblyQualifiedName),
                nameof(value))
                    .SetErrorId("BriviNex.{BF22F152}");
        }
        if (destinationType == typeof(InstanceDescriptor))
        {
            if (value == null)
            {
                // A null bag produces an empty string instead of a descriptor.
                return string.Empty;
            }
            // An empty bag is described by the parameterless constructor, so generated code makes
            // no array argument.
            if (bindingBag.Bindings.Length == 0)
            {
                return new InstanceDescriptor(
                    typeof(BindingBag).GetConstructor(Type.EmptyTypes),
                    null);
            }
            else
            {
                // A non-empty bag is described by the constructor taking IAbstractBinding[], with
                // the current Bindings array passed as its only argument.
                return new InstanceDescriptor(
                    typeof(BindingBag).GetConstructor(new Type[] { typeof(IAbstractBinding[]) }),
                    new object[] { bindingBag.Bindings });
            }
        }
        // Any other destination type, such as string, is handled by the expandable converter.
        return base.ConvertTo(context, culture, value, destinationType);
    }
}
