using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Testing
{
	/// <summary>
	/// An extension class containing some Attribute specific methods.
	/// </summary>
	[ComVisible(false)]
	public static class AttributeExtension
	{
		/// <summary>
		/// Adds attributes to a given collection.
		/// </summary>
		/// <param name="attributes"><para>
		/// A collection of attributes.
		/// </para></param>
		/// <param name="addedAttributes"><para>
		/// An Attribute array to be added to the given collection.
		/// </para></param>
		/// <returns><para>
		/// An <see cref="T:System.Attribute" /> array containing all attributes.
		/// </para></returns>
		[CanBeNull]
		public static Attribute[] AddAttributes([CanBeNull] this Attribute[] attributes, [CanBeNull] Attribute[] addedAttributes)
		{
		    // When one side is null the other array is returned as is, not copied, so a later
		    // change to it shows in the result.
		    if (attributes == null)
		        return addedAttributes;
		    if (addedAttributes == null)
		        return attributes;

		    // Order is kept: the original attributes come first and the added ones follow; for
		    // example, 2 plus 3 gives 5 slots, with the added ones at indices 2 to 4.
		    Attribute[] combinedAttributes = new Attribute[attributes.Length + addedAttributes.Length];

		    for (int attributeIndex = 0; attributeIndex < attributes.Length; attributeIndex++)
		    {
		        combinedAttributes[attributeIndex] = attributes[attributeIndex];
		    }

		    for (int attributeIndex = 0; attributeIndex < addedAttributes.Length; attributeIndex++)
		    {
		        combinedAttributes[attributeIndex + attributes.Length] = addedAttributes[attributeIndex];
		    }

		    return combinedAttributes;
		}
	}
}
