using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
///<summary>
/// Extension methods to <see cref="Attribute"/> class.
///</summary>
[ComVisible(false)]
public static class AttributeExtension
{
	///<summary>
	/// Returns an array which consists of the attributes from the original array and the added attribute.
	///</summary>
	///<param name="attributes">
	/// An array of original attributes. 
	///</param>
	///<param name="attribute">
	/// An attribute to add. 
	///</param>
	///<returns>
	/// An array of attributes, consisting of the original attributes and the attribute that was added.
	///</returns>
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
	[NotNull]
	public static Attribute[] AddAttribute([CanBeNull] this Attribute[] attributes, [NotNull] Attribute attribute)
	{
		Contract.Requires(attribute != null);
		Contract.Ensures(Contract.Result<Attribute[]>() != null);
		Contract.Ensures(Contract.ForAll(Contract.Result<Attribute[]>(), atribute => atribute != null));

		// A null array is treated as empty.
		int count = (attributes == null) ? 0 : attributes.Length;
		if (count == 0)
			return new Attribute[] {attribute};

		Contract.Assert(attributes != null);
		// ReSharper disable AssignNullToNotNullAttribute
		Attribute[] result = new Attribute[count + 1];
		// ReSharper restore AssignNullToNotNullAttribute
		result[0] = attribute;
		for (int i = 0; i < count;	i++)
			result[i + 1] = attributes[i];
		return result;
	}
		
	///<summary>
	/// Returns an array which consists of the original attributes followed by the added attributes.
	///</summary>
	[CanBeNull]
	public static Attribute[] AddAttributes([CanBeNull] this Attribute[] attributes, [CanBeNull] Attribute[] addedAttributes)
	{
		// When either array is null the other one is returned itself, not a copy, and both null
		// yields null.
		if (attributes == null)
			return addedAttributes;
		if (addedAttributes == null)
			return attributes;
		// Originals keep their positions and the added attributes follow; for [a] and [b, c] the
		// result is [a, b, c].
		Attribute[] result = new Attribute[attributes.Length + addedAttributes.Length];
		for (int i = 0; i < attributes.Length;	i++)
			result[i] = attributes[i];
		for (int i = 0; i < addedAttributes.Length; i++)
			result[i + attributes.Length] = addedAttributes[i];
		return result;
	}
}

}
