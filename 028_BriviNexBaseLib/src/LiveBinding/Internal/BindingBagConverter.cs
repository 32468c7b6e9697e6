/*
 * Lets designer code serialization turn a BindingBag into an InstanceDescriptor that names which
 * BindingBag constructor to call and with what arguments. CanConvertTo advertises
 * InstanceDescriptor as a target, and ConvertTo builds the descriptor. Other target types fall
 * through to ExpandableObjectConverter.
 */
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;

namespace BriviNex.BaseLib.LiveBinding.Internal;
/// <summary>Type converter used to serialize bindings of the BindingBag component.</summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class BindingBagConverter : ExpandableObjectConverter
{
	///<inheritdoc/>
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	public override bool CanConvertTo(ITypeDescriptorContext? context, Type destinationType)
	{
		PublicNoContract.RequiresNotNull(destinationType, nameof(destinationType));
		// Claiming InstanceDescriptor here is what leads serializers to ask ConvertTo for one.
		if (destinationType == typeof(InstanceDescriptor))
		{
			return true;
		}
		return base.CanConvertTo(context, destinationType);
	}

	///<inheritdoc/>
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	[SecuritySafeCritical]
	public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
	{
		PublicNoContract.RequiresNotNull(destinationType, nameof(destinationType));
		var bindingBag = value as BindingBag;
		// This check runs before the destination is examined, so a non-null value of any other
		// type fails for every target type.
		if (value != null && bindingBag == null)
		{
			throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resource1.BindingBagConverter_ConvertTo_NotABindingBag, value.GetType()), nameof(value));
		}

		#region With destination type of InstanceDescriptor
		if (destinationType == typeof(InstanceDescriptor))
		{
			if (value == null)
			{
				return String.Empty;
			}
			// An empty bag maps to the parameterless constructor. A bag with, say, two bindings
			// maps to the IAbstractBinding[] constructor, with that two-element array as its
			// single argument.
			if (bindingBag!.Bindings.Length == 0)
			{
				var constructorInfo0 = typeof(BindingBag).GetConstructor(Type.EmptyTypes);
				return new InstanceDescriptor(constructorInfo0, null);
			}
			var constructorInfo1 = typeof(BindingBag).GetConstructor(new Type[] { typeof(IAbstractBinding[]) });
			return new InstanceDescriptor(constructorInfo1, new object[] { bindingBag.Bindings });
		}
		#endregion

		// Otherwise, do default conversion
		return base.ConvertTo(context, culture, value, destinationType);
	}
}
