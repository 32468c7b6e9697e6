#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using JetBrains.Annotations;

#endregion

namespace BriviNex.BaseLib.ObjectSpace.Internal
{
#region Internal class NodeCollectionConverter

/// <summary>
/// Converts <see cref="NodeCollection"/> objects from one representation to another.
/// </summary>
internal class NodeCollectionConverter : ExpandableObjectConverter
{
    /// <summary>
    /// Returns whether this converter can convert an object to the given destination type using the context.
    /// </summary>
    /// <param name="context">Description of the context.</param>
    /// <param name="destinationType">Type to convert to.</param>
    /// <returns>
    /// <b>true</b> if this converter can perform the conversion; otherwise, <b>false</b>.
    /// </returns>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        // String output is declared so property grids show the collection as text.
        if (destinationType == typeof(string))
        {
            return true;
        }
        return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Converts the given value object to the specified type, using the specified context and culture
    /// information.
    /// </summary>
    /// <param name="context">Description of the context.</param>
    /// <param name="culture">Culture information.</param>
    /// <param name="value">Value to be converted.</param>
    /// <param name="destinationType">Destination type.</param>
    /// <returns>
    /// Converted value (object).
    /// </returns>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override object ConvertTo(
        [CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value,
        Type destinationType)
    {
        // A null value stays allowed here and becomes an empty string for string output.
        var nodeCollection = value as NodeCollection;

        // Make sure we are dealing with the correct type.
        if (value != null && nodeCollection == null)
        {
            // Any non-null value that is not a node collection is rejected, whatever the
            // destination type.
            throw new ArgumentException(
                String.Format(CultureInfo.CurrentCulture,
                    Resource1.NodeCollectionConverter_ConvertTo_NotANodeCollection, value.GetType()),
                "value");
        }
        if (destinationType == typeof(string))
        {
            // If the value to convert is null, make it into an empty string.
            if (value != null)
            {
                // The displayed text is whatever NodeCollection.ToString returns.
                return nodeCollection.ToString();
            }
            return String.Empty;
        }

        // Use the default implementation to convert to all the rest of the types.
        return base.ConvertTo(context, culture, value, destinationType);

    }

}

#endregion // Internal class NodeCollectionConverter

}
