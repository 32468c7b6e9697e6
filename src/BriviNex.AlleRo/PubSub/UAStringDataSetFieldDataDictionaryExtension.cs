using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.PubSub;

/// <summary>
/// Provides extension methods for <see cref="UAStringDataSetFieldDataDictionary"/>.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class UAStringDataSetFieldDataDictionaryExtension
{
    /// <summary>
    /// Gets the associations in the dictionary as ordered by field name.
    /// </summary>
    [NotNull]
    public static IOrderedEnumerable<KeyValuePair<string, UADataSetFieldData>> GetOrderedAssociations(
        [NotNull] this UAStringDataSetFieldDataDictionary stringDataSetFieldDataDictionary)
    {
        // Preconditions
        Always.RequiresNotNull(stringDataSetFieldDataDictionary, nameof(stringDataSetFieldDataDictionary));

        // The dictionary's own FieldNameComparer is used, so the order agrees with the key
        // equality the dictionary uses instead of the default culture-sensitive string order. An
        // empty dictionary gives an empty sequence.
        return stringDataSetFieldDataDictionary.OrderBy(pair => pair.Key,
            UAStringDataSetFieldDataDictionary.FieldNameComparer);
    }
}
