/*
 * Adds one more extender to an existing ExtensionBrowseable and returns that same instance, so
 * several Extend calls build up one wrapper. Its receiver type is more specific than IBrowseable,
 * so C# overload resolution picks this Extend over the IBrowseable one whenever the receiver is
 * statically an ExtensionBrowseable. Without that, each call would create a new wrapper.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Browsing.Extensions
{
    /// <summary>
    /// Provides extension methods for the <see cref="ExtensionBrowseable"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class ExtensionBrowseableExtension
    {
        /// <summary />
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static ExtensionBrowseable Extend([NotNull] this ExtensionBrowseable browseable,
            [NotNull] object parentNode,
            [NotNull] IBrowseable extenderBrowseable)
        {
            ContractUtils.RequiresNotNull(browseable, "browseable");
            ContractUtils.RequiresNotNull(parentNode, "parentNode");
            ContractUtils.RequiresNotNull(extenderBrowseable, "extenderBrowseable");
            ContractUtils.EnsuresNotNullResult<ExtensionBrowseable>();
            // This changes the passed object itself; the return value is the same reference, which
            // exists only so calls can be chained.
            browseable.AddExtension(parentNode, extenderBrowseable);
            return browseable;
        }
    }
}
