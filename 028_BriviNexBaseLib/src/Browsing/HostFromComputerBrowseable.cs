using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Browseable that extracts host names from <see cref="Computer"/>-containing node IDs in all nodes.
    /// </summary>
    [ComVisible(false)]
    public class HostFromComputerBrowseable : ObjectTransformerBrowseable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="baseBrowseable">
        /// Base browseable.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="baseBrowseable"/> is a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</para>
        /// </exception>
        public HostFromComputerBrowseable([NotNull] IBrowseable baseBrowseable)
            : base(baseBrowseable, new HostToComputerBrowseNodeTransformer())
        {
            // The node transformer is fixed; callers supply only the browseable whose nodes are
            // transformed.
            ContractUtils.RequiresNotNull(baseBrowseable, "baseBrowseable");
        }
    }
}
