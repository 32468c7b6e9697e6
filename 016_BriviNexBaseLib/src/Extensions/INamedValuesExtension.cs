using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
// ReSharper disable once RedundantUsingDirective
using BriviNex.BaseLib.Identification;

namespace BriviNex.BaseLib.Extensions
{

/// <summary>
/// Extension methods to interface <see cref="BriviNex.BaseLib.Identification.INamedValues"/>.
/// </summary>

[ComVisible(false)]
public static class INamedValuesExtension
{
    #region FindValue()
    // ------------------------------------------------------------------------
    /// <summary>
    /// Searches the collection for an item having specified name. Also returns the
    /// value of the item having the specified name.
    /// </summary>
    /// <remarks>
    /// If the value found by name is not a valid value of the given generic parameter type,
    /// the function returns <c>false</c>.
    /// </remarks>

    public static bool FindValue<T>(
        [NotNull] this BriviNex.BaseLib.Identification.INamedValues namedValues, [NotNull] string name, [CanBeNull] out T value)
        where T : class
    {
        Always.RequiresNotNull(namedValues, nameof(namedValues));
        Always.RequiresNotNull(name, nameof(name));
        object genericValue;
        // An unknown name gives false with value set to null.
        if (!namedValues.FindValue(name, out genericValue))
        {
            value = null;
            return false;
        }
        // A value of another type, or a stored null, also gives false, so false does not always
        // mean the name is absent.
        value = genericValue as T;
        return (value != null);
    }
    #endregion
}

}
