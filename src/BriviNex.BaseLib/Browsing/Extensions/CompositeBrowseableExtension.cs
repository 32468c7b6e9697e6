/*
 * Adds a chainable Associate extension that registers a browseable under a parent type on a
 * CompositeBrowseable and hands back that same composite.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Browsing.Extensions
{
    /// <summary>
    /// Provides extension methods for the <see cref="CompositeBrowseable"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class CompositeBrowseableExtension
    {
        /// <summary />
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public static CompositeBrowseable Associate([NotNull] this CompositeBrowseable compositeBrowseable,
            [NotNull] System.Type parentType,
            [NotNull] IBrowseable browseable)
        {
            // The returned composite lets calls be chained, one Associate per parent type.
            ContractUtils.RequiresNotNull(compositeBrowseable, "compositeBrowseable");
            ContractUtils.RequiresNotNull(parentType, "parentType");
            ContractUtils.RequiresNotNull(browseable, "browseable");
            // This promise holds because the method returns its own argument, which was just
            // checked for null.
            ContractUtils.EnsuresNotNullResult<CompositeBrowseable>();
            // Add changes the composite in place, so anyone already holding this composite sees
            // the new association.
            compositeBrowseable.Add(parentType, browseable);
            // The argument itself is returned, not a copy, so every chained call updates one
            // composite.
            return compositeBrowseable;
        }
    }
}
