using System.Security.Cryptography;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.Extensions;

namespace BriviNex.BaseLib.Security.Cryptography.Utilities
{
    /// <summary>
    /// Provides utility methods for OID collections.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class OidCollectionUtilities
    {
        /// <summary>
        /// Creates an OID collection from items.
        /// </summary>
        [ElementsCanBeNull]
        [NotNull]
        public static OidCollection Create([ElementsCanBeNull, NotNull] System.Collections.Generic.IEnumerable<Oid> items)
        {
            // Check arguments
            Always.RequiresNotNull(items, nameof(items));

            // Items are added as given; null elements are not filtered out, as the
            // ElementsCanBeNull annotation allows.
            var result = new OidCollection();
            result.AddRange(items);
            return result;
        }
    }
}
