/*
 * Builds attribute arrays from existing ones. AddAttribute puts one attribute in front of an array
 * that may be null and always returns a new array. AddAttributes joins two arrays that may be
 * null: if either is null, it returns the other input itself, otherwise a new array with the first
 * array's items before the added ones. Inputs are checked with Always before any copying.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Utilities.Internal;

#region class AttributeUtilities

/// <summary>
/// Utilities related to attributes.
/// </summary>
[ComVisible(false)]
public static class AttributeUtilities
{
    #region Public Static Methods

    /// <summary>
    /// Adds the specified attribute to the beginning (low index) of the specified array of attributes.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    public static Attribute[] AddAttribute([CanBeNull] [ItemNotNull] Attribute[] attributes,
        [NotNull] Attribute attribute)
    {
        Always.RequiresNullOrAllNotNull(attributes, nameof(attributes));
        Always.RequiresNotNull(attribute, nameof(attribute));

        var size = attributes == null ? 0 : attributes.Length;
        // A size of zero covers both a null and an empty input, and either one gives a one-element
        // array.
        if (size == 0)
        {
            return new Attribute[] { attribute };
        }

        var resultArray = new Attribute[size + 1];
        resultArray[0] = attribute;
        // Each existing item moves up one slot, so [A, B] with X gives [X, A, B].
        for (var i = 0; i < size; i++)
        {
            resultArray[i + 1] = attributes[i];
        }
        return resultArray;
    }

    /// <summary>
    /// Adds the specified attributes to the specified array of attributes.
    /// </summary>
    [CanBeNull]
    [ItemNotNull]
    public static Attribute[] AddAttributes([CanBeNull] [ItemNotNull] Attribute[] attributes,
        [CanBeNull] [ItemNotNull] Attribute[] addedAttributes)
    {
        Always.RequiresNullOrAllNotNull(attributes, nameof(attributes));
        Always.RequiresNullOrAllNotNull(addedAttributes, nameof(addedAttributes));

        // No copy is made here, so the caller gets back the same array, and null if both inputs
        // are null.
        if (attributes == null)
        {
            return addedAttributes;
        }

        if (addedAttributes == null)
        {
            return attributes;
        }

        var resultArray = new Attribute[attributes.Length + addedAttributes.Length];
        for (var i = 0; i < attributes.Length; i++)
        {
            resultArray[i] = attributes[i];
        }
        for (var i = 0; i < addedAttributes.Length; i++)
        {
            // Added items are offset by the first array's length, so lengths 2 and 3 fill indices
            // 2 to 4.
            resultArray[i + attributes.Length] = addedAttributes[i];
        }
        return resultArray;
    }

    #endregion // Public Static Methods
}

#endregion // class AttributeUtilities
