namespace BriviNex.BaseLib.Utilities
{
/// <summary>
/// Various utility methods related to attributes - <tt>Attribute</tt> instances.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class AttributeUtilities
{
	/// <summary>
	/// Adds a specified <tt>Attribute</tt> at the beginning of an existing array
	/// of attributes.
	/// </summary>
	/// <param name="attributes">Array of <tt>Attribute</tt> instances.</param>
	/// <param name="attribute">A new <tt>Attribute</tt> instance to add.</param>
	[BriviNex.BaseLib.Annotations.ElementsNotNull]
	[JetBrains.Annotations.NotNull]
	public static System.Attribute[] AddAttribute([JetBrains.Annotations.CanBeNull] [BriviNex.BaseLib.Annotations.ElementsNotNull] System.Attribute[]? attributes, [JetBrains.Annotations.NotNull] System.Attribute attribute)
	{
		// Elements must not be null; a null array counts as empty.
		attributes.RequiresNullOrAllNotNull(nameof(attributes));
		attribute.RequiresNotNull(nameof(attribute));

		// A null array and an empty array are handled the same way here.
		int originalLength = attributes?.Length ?? 0;

		// If there are no attributes, return an array containing only the new one.
		if (originalLength == 0)
			return new[] { attribute };

		// Create a new array with length one more.
		System.Attribute[] newAttributes = new System.Attribute[originalLength + 1];

		// Put the new attribute as the first item.
		newAttributes[0] = attribute;

		// Copy the existing values.
		// attributes cannot be null here, because of the above return
		for (int loopIndex = 0; loopIndex < originalLength; loopIndex++)
			newAttributes[loopIndex + 1] = attributes![loopIndex];

		// Return the newly created array.
		return newAttributes;
	}

	/// <summary>
	/// Adds all attributes from one array to the end of a second one.
	/// </summary>
	/// <param name="attributes">Array of <tt>Attribute</tt> instances.</param>
	/// <param name="addedAttributes">Array of <tt>Attribute</tt> instances to add.</param>
	[BriviNex.BaseLib.Annotations.ElementsNotNull]
	[JetBrains.Annotations.CanBeNull]
	public static System.Attribute[]? AddAttributes(
		[JetBrains.Annotations.CanBeNull] [BriviNex.BaseLib.Annotations.ElementsNotNull] System.Attribute[]? attributes,
		[JetBrains.Annotations.CanBeNull] [BriviNex.BaseLib.Annotations.ElementsNotNull] System.Attribute[]? addedAttributes)
	{
		// Either argument may be null; when one is null the other is returned itself, not a copy.
		attributes.RequiresNullOrAllNotNull(nameof(attributes));
		addedAttributes.RequiresNullOrAllNotNull(nameof(addedAttributes));

		// Handle special cases
		if (attributes == null)
			return addedAttributes;
		// When both are null the result is null.
		if (addedAttributes == null)
			return attributes;

		// Prepare the resulting array
		System.Attribute[] result = new System.Attribute[attributes.Length + addedAttributes.Length];

		// Copy the existing values
		for (int index = 0; index < attributes.Length; index++)
			result[index] = attributes[index];

		// Copy the added values
		for (int index = 0; index < addedAttributes.Length; index++)
			result[index + attributes.Length] = addedAttributes[index];

		// Return the resulting array
		return result;
	}
}
}
