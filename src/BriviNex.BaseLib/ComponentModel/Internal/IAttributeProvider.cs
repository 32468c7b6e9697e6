using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Provides a method for determining attributes for a specific value.
/// </summary>
[ComVisible(false)]
public interface IAttributeProvider
{
    /// <summary>
    /// Gets the attributes for a specific value.
    /// </summary>
    /// <param name="value">
    /// The value to get the attributes for.
    /// </param>
    /// <returns>
    /// An array of attributes. If the value has no attributes, an array of zero length is returned.
    /// </returns>
    [NotNull, ItemNotNull]
    Attribute[] GetAttributes([CanBeNull] object value);

}

}
