using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// A mapping of an OPC Data Access folder (a branch of the server's address space).
    /// </summary>
    [ComVisible(false)]
    public abstract class DAFolderMapping : AbstractMapping
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAFolderMapping"/> class.
        /// </summary>
        /// <param name="parent">The parent mapping, if any.</param>
        protected DAFolderMapping([CanBeNull] AbstractMapping parent)
            : base(parent)
        {
        }
    }
}
