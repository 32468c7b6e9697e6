using System.Runtime.InteropServices;
using System.Security.Cryptography;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Cryptography.Extensions
{
    /// <summary>
    ///   Provides extensions for <see cref="OidCollection">OidCollection</see>.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    public static class OidCollectionExtension
    {
        /// <summary>
        ///   Adds each item to an <see cref="OidCollection">OidCollection</see>.
        /// </summary>
        ///
        /// <param name="oidCollection">
        ///   <see cref="OidCollection">OidCollection</see> object where to add the items.
        /// </param>
        /// <param name="items">
        ///   Source collection to take items from.
        /// </param>
        public static void AddRange([ElementsCanBeNull][NotNull] this OidCollection oidCollection,
            [ElementsCanBeNull][NotNull] System.Collections.Generic.IEnumerable<Oid> items)
        {
            Always.RequiresNotNull(oidCollection, nameof(oidCollection));
            Always.RequiresNotNull(items, nameof(items));

            // Items are added in order and without de-duplication; a failure part-way leaves the
            // earlier items already added.
            foreach (var item in items)
            {
                oidCollection.Add(item);
            }
        }
    }
}
