/*
 * Applies name-value pairs to a configurable part's underlying object through
 * ArgumentLinkingUtilities, scoping the keys with the part type's full name. It returns the
 * helper's Exception result rather than throwing it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Linking.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Configuration.Abstract.Internal;

[ComVisible(false)]
public static class IConfigurablePartExtension
{
    [CanBeNull]
    public static Exception ConfigureFrom([NotNull] this IConfigurablePart configurablePart,
        [NotNull] IEnumerable<KeyValuePair<string, object>> propertyValuePairs)
    {
        Always.RequiresNotNull(configurablePart, nameof(configurablePart));
        Always.RequiresNotNull(propertyValuePairs, nameof(propertyValuePairs));

        // For a part type My.Settings the prefix is "My.Settings."; a null FullName concatenates
        // as empty, giving just ".".
        string prefix = configurablePart.PartType.FullName + ".";
        return
            ArgumentLinkingUtilities.TrySetElementsFromPropertyValuePairs(configurablePart.ConfigurableObject,
                propertyValuePairs, prefix);
    }
}
