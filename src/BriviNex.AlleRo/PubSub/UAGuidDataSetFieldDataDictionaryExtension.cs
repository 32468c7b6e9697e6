using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.PubSub;

/// <summary>
/// Provides extension methods for <see cref="UAGuidDataSetFieldDataDictionary"/>.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class UAGuidDataSetFieldDataDictionaryExtension
{
    /// <summary>
    /// Gets the associations in the dictionary as ordered by key.
    /// </summary>
    [NotNull]
    public static IOrderedEnumerable<KeyValuePair<Guid, UADataSetFieldData>> GetOrderedAssociations(
        [NotNull] this UAGuidDataSetFieldDataDictionary stringDataSetFieldDataDictionary)
    {
        // Preconditions
        Always.RequiresNotNull(stringDataSetFieldDataDictionary, nameof(stringDataSetFieldDataDictionary));

        // Guid keys are ordered by the default Guid comparison, which gives a stable order but not
        // an order by any name. An empty dictionary gives an empty sequence.
        return stringDataSetFieldDataDictionary.OrderBy(pair => pair.Key);
    }
}
