#region Using directives

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

#endregion

namespace BriviNex.BaseLib.Collections.Generic.Internal.Extensions
{

/// <summary>
/// Extension methods to the <see cref="Dictionary{TKey,TValue}" /> class.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
[SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible")]
[SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
[ComVisible(false)]
public static class DictionaryExtension
{
    #region Public extension methods

    /// <summary>
    /// Checks whether the collection contains the specified key,
    /// performing validation of the method parameter first.
    /// </summary>
    /// <returns>True if the object contains the key, false otherwise.</returns>
    /// <remarks>
    /// This method is used to enable client code to quickly integrate parameter validation that might be turned off.
    /// </remarks>
    [MustUseReturnValue]
    [Pure]
    public static bool ContainsKeyWithCheck<TKey, TValue>([NotNull, ElementsCanBeNull] this Dictionary<TKey, TValue> dictionary, [NotNull] TKey key)
    {
        // The dictionary is checked first, so a null dictionary is reported under its own
        // parameter name rather than as a null-reference failure.
        Always.RequiresNotNull(dictionary, nameof(dictionary));
        // Dictionary.ContainsKey also throws on a null key, but checking here reports the failure
        // through the library's own validation.
        Always.RequiresNotNull(key, nameof(key));

        // The lookup uses the dictionary's own key comparer, not the default comparer of TKey.
        return dictionary.ContainsKey(key);
    }

    #endregion
}

}
