using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.Extensions
{
/// <summary>
/// Provides extension methods for <see cref='T:System.Collections.IDictionary' />.
/// </summary>
[ComVisible(false)]
public static class IDictionaryExtension
{
#region Public Methods at IDictionary

    /// <summary>
    /// Gets the value associated with the specified key, if available.
    /// </summary>
    /// <param name="dictionary">The dictionary.</param>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    /// <returns><b>true</b>, if the key is present in the dictionary; <b>false</b> otherwise.</returns>
    /// <seealso cref="M:System.Collections.IDictionary.Contains"/>
    public static bool TryGetValue([ItemCanBeNull] [NotNull] this IDictionary dictionary, [NotNull] object key, [CanBeNull] out object value)
    {
        // Argument validation
        Always.RequiresNotNull(dictionary, nameof(dictionary));
        Always.RequiresNotNull(key, nameof(key));

        // Contains is checked first so that a key stored with a null value can be told apart from
        // a missing key.
        if (dictionary.Contains(key))
        {
            value = dictionary[key];
            return true;
        }

        // The out value is cleared on a miss, because C# requires it to be assigned on every path.
        value = null;
        return false;
    }

#endregion
}
}
